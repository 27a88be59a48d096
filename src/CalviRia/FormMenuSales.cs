/*
 * Runs a handheld sales menu with three actions: set the current staff member, start a sale for a
 * chosen customer, or open the list of sales. On load it reads the saved staff ID from the XML ini
 * file, looks it up in the staff download file, then reads the printer options and connects the
 * chosen Bluetooth or serial printer, offering retries. Each action opens a modal form, and the
 * keyboard status label is stopped before that dialog and restarted with alpha mode off after it.
 * Staff, customer and printer state are held in fields and passed into FormSales and
 * FormViewSales, and the printer is disconnected when the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RenroVik;
using KBDStatusLabelLib;

namespace CalviRia
{
    public class FormMenuSales : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnMenuItem1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Button btnMenuItem2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnMenuItem3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnMenuItem4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnMenuItem5;
        private System.Windows.Forms.Button buttonClose;
        private KBDStatusLabel kbdStatusLabel1;
        private System.Windows.Forms.Label labelStaffName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labelStaffBarcode;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labelPrinter;

        /// <summary>
        /// Supplied by the constructor and passed on to the staff, customer and sale forms, so they
        /// all use one scanner.
        /// </summary>
        private LaserScanner BarcodeScanner;

        /// <summary>
        /// Current staff ID, restored from the ini file. It is set to 0 when the saved ID is not in
        /// the staff file, and to -1 when 0 is not found either.
        /// </summary>
        private int FCurrStaffID;

        private int FCurrCustomerID;
        private string FCurrStaffBarcode;
        private string FCurrCustomerBarcode;
        private bool FCustomerHasAccount;

        /// <summary>
        /// After load, at most one of these two printer objects is created, matching the first
        /// option that is set, in the order NoPrint, Bluetooth, Cabled.
        /// </summary>
        private BLBTPrinter TheBTPrinter;
        private SerialPrinter TheCablePrinter;
        private string PrinterBTAddr;
        /// <summary>
        /// Loaded from the "Sales" ini section. NoPrint defaults to true, so no printer is used
        /// unless the setting turns it off.
        /// </summary>
        private bool UseNoPrinter;
        private bool UseBluetoothPrinter;
        private bool UseCabledPrinter;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) {components.Dispose();}
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnMenuItem1 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.btnMenuItem2 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnMenuItem3 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.btnMenuItem4 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.btnMenuItem5 = new System.Windows.Forms.Button();
            this.labelStaffName = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.labelStaffBarcode = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.labelPrinter = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnMenuItem1
            // 
            this.btnMenuItem1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnMenuItem1.Location = new System.Drawing.Point(39, 39);
            this.btnMenuItem1.Name = "btnMenuItem1";
            this.btnMenuItem1.Size = new System.Drawing.Size(188, 44);
            this.btnMenuItem1.TabIndex = 0;
            this.btnMenuItem1.Text = "Staff Logon";
            this.btnMenuItem1.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem1.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem1.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Highlight;
            this.panel1.Controls.Add(this.kbdStatusLabel1);
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Controls.Add(this.labelTitle);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 24);
            // 
            // kbdStatusLabel1
            // 
            this.kbdStatusLabel1.BackColor = System.Drawing.Color.White;
            this.kbdStatusLabel1.Location = new System.Drawing.Point(179, 3);
            this.kbdStatusLabel1.Name = "kbdStatusLabel1";
            this.kbdStatusLabel1.Size = new System.Drawing.Size(36, 17);
            this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.tt700X;
            this.kbdStatusLabel1.Text = " xxx";
            this.kbdStatusLabel1.TimerIntervalMS = 300;
            // 
            // buttonClose
            // 
            this.buttonClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.buttonClose.Location = new System.Drawing.Point(217, 2);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(21, 20);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.TabStop = false;
            this.buttonClose.Text = "X";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.labelTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelTitle.Location = new System.Drawing.Point(4, 4);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(148, 16);
            this.labelTitle.Text = "Sales Menu";
            // 
            // btnMenuItem2
            // 
            this.btnMenuItem2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnMenuItem2.Location = new System.Drawing.Point(39, 89);
            this.btnMenuItem2.Name = "btnMenuItem2";
            this.btnMenuItem2.Size = new System.Drawing.Size(188, 44);
            this.btnMenuItem2.TabIndex = 1;
            this.btnMenuItem2.Text = "Sales";
            this.btnMenuItem2.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem2.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem2.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(18, 97);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 28);
            this.label2.Text = "2";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(18, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 28);
            this.label1.Text = "1";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(18, 147);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 28);
            this.label3.Text = "3";
            // 
            // btnMenuItem3
            // 
            this.btnMenuItem3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnMenuItem3.Location = new System.Drawing.Point(39, 139);
            this.btnMenuItem3.Name = "btnMenuItem3";
            this.btnMenuItem3.Size = new System.Drawing.Size(188, 44);
            this.btnMenuItem3.TabIndex = 4;
            this.btnMenuItem3.Text = "View Sales";
            this.btnMenuItem3.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem3.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem3.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(28, 210);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 28);
            this.label4.Text = "4";
            this.label4.Visible = false;
            // 
            // btnMenuItem4
            // 
            this.btnMenuItem4.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnMenuItem4.Location = new System.Drawing.Point(49, 202);
            this.btnMenuItem4.Name = "btnMenuItem4";
            this.btnMenuItem4.Size = new System.Drawing.Size(188, 44);
            this.btnMenuItem4.TabIndex = 7;
            this.btnMenuItem4.Text = "MenuItem4";
            this.btnMenuItem4.Visible = false;
            this.btnMenuItem4.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem4.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem4.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(28, 233);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 28);
            this.label5.Text = "5";
            this.label5.Visible = false;
            // 
            // btnMenuItem5
            // 
            this.btnMenuItem5.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnMenuItem5.Location = new System.Drawing.Point(49, 225);
            this.btnMenuItem5.Name = "btnMenuItem5";
            this.btnMenuItem5.Size = new System.Drawing.Size(188, 44);
            this.btnMenuItem5.TabIndex = 10;
            this.btnMenuItem5.Text = "MenuItem5";
            this.btnMenuItem5.Visible = false;
            this.btnMenuItem5.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem5.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem5.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // labelStaffName
            // 
            this.labelStaffName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelStaffName.Location = new System.Drawing.Point(18, 286);
            this.labelStaffName.Name = "labelStaffName";
            this.labelStaffName.Size = new System.Drawing.Size(209, 20);
            this.labelStaffName.Text = "labelStaffName";
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(18, 266);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(56, 20);
            this.label7.Text = "Staff:";
            // 
            // labelStaffBarcode
            // 
            this.labelStaffBarcode.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelStaffBarcode.Location = new System.Drawing.Point(76, 266);
            this.labelStaffBarcode.Name = "labelStaffBarcode";
            this.labelStaffBarcode.Size = new System.Drawing.Size(151, 20);
            this.labelStaffBarcode.Text = "labelStaffBarcode";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(20, 217);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(165, 20);
            this.label6.Text = "Printer connected:";
            // 
            // labelPrinter
            // 
            this.labelPrinter.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelPrinter.Location = new System.Drawing.Point(20, 237);
            this.labelPrinter.Name = "labelPrinter";
            this.labelPrinter.Size = new System.Drawing.Size(165, 20);
            this.labelPrinter.Text = "labelPrinter";
            // 
            // FormMenuSales
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.labelPrinter);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.labelStaffBarcode);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.labelStaffName);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnMenuItem5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnMenuItem4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnMenuItem3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnMenuItem2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnMenuItem1);
            this.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMenuSales";
            this.Load += new System.EventHandler(this.FormMenu_Load);
            this.Closed += new System.EventHandler(this.FormMenu_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMenuSales_Closing);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormMenu_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMenu_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The scanner is stored and not opened here. It is handed to each child form that reads
        /// barcodes.
        /// </summary>
        public FormMenuSales(LaserScanner TheScanner)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            BarcodeScanner = TheScanner;
        }

        private void LoadOptionsFromIniFile()
        {
            BLXMLIniFile TheIni;
            // Opens a new ini object on each call, so values saved by SetCurrentStaffID persist
            // across runs.
            TheIni = new BLXMLIniFile("\\Backup\\BLData", "CalviRia");
            // Missing keys fall back to these defaults: the address "Unknown", NoPrint true,
            // Bluetooth false and Cabled false.
            PrinterBTAddr = TheIni.GetSetting("Sales", "PrinterBTAddr", "Unknown");
            UseNoPrinter = TheIni.GetSetting("Sales", "NoPrint", true);
            UseBluetoothPrinter = TheIni.GetSetting("Sales", "Bluetooth", false);
            UseCabledPrinter = TheIni.GetSetting("Sales", "Cabled", false);
        }

        private int GetCurrentStaffID()
        {
            BLXMLIniFile TheIni;
            int Result;
            TheIni = new BLXMLIniFile("\\Backup\\BLData", "CalviRia");
            // Returns 0 when no staff ID has been saved yet, which is the same ID used as the
            // default staff member.
            Result = TheIni.GetSetting("Sales", "CurrStaffID", 0);
            return Result;
        }

        private void SetCurrentStaffID(int CurrStaffID)
        {
            BLXMLIniFile TheIni;
            TheIni = new BLXMLIniFile("\\Backup\\BLData", "CalviRia");
            TheIni.SaveSetting("Sales", "CurrStaffID", CurrStaffID);
        }

        /// <summary>
        /// Resolves the saved staff ID against the staff file in up to two steps and updates the
        /// labels. Example: if saved ID 7 is missing, it tries ID 0 and saves 0 when found. If 0 is
        /// also missing, it saves -1 and shows "Err" and "Error". Callers ignore the return value.
        /// </summary>
        private bool GetAndDisplayCurrentStaff()
        {
            StaffFile TheStaffFile = new StaffFile("\\Backup\\BLData\\V11_DownloadStaff.txt");

            FCurrStaffID = GetCurrentStaffID();
            // If the file cannot be opened, FCurrStaffID still holds the ini value but the labels
            // keep their previous text.
            if (!TheStaffFile.Open())
            {
                return false;
            }

            if (TheStaffFile.SeqSearchForStaffID(FCurrStaffID))
            {
                // Only the barcode is trimmed. The name is shown as given names and surname joined
                // by one space.
                FCurrStaffBarcode = TheStaffFile.CurrStaffRec.Barcode.Trim();
                labelStaffBarcode.Text = FCurrStaffBarcode;
                labelStaffName.Text = TheStaffFile.CurrStaffRec.GivenNames + ' ' + TheStaffFile.CurrStaffRec.Surname;
            }
            else
            {
                MessageBox.Show("Current Staff Member not found on file. Setting to Default", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                FCurrStaffID = 0;
                if (TheStaffFile.SeqSearchForStaffID(FCurrStaffID))
                {
                    SetCurrentStaffID(FCurrStaffID);
                    FCurrStaffBarcode = TheStaffFile.CurrStaffRec.Barcode.Trim();
                    labelStaffBarcode.Text = FCurrStaffBarcode;
                    labelStaffName.Text = TheStaffFile.CurrStaffRec.GivenNames + ' ' + TheStaffFile.CurrStaffRec.Surname;
                }
                else
                {
                    MessageBox.Show("Default Staff Member not found on file. Please Select a Staff Member", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    FCurrStaffID = -1;
                    SetCurrentStaffID(FCurrStaffID);
                    FCurrStaffBarcode = "Err";
                    labelStaffBarcode.Text = FCurrStaffBarcode;
                    labelStaffName.Text = "Error";
                }
            }
            
            // Reached only after a successful Open, so the file is closed on every path that
            // opened it.
            TheStaffFile.Close();
            return false;
        }

        /// <summary>
        /// Repeats until the clock year is at least 2010, so the user cannot skip setting the
        /// clock. The status label is paused while the date dialog has the keyboard.
        /// </summary>
        private void CheckDate()
        {
            FormDateTime TheFormDateTime;
            while (DateTime.Now.Year < 2010)
            {
                MessageBox.Show("The System Clock is Incorrect. Press ENTER to correct it", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                kbdStatusLabel1.Stop();
                TheFormDateTime = new FormDateTime();
                TheFormDateTime.ShowDialog();
                TheFormDateTime.Dispose();
                kbdStatusLabel1.AlphaModeOff();
                kbdStatusLabel1.Start();
            }
        }

        private void DoMenuItem1()
        {
            // The status label is stopped before every modal dialog here and restarted with alpha
            // mode off afterwards. Each of the DoMenuItem methods follows this pattern.
            kbdStatusLabel1.Stop();
            FormGetStaff TheFormGetStaff = new FormGetStaff(BarcodeScanner);
            if (TheFormGetStaff.ShowDialog() == DialogResult.Cancel)
            {
                TheFormGetStaff.Dispose();
                kbdStatusLabel1.AlphaModeOff();
                kbdStatusLabel1.Start();
            }
            else
            {
                FCurrStaffID = TheFormGetStaff.StaffID;	//do this first

                TheFormGetStaff.Dispose();

                // The chosen ID is saved first and then redisplayed through
                // GetAndDisplayCurrentStaff. That call can replace it with 0 or -1 if the ID is
                // not in the staff file.
                SetCurrentStaffID(FCurrStaffID);
                GetAndDisplayCurrentStaff();

                kbdStatusLabel1.AlphaModeOff();
                kbdStatusLabel1.Start();
            }
        }

        private void DoMenuItem2()
        {
            // The clock is checked before a sale, so that a wrong date is corrected before the
            // sale form is opened.
            CheckDate();

            kbdStatusLabel1.Stop();
            FormGetCustomer TheFormGetCustomer = new FormGetCustomer(BarcodeScanner);
            if (TheFormGetCustomer.ShowDialog() == DialogResult.Cancel)
            {
                TheFormGetCustomer.Dispose();
                kbdStatusLabel1.AlphaModeOff();
                kbdStatusLabel1.Start();
            }
            else
            {
                // The customer values are copied before Dispose so they stay available after the
                // dialog is gone.
                FCurrCustomerID = TheFormGetCustomer.CustomerID;
                FCurrCustomerBarcode = TheFormGetCustomer.CustomerBarcode;
                FCustomerHasAccount = TheFormGetCustomer.CustomerHasAccount;

                TheFormGetCustomer.Dispose();

                kbdStatusLabel1.Stop();
                // The sale form gets the staff, the customer and all printer objects and flags.
                // Its title is "Sale " followed by the trimmed customer barcode.
                FormSales TheFormSales = new FormSales(Defines.Func.Sale, BarcodeScanner, ("Sale " + FCurrCustomerBarcode.Trim()), Color.PaleGreen, FCurrStaffID, FCurrStaffBarcode, FCurrCustomerID, FCurrCustomerBarcode, FCustomerHasAccount,
                                                       TheBTPrinter, TheCablePrinter, UseNoPrinter, UseBluetoothPrinter, UseCabledPrinter);
                TheFormSales.ShowDialog();
                TheFormSales.Dispose();

                kbdStatusLabel1.AlphaModeOff();
                kbdStatusLabel1.Start();
            }
        }

        private void DoMenuItem3()
        {
            CheckDate();

            kbdStatusLabel1.Stop();
            // Passes the same printer objects and flags, so sales can be viewed with the printer
            // chosen at load.
            FormViewSales TheFormViewSales = new FormViewSales(TheBTPrinter, TheCablePrinter, UseNoPrinter, UseBluetoothPrinter, UseCabledPrinter);
            TheFormViewSales.ShowDialog();

            TheFormViewSales.Dispose();
            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();
        }

        private void DoMenuItem4()
        {
        }

        private void DoMenuItem5()
        {
        }

        /// <summary>
        /// All five menu buttons share this Click handler and the KeyDown, GotFocus and LostFocus
        /// handlers. The sender decides which item runs.
        /// </summary>
        private void btnMenuItem1_Click(object sender, System.EventArgs e)
        {
            if (sender == btnMenuItem1) DoMenuItem1();
            else if (sender == btnMenuItem2) DoMenuItem2();
            else if (sender == btnMenuItem3) DoMenuItem3();
            else if (sender == btnMenuItem4) DoMenuItem4();
            else if (sender == btnMenuItem5) DoMenuItem5();
        }

        private void btnMenuItem1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Return on a focused button runs that button's item, the same as a click.
            if (e.KeyCode == Keys.Return)
            {
                if (sender == btnMenuItem1) DoMenuItem1();
                else if (sender == btnMenuItem2) DoMenuItem2();
                else if (sender == btnMenuItem3) DoMenuItem3();
                else if (sender == btnMenuItem4) DoMenuItem4();
                else if (sender == btnMenuItem5) DoMenuItem5();
            }
        }

        /// <summary>
        /// KeyPreview is set, so digit keys reach the form even when a button has focus. The focus
        /// is moved and DoEvents lets the focus colour repaint before the modal item dialog opens.
        /// </summary>
        private void FormMenu_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '1')
            {
                btnMenuItem1.Focus();
                System.Windows.Forms.Application.DoEvents();
                DoMenuItem1();
            }
            else if (e.KeyChar == '2')
            {
                btnMenuItem2.Focus();
                System.Windows.Forms.Application.DoEvents();
                DoMenuItem2();
            }
            else if (e.KeyChar == '3')
            {
                btnMenuItem3.Focus();
                System.Windows.Forms.Application.DoEvents();
                DoMenuItem3();
            }
            else if (e.KeyChar == '4')
            {
                btnMenuItem4.Focus();
                System.Windows.Forms.Application.DoEvents();
                DoMenuItem4();
            }
            else if (e.KeyChar == '5')
            {
                btnMenuItem5.Focus();
                System.Windows.Forms.Application.DoEvents();
                DoMenuItem5();
            }
        }

        private void FormMenu_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape closes the form, which raises Closing, and Closing disconnects the printer.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Marks the focused menu button in blue. LostFocus resets the colour.
        /// </summary>
        private void btnMenuItem1_GotFocus(object sender, System.EventArgs e)
        {
            ((Button)sender).ForeColor = Color.Blue;
        }


        private void btnMenuItem1_LostFocus(object sender, System.EventArgs e)
        {
            ((Button)sender).ForeColor = System.Drawing.SystemColors.ControlText;
        }

        /// <summary>
        /// The order is fixed: start the status label, show the staff member, read the printer
        /// options, connect the printer, focus the Sales button, then show the printer state.
        /// </summary>
        private void FormMenu_Load(object sender, System.EventArgs e)
        {
            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();

            GetAndDisplayCurrentStaff();

            LoadOptionsFromIniFile();
            if (UseNoPrinter)
            {
                TheCablePrinter = null;
                TheBTPrinter = null;
            }
            else if (UseBluetoothPrinter)
            {
                TheBTPrinter = new BLBTPrinter(PrinterBTAddr);
                TheCablePrinter = null;

                bool FoundPrinter = false;
                while (!FoundPrinter)
                {
                    // Each failed Bluetooth attempt asks the user whether to retry. Answering No
                    // switches to no printer, ends the loop and turns the radio off. Answering Yes
                    // also turns the radio off before the next attempt.
                    if (!TheBTPrinter.Connect(5, false))
                    {
                        if (MessageBox.Show("Failed to Connect to Bluetooth Printer. Retry?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                        {
                            UseNoPrinter = true;
                            FoundPrinter = true;
                        }
                        TheBTPrinter.RadioOff();
                    }
                    else
                    {
                        FoundPrinter = true;
                    }
                }
            }
            else if (UseCabledPrinter)
            {
                TheCablePrinter = new SerialPrinter();
                TheBTPrinter = null;

                bool FoundPrinter = false;
                while (!FoundPrinter)
                {
                    if (!TheCablePrinter.Connect())
                    {
                        // Answering No sets UseNoPrinter but leaves UseCabledPrinter set. The
                        // printer label below checks UseNoPrinter first, so it shows "No".
                        if (MessageBox.Show("Failed to Connect to Printer. Retry?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                        {
                            UseNoPrinter = true;
                            FoundPrinter = true;
                        }
                    }
                    else
                    {
                        FoundPrinter = true;
                    }
                }
            }

            btnMenuItem2.Focus();

            // "Error" appears only when none of the three printer options is set in the ini file.
            if (UseNoPrinter) labelPrinter.Text = "No";
            else if (UseBluetoothPrinter) labelPrinter.Text = "Yes - Bluetooth";
            else if (UseCabledPrinter) labelPrinter.Text = "Yes - Cable";
            else labelPrinter.Text = "Error";
        }

        private void FormMenu_Closed(object sender, System.EventArgs e)
        {
            // Stops the status label's polling timer, which runs at 300 ms, once the form has
            // closed.
            kbdStatusLabel1.Stop();
        }

        private void FormMenuSales_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only the printer type chosen by the options is disconnected. The null check covers
            // the case where no printer object was created.
            if (UseBluetoothPrinter && (TheBTPrinter != null))
            {
                TheBTPrinter.Disconnect(3, false);
                TheBTPrinter.RadioOff();
            }
            else if (UseCabledPrinter && (TheCablePrinter != null))
            {
                TheCablePrinter.Disconnect();
            }
        }
    }
}
