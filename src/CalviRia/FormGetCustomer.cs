/*
 * Asks for the customer of a sale: a typed or scanned customer barcode is looked up in the
 * customer file, or F1 searches it by name. The found customer's name is shown and Enter confirms
 * it; the caller then reads CustomerID, CustomerBarcode and CustomerHasAccount.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalviRia
{
    /// <summary>
    /// The shared LaserScanner is subscribed to only between Load and Closed, and is enabled only
    /// while the text box has focus, so this form takes scans only when it can accept a barcode.
    /// </summary>
    public class FormGetCustomer : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBoxNew;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonClose;
        private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;
        private datalogic.device.Beeper beeper1;
        internal System.Windows.Forms.Button btnCancel;
        internal System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelContinue;
        private System.Windows.Forms.Label label1;
        private LaserScanner BarcodeScanner;
        /// <summary>
        /// These three are set only when ValidateCustomerBarcode finds a match. Before that, the
        /// barcode is "", the ID is 0 and the account flag is false. A later failed lookup leaves
        /// the last match in place, but DialogResult.OK is set only right after a successful
        /// lookup.
        /// </summary>
        private string FCustomerBarcode;
        private int FCustomerID;
        private bool FCustomerHasAccount;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.textBoxNew = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.beeper1 = new datalogic.device.Beeper();
            this.btnCancel = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.labelName = new System.Windows.Forms.Label();
            this.labelContinue = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxNew
            // 
            this.textBoxNew.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.textBoxNew.Location = new System.Drawing.Point(4, 59);
            this.textBoxNew.MaxLength = 20;
            this.textBoxNew.Name = "textBoxNew";
            this.textBoxNew.Size = new System.Drawing.Size(232, 35);
            this.textBoxNew.TabIndex = 0;
            this.textBoxNew.GotFocus += new System.EventHandler(this.textBoxNew_GotFocus);
            this.textBoxNew.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxNew_KeyPress);
            this.textBoxNew.LostFocus += new System.EventHandler(this.textBoxNew_LostFocus);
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
            this.kbdStatusLabel1.Location = new System.Drawing.Point(177, 3);
            this.kbdStatusLabel1.Name = "kbdStatusLabel1";
            this.kbdStatusLabel1.Size = new System.Drawing.Size(36, 17);
            this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.ForDatalogic;
            this.kbdStatusLabel1.Text = " xxx";
            this.kbdStatusLabel1.TimerIntervalMS = 300;
            // 
            // buttonClose
            // 
            this.buttonClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.buttonClose.Location = new System.Drawing.Point(218, 2);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(21, 20);
            this.buttonClose.TabIndex = 2;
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
            this.labelTitle.Size = new System.Drawing.Size(196, 16);
            this.labelTitle.Text = "Customer";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(4, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(209, 20);
            this.label2.Text = "Enter Customer Barcode:";
            // 
            // beeper1
            // 
            this.beeper1.Frequency = 440;
            this.beeper1.Time = 1000;
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnCancel.Location = new System.Drawing.Point(4, 285);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(109, 32);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Esc - No";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnOk
            // 
            this.BtnOk.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.BtnOk.Location = new System.Drawing.Point(129, 285);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(109, 32);
            this.BtnOk.TabIndex = 21;
            this.BtnOk.TabStop = false;
            this.BtnOk.Text = "Ent - Yes";
            this.BtnOk.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // labelName
            // 
            this.labelName.BackColor = System.Drawing.Color.MistyRose;
            this.labelName.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.labelName.Location = new System.Drawing.Point(4, 133);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(232, 89);
            this.labelName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelContinue
            // 
            this.labelContinue.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.labelContinue.Location = new System.Drawing.Point(65, 240);
            this.labelContinue.Name = "labelContinue";
            this.labelContinue.Size = new System.Drawing.Size(122, 32);
            this.labelContinue.Text = "Continue?";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 97);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(179, 20);
            this.label1.Text = "F1 - Search by Name";
            // 
            // FormGetCustomer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.PaleGreen;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelContinue);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.textBoxNew);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormGetCustomer";
            this.Text = "Customer";
            this.Load += new System.EventHandler(this.FormGetCustomer_Load);
            this.Closed += new System.EventHandler(this.FormGetCustomer_Closed);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormGetCustomer_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormGetCustomer_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public string CustomerBarcode
        {
            get { return FCustomerBarcode; }
        }

        public int CustomerID
        {
            get { return FCustomerID; }
        }

        public bool CustomerHasAccount
        {
            get { return FCustomerHasAccount; }
        }

        /// <summary>
        /// The scanner belongs to the caller: this form enables, disables and subscribes to it, but
        /// never disposes it.
        /// </summary>
        public FormGetCustomer(LaserScanner TheScanner)
        {
            InitializeComponent();
            BarcodeScanner = TheScanner;
            FCustomerBarcode = "";
        }

        /// <summary>
        /// Hiding the confirm controls and clearing labelName puts the form back to its first step.
        /// Focus raises GotFocus, which enables the scanner again.
        /// </summary>
        private void ResetControls()
        {
            labelName.Text = "";
            textBoxNew.Text = "";
            textBoxNew.Focus();

            labelContinue.Visible = false;
            btnCancel.Visible = false;
            BtnOk.Visible = false;
        }

        private void FormGetCustomer_Load(object sender, System.EventArgs e)
        {
            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();
            BarcodeScanner.GoodRead += new GoodReadEventHandler(this.BarcodeScanner_GoodRead);
            ResetControls();
        }

        /// <summary>
        /// Unsubscribing matters because the scanner outlives this form; otherwise later reads
        /// would still call into a closed form. Removing a newly built delegate works because
        /// delegate equality compares target and method.
        /// </summary>
        private void FormGetCustomer_Closed(object sender, System.EventArgs e)
        {
            kbdStatusLabel1.Stop();
            BarcodeScanner.Disable();
            BarcodeScanner.GoodRead -= new GoodReadEventHandler(this.BarcodeScanner_GoodRead);
        }

        /// <summary>
        /// A scan only validates and shows the name (CloseWindow false); confirming it still needs
        /// Enter or OK.
        /// </summary>
        public void BarcodeScanner_GoodRead(object sender, GoodReadEventArgs e)
        {
            textBoxNew.Text = e.TheScanner.BarcodeDataAsText;
            ValidateAndClose(false);
        }

        /// <summary>
        /// The customer file is not sorted, so it is read from the first record until the barcode
        /// matches.
        /// </summary>
        private bool ValidateCustomerBarcode(string CustomerBarcode)
        {
            // If the file cannot be opened, this returns false with no beep or message. An empty
            // file makes ReadFirstRecord fail, so it is reported as not found. Both sides are
            // trimmed, so " 12345" matches "12345 ". With duplicate barcodes, the first record in
            // file order wins.
            Customer2File TheCustomerFile = new Customer2File(Defines.Customer2Filename);
            bool Found = false;

            if (TheCustomerFile.Open() == false)
            {
                return false;
            }

            if (TheCustomerFile.ReadFirstRecord())
            {
                do
                {
                    Found = (TheCustomerFile.CurrCustomerRec.Barcode.Trim() == CustomerBarcode.Trim());
                } while (!Found && TheCustomerFile.ReadNextRecord());
            }

            if (!Found)
            {
                TheCustomerFile.Close();
                beeper1.Beep(700, 400);
                MessageBox.Show("Invalid Customer Barcode - Not Found on File", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                ResetControls();
                return false;
            }

            // CurrCustomerRec still holds the matching record here because the loop stopped on it;
            // it is read before Close.
            FCustomerID = TheCustomerFile.CurrCustomerRec.ID;
            FCustomerBarcode = TheCustomerFile.CurrCustomerRec.Barcode.Trim();
            FCustomerHasAccount = TheCustomerFile.CurrCustomerRec.Account;

            // Only the ends are trimmed. Empty given names turn " Smith Acme" into "Smith Acme",
            // while an empty surname leaves "John  Acme" with a double space.
            labelName.Text = (TheCustomerFile.CurrCustomerRec.GivenNames + ' ' + TheCustomerFile.CurrCustomerRec.Surname + ' ' + TheCustomerFile.CurrCustomerRec.Company).Trim();
            TheCustomerFile.Close();

            labelContinue.Visible = true;
            btnCancel.Visible = true;
            BtnOk.Visible = true;
            // Moving focus to OK raises the text box's LostFocus, which disables the scanner, so
            // no further scan can replace the shown customer unless the box is focused again.
            BtnOk.Focus();

            return true;
        }

        private void ValidateAndClose(bool CloseWindow)
        {
            if (ValidateCustomerBarcode(textBoxNew.Text))
            {
                if (CloseWindow)
                {
                    this.DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        /// <summary>
        /// The scanner is disabled before the modal search opens, and the open customer file is
        /// lent to the search form and closed here afterwards. If the user cancels the search,
        /// nothing changes. If a customer is chosen, it is looked up again and the form closes at
        /// once.
        /// </summary>
        private void SearchByName()
        {
            Customer2File TheCustomerFile = new Customer2File(Defines.Customer2Filename);
            if (TheCustomerFile.Open() == false)
            {
                return;
            }

            BarcodeScanner.Disable();
            FormSearchForCustomer SearchForm = new FormSearchForCustomer(TheCustomerFile);
            bool Chosen = (SearchForm.ShowDialog() == DialogResult.OK);
            string ChosenBarcode = SearchForm.CustomerBarcode;
            SearchForm.Dispose();
            TheCustomerFile.Close();

            if (Chosen)
            {
                textBoxNew.Text = ChosenBarcode;
                ValidateAndClose(true);
            }
        }

        private void BtnOK_Click(object sender, System.EventArgs e)
        {
            ValidateAndClose(true);
        }

        private void BtnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// KeyPreview is on, so the form sees these keys before the focused control. Escape with
        /// text in the box only resets it, and with an empty box it cancels the form. For Return, a
        /// non-empty labelName means a customer is already shown, so Enter confirms. Otherwise the
        /// typed text is only looked up and shown.
        /// </summary>
        private void FormGetCustomer_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                if (textBoxNew.Text.Length > 0)
                {
                    ResetControls();
                }
                else
                {
                    this.DialogResult = DialogResult.Cancel;
                    Close();
                }
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                ValidateAndClose(labelName.Text != "");
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.F1)
            {
                SearchByName();
            }
        }

        /// <summary>
        /// Clearing labelName here means that returning to the box needs a fresh lookup before
        /// Enter can close the form.
        /// </summary>
        private void textBoxNew_GotFocus(object sender, System.EventArgs e)
        {
            kbdStatusLabel1.AlphaModeOff();
            BarcodeScanner.Enable();
            labelName.Text = "";
        }

        private void textBoxNew_LostFocus(object sender, System.EventArgs e)
        {
            BarcodeScanner.Disable();
        }

        /// <summary>
        /// Return is marked handled so the text box does nothing with it; the action happens in the
        /// form's KeyDown.
        /// </summary>
        private void textBoxNew_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                e.Handled = true;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Return and Escape are consumed at form level after KeyDown has acted on them, so they do
        /// not reach the focused control as characters.
        /// </summary>
        private void FormGetCustomer_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
            if (e.KeyChar == ((char)(Keys.Escape)))
            {
                e.Handled = true;
            }
        }
    }
}
