/*
 * Shows an options dialog on a Windows CE device: on Load it fills three tabs of controls from a
 * BLXMLIniFile store, and OK (button or Enter) checks the tax rate and next transaction number
 * before writing every control back and closing with DialogResult.OK. Cancel, the X button or
 * Escape close with DialogResult.Cancel and write nothing. The keyboard status label is started on
 * Load and stopped on Closed. The Bluetooth printer name, address and finder button are visible
 * only while the Bluetooth radio is checked, and Gross Profit % can be ticked only while Show Cost
 * Price is ticked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using KBDStatusLabelLib;

namespace RenroVik
{
    public class FormOptions : System.Windows.Forms.Form
    {
        string FApplicationName;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelTitle;
        internal System.Windows.Forms.Button btnCancel;
        internal System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.CheckBox checkBoxPromptForQty;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.CheckBox checkBoxShowSOH;
        private System.Windows.Forms.CheckBox checkBoxShowTotalValue;
        private System.Windows.Forms.CheckBox checkBoxShowSellPrice;
        private System.Windows.Forms.CheckBox checkBoxShowCostPrice;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxAddLeadingZero;
        private System.Windows.Forms.TabPage tabPageAddItems;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxAllowCreateItemsNOF;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton radioButtonAskForSalePriceInc;
        private System.Windows.Forms.RadioButton radioButtonAskForSalePriceEx;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton radioButtonAskForCostPriceInc;
        private System.Windows.Forms.RadioButton radioButtonAskForCostPriceEx;
        private System.Windows.Forms.TextBox textBoxTaxRate;
        private System.Windows.Forms.Label label4;
        private KBDStatusLabel kbdStatusLabel1;
        private System.Windows.Forms.CheckBox checkBoxShowGPPercent;
        private System.Windows.Forms.CheckBox checkBoxAllowStocktakePackages;
        private System.Windows.Forms.CheckBox checkBoxAllowPriceChanges;
        private System.Windows.Forms.TabPage tabPageRMMobile;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button buttonSIP;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxReceiptHeaderText;
        private System.Windows.Forms.Label labelBTAddr;
        private System.Windows.Forms.Label labelBT;
        private System.Windows.Forms.Button buttonFindPrinter;
        private System.Windows.Forms.Label labelPrinterName;
        private System.Windows.Forms.Label labelPrinter;
        private System.Windows.Forms.RadioButton radioButtonNoPrint;
        private System.Windows.Forms.RadioButton radioButtonCabled;
        private System.Windows.Forms.RadioButton radioButtonBluetooth;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.CheckBox checkBoxPromptCustomerEachSale;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxNextTxnNb;

        /// <summary>
        /// Builds the controls first; the settings are not read here but in the Load handler, so
        /// the controls hold designer text until the form is shown.
        /// </summary>
        public FormOptions(string ApplicationName)
        {
            InitializeComponent();
            FApplicationName = ApplicationName;
        }
            
        /// <summary>
        /// Copies each stored setting into its control, using the same section and key names that
        /// SaveOptionsToIniFile writes; the third argument of each GetSetting call is the fallback
        /// value passed for that key, and its type matches the control property (bool, string or
        /// int).
        /// </summary>
        private void GetOptionsFromIniFile()
        {
            BLXMLIniFile iniFile;

            // Path and name must match the ones in SaveOptionsToIniFile, or saved options would
            // not be read back.
            iniFile = new BLXMLIniFile(@"\Backup\BLData", "CalviRia");

            checkBoxPromptForQty.Checked = iniFile.GetSetting("General", "PromptForQty", true);
            checkBoxShowSOH.Checked = iniFile.GetSetting("General", "ShowSOH", true);
            checkBoxShowTotalValue.Checked = iniFile.GetSetting("General", "ShowTotalValue", true);
            checkBoxShowSellPrice.Checked = iniFile.GetSetting("General", "ShowSellPrice", true);
            checkBoxShowCostPrice.Checked = iniFile.GetSetting("General", "ShowCostPrice", false);
            checkBoxShowGPPercent.Checked = iniFile.GetSetting("General", "ShowGPPercent", false);
            checkBoxAddLeadingZero.Checked = iniFile.GetSetting("General", "AddLeadingZero", false);
            checkBoxAllowStocktakePackages.Checked = iniFile.GetSetting("General", "AllowStocktakePackages", false);
            checkBoxAllowPriceChanges.Checked = iniFile.GetSetting("General", "AllowPriceChanges", false);

            checkBoxAllowCreateItemsNOF.Checked = iniFile.GetSetting("NewItems", "AllowCreateItemsNOF", false);
            radioButtonAskForCostPriceEx.Checked = iniFile.GetSetting("NewItems", "AskForCostPriceEx", true);
            // Only the Ex flag is stored; the Inc radio is set to its inverse so exactly one of
            // the pair ends up checked whatever the store holds.
            radioButtonAskForCostPriceInc.Checked = !radioButtonAskForCostPriceEx.Checked;
            radioButtonAskForSalePriceEx.Checked = iniFile.GetSetting("NewItems", "AskForSalePriceEx", false);
            // Same pairing for sale price: a stored true gives Ex, anything else gives Inc.
            radioButtonAskForSalePriceInc.Checked = !radioButtonAskForSalePriceEx.Checked;
            textBoxTaxRate.Text = iniFile.GetSetting("NewItems", "TaxRatePercent", "10.00");

            // Needed because setting ShowCostPrice to false, its designer default, raises no
            // CheckStateChanged, so the handler alone would leave Gross Profit % enabled.
            checkBoxShowGPPercent.Enabled = checkBoxShowCostPrice.Checked;

            labelPrinterName.Text = iniFile.GetSetting("Sales", "PrinterName", "Unknown");
            labelBTAddr.Text = iniFile.GetSetting("Sales", "PrinterBTAddr", "Unknown");
            textBoxReceiptHeaderText.Text = iniFile.GetSetting("Sales", "ReceiptHeaderText", "Receipt Header Text");
            // The three printer radios share panel4, so checking one clears the others; setting
            // one to false changes nothing else. The last true flag wins, and if all three are
            // false no radio is selected. Checking Bluetooth also fires its CheckedChanged handler
            // here.
            radioButtonNoPrint.Checked = iniFile.GetSetting("Sales", "NoPrint", true);
            radioButtonBluetooth.Checked = iniFile.GetSetting("Sales", "Bluetooth", false);
            radioButtonCabled.Checked = iniFile.GetSetting("Sales", "Cabled", false);
            checkBoxPromptCustomerEachSale.Checked = iniFile.GetSetting("Sales", "PromptCustomerEachSale", false);
            // Stored as an integer with fallback 1 and shown as text, e.g. 1 becomes "1".
            textBoxNextTxnNb.Text = iniFile.GetSetting("Sales", "NextTxnNb", 1).ToString();
        }

        /// <summary>
        /// Parses the tax text with double.Parse and writes it back with two decimals, e.g. "8.5"
        /// becomes "8.50". Empty or non-numeric text throws, which is caught, warned about and
        /// returned as false. Writing the normalized text back means the later parse in
        /// SaveOptionsToIniFile sees text already known to parse.
        /// </summary>
        private bool CheckValidTaxRate()
        {
            bool RV;
            string newTaxS;
            try
            {
                newTaxS = string.Format("{0:f2}", double.Parse(textBoxTaxRate.Text));
                textBoxTaxRate.Text = newTaxS;
                RV = true;
            }
            catch
            {
                RV = false;
                MessageBox.Show("Invalid Tax Rate", 
                    "Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            return RV;
        }

        /// <summary>
        /// Only checks that the text converts to an int; the value is discarded and converted again
        /// on save. Empty text, letters or a value outside the int range throw and give false.
        /// MaxLength 8 keeps digit-only input inside the int range, and a leading minus sign is
        /// accepted.
        /// </summary>
        private bool CheckValidTxnNb()
        {
            bool RV;
            int newValue;
            try
            {
                newValue = Convert.ToInt32(textBoxNextTxnNb.Text);
                RV = true;
            }
            catch
            {
                RV = false;
                MessageBox.Show("Invalid Tranaction Nb. Must be numeric",
                    "Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            return RV;
        }

        /// <summary>
        /// Writes every control back under the keys read by GetOptionsFromIniFile. RV becomes true
        /// only after all writes; an exception from a write propagates to the caller instead of
        /// returning false.
        /// </summary>
        private bool SaveOptionsToIniFile()
        {
            bool RV = false;
            BLXMLIniFile iniFile;

            iniFile = new BLXMLIniFile(@"\Backup\BLData", "CalviRia");

            iniFile.SaveSetting("General", "PromptForQty", checkBoxPromptForQty.Checked);
            iniFile.SaveSetting("General", "ShowSOH", checkBoxShowSOH.Checked);
            iniFile.SaveSetting("General", "ShowTotalValue", checkBoxShowTotalValue.Checked);
            iniFile.SaveSetting("General", "ShowSellPrice", checkBoxShowSellPrice.Checked);
            iniFile.SaveSetting("General", "ShowCostPrice", checkBoxShowCostPrice.Checked);
            iniFile.SaveSetting("General", "ShowGPPercent", checkBoxShowGPPercent.Checked);
            iniFile.SaveSetting("General", "AddLeadingZero", checkBoxAddLeadingZero.Checked);
            iniFile.SaveSetting("General", "AllowStocktakePackages", checkBoxAllowStocktakePackages.Checked);
            iniFile.SaveSetting("General", "AllowPriceChanges", checkBoxAllowPriceChanges.Checked);

            iniFile.SaveSetting("NewItems", "AllowCreateItemsNOF", checkBoxAllowCreateItemsNOF.Checked);
            iniFile.SaveSetting("NewItems", "AskForCostPriceEx", radioButtonAskForCostPriceEx.Checked);
            iniFile.SaveSetting("NewItems", "AskForSalePriceEx", radioButtonAskForSalePriceEx.Checked);
            // Relies on CheckValidTaxRate having passed first; called any other way, double.Parse
            // could throw here.
            iniFile.SaveSetting("NewItems", "TaxRatePercent", string.Format("{0:f2}", double.Parse(textBoxTaxRate.Text)));

            iniFile.SaveSetting("Sales", "PrinterName", labelPrinterName.Text);
            iniFile.SaveSetting("Sales", "PrinterBTAddr", labelBTAddr.Text);
            iniFile.SaveSetting("Sales", "ReceiptHeaderText", textBoxReceiptHeaderText.Text);
            iniFile.SaveSetting("Sales", "NoPrint", radioButtonNoPrint.Checked);
            iniFile.SaveSetting("Sales", "Bluetooth", radioButtonBluetooth.Checked);
            iniFile.SaveSetting("Sales", "Cabled", radioButtonCabled.Checked);
            iniFile.SaveSetting("Sales", "PromptCustomerEachSale", checkBoxPromptCustomerEachSale.Checked);
            // Likewise relies on CheckValidTxnNb having passed, or Convert.ToInt32 could throw.
            iniFile.SaveSetting("Sales", "NextTxnNb", Convert.ToInt32(textBoxNextTxnNb.Text));

            RV = true;
            return RV;
        }

        /// <summary>
        /// All five printer controls follow the Bluetooth radio alone, so choosing Cabled or Do not
        /// print hides them. Their text is still saved either way.
        /// </summary>
        private void ShowHideBTPrinterOptions()
        {
            labelPrinter.Visible = radioButtonBluetooth.Checked;
            labelBT.Visible = radioButtonBluetooth.Checked;
            labelPrinterName.Visible = radioButtonBluetooth.Checked;
            labelBTAddr.Visible = radioButtonBluetooth.Checked;
            buttonFindPrinter.Visible = radioButtonBluetooth.Checked;
        }

        /// <summary>
        /// Starts the status label before the settings load; FormOptions_Closed stops it, so the
        /// two calls stay paired over the form's life.
        /// </summary>
        private void FormOptions_Load(object sender, EventArgs e)
        {
            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();

            GetOptionsFromIniFile();
            // Called directly because CheckedChanged does not fire when Bluetooth stays unchecked,
            // which would leave the printer controls visible.
            ShowHideBTPrinterOptions();
        }

        private void FormOptions_Closed(object sender, EventArgs e)
        {
            kbdStatusLabel1.Stop();
        }
       
        /// <summary>
        /// Checks run in order: tax rate, then transaction number, then save. On the first failure
        /// the form stays open with focus in the bad field and its text selected for retyping. The
        /// form closes only after the save returns true.
        /// </summary>
        private void DoOK()
        {
            if (!CheckValidTaxRate())
            {
                textBoxTaxRate.Focus();
                textBoxTaxRate.SelectAll();
                return;
            }
            if (!CheckValidTxnNb())
            {
                textBoxNextTxnNb.Focus();
                textBoxNextTxnNb.SelectAll();
                return;
            }
            if (!SaveOptionsToIniFile())
            {
                return;
            }
            // Setting DialogResult before Close lets the caller of ShowDialog see OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Nothing is written, so edits made since Load are discarded.
        /// </summary>
        private void DoCancel()
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            DoOK();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DoCancel();
        }

        /// <summary>
        /// The designer sets KeyPreview, so the form sees Escape and Enter before the focused
        /// control. Enter in any field, including the receipt header box, runs the full OK path.
        /// </summary>
        private void FormOptions_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                DoCancel();
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                DoOK();
            }
        }

        /// <summary>
        /// Unticking Show Cost Price also unticks and disables Gross Profit %, so GP% can be saved
        /// as true only while cost price is shown.
        /// </summary>
        private void checkBoxShowCostPrice_CheckStateChanged(object sender, EventArgs e)
        {
            checkBoxShowGPPercent.Enabled = checkBoxShowCostPrice.Checked;
            if (!checkBoxShowCostPrice.Checked)
            {
                checkBoxShowGPPercent.Checked = false;
            }
        }

        /// <summary>
        /// Opens the device finder modally; only on OK are its DeviceName and DeviceAddr copied
        /// into the labels, which the next save stores. The finder is disposed whatever the result.
        /// </summary>
        private void buttonFindPrinter_Click(object sender, EventArgs e)
        {
            FormFindBluetoothDevice formFindBluetoothDevice = new FormFindBluetoothDevice();

            if (formFindBluetoothDevice.ShowDialog() == DialogResult.OK)
            {
                labelPrinterName.Text = formFindBluetoothDevice.DeviceName;
                labelBTAddr.Text = formFindBluetoothDevice.DeviceAddr;
            }
            formFindBluetoothDevice.Dispose();
        }

        private void radioButtonBluetooth_CheckedChanged(object sender, EventArgs e)
        {
            ShowHideBTPrinterOptions();
        }

        /// <summary>
        /// Toggles the on-screen input panel and swaps the button caption to match its new state.
        /// </summary>
        private void buttonSIP_Click(object sender, EventArgs e)
        {
            if (inputPanel1.Enabled)
            {
                inputPanel1.Enabled = false;
                buttonSIP.Text = "Show Keyb";
            }
            else
            {
                inputPanel1.Enabled = true;
                buttonSIP.Text = "Hide Keyb";
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only when called from Dispose(), not
            // from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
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
            this.buttonClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.checkBoxAllowPriceChanges = new System.Windows.Forms.CheckBox();
            this.checkBoxAllowStocktakePackages = new System.Windows.Forms.CheckBox();
            this.checkBoxShowGPPercent = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxAddLeadingZero = new System.Windows.Forms.CheckBox();
            this.checkBoxShowCostPrice = new System.Windows.Forms.CheckBox();
            this.checkBoxShowSellPrice = new System.Windows.Forms.CheckBox();
            this.checkBoxShowTotalValue = new System.Windows.Forms.CheckBox();
            this.checkBoxShowSOH = new System.Windows.Forms.CheckBox();
            this.checkBoxPromptForQty = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageAddItems = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxTaxRate = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioButtonAskForSalePriceInc = new System.Windows.Forms.RadioButton();
            this.radioButtonAskForSalePriceEx = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioButtonAskForCostPriceInc = new System.Windows.Forms.RadioButton();
            this.radioButtonAskForCostPriceEx = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxAllowCreateItemsNOF = new System.Windows.Forms.CheckBox();
            this.tabPageRMMobile = new System.Windows.Forms.TabPage();
            this.checkBoxPromptCustomerEachSale = new System.Windows.Forms.CheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.radioButtonNoPrint = new System.Windows.Forms.RadioButton();
            this.radioButtonCabled = new System.Windows.Forms.RadioButton();
            this.radioButtonBluetooth = new System.Windows.Forms.RadioButton();
            this.buttonSIP = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxReceiptHeaderText = new System.Windows.Forms.TextBox();
            this.labelBTAddr = new System.Windows.Forms.Label();
            this.labelBT = new System.Windows.Forms.Label();
            this.buttonFindPrinter = new System.Windows.Forms.Button();
            this.labelPrinterName = new System.Windows.Forms.Label();
            this.labelPrinter = new System.Windows.Forms.Label();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxNextTxnNb = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageAddItems.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPageRMMobile.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.buttonClose.Location = new System.Drawing.Point(218, 2);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(21, 20);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.TabStop = false;
            this.buttonClose.Text = "X";
            this.buttonClose.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Highlight;
            this.panel1.Controls.Add(this.kbdStatusLabel1);
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Controls.Add(this.labelTitle);
            this.panel1.Location = new System.Drawing.Point(-2, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 24);
            // 
            // kbdStatusLabel1
            // 
            this.kbdStatusLabel1.BackColor = System.Drawing.Color.White;
            this.kbdStatusLabel1.Location = new System.Drawing.Point(179, 3);
            this.kbdStatusLabel1.Name = "kbdStatusLabel1";
            this.kbdStatusLabel1.Size = new System.Drawing.Size(36, 17);
            this.kbdStatusLabel1.TabIndex = 5;
            this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.DLM8000;
            this.kbdStatusLabel1.Text = " xxx";
            this.kbdStatusLabel1.TimerIntervalMS = 300;
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.labelTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelTitle.Location = new System.Drawing.Point(4, 4);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(201, 16);
            this.labelTitle.Text = "Options";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnCancel.Location = new System.Drawing.Point(3, 285);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(109, 32);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Esc - Cancel";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnOk
            // 
            this.BtnOk.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.BtnOk.Location = new System.Drawing.Point(128, 285);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(109, 32);
            this.BtnOk.TabIndex = 23;
            this.BtnOk.TabStop = false;
            this.BtnOk.Text = "Ent - OK";
            this.BtnOk.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.checkBoxAllowPriceChanges);
            this.tabPage2.Controls.Add(this.checkBoxAllowStocktakePackages);
            this.tabPage2.Controls.Add(this.checkBoxShowGPPercent);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.checkBoxAddLeadingZero);
            this.tabPage2.Controls.Add(this.checkBoxShowCostPrice);
            this.tabPage2.Controls.Add(this.checkBoxShowSellPrice);
            this.tabPage2.Controls.Add(this.checkBoxShowTotalValue);
            this.tabPage2.Controls.Add(this.checkBoxShowSOH);
            this.tabPage2.Controls.Add(this.checkBoxPromptForQty);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(219, 220);
            this.tabPage2.Text = "General ";
            // 
            // checkBoxAllowPriceChanges
            // 
            this.checkBoxAllowPriceChanges.Location = new System.Drawing.Point(3, 196);
            this.checkBoxAllowPriceChanges.Name = "checkBoxAllowPriceChanges";
            this.checkBoxAllowPriceChanges.Size = new System.Drawing.Size(213, 20);
            this.checkBoxAllowPriceChanges.TabIndex = 28;
            this.checkBoxAllowPriceChanges.Text = "Allow price changes";
            // 
            // checkBoxAllowStocktakePackages
            // 
            this.checkBoxAllowStocktakePackages.Location = new System.Drawing.Point(3, 176);
            this.checkBoxAllowStocktakePackages.Name = "checkBoxAllowStocktakePackages";
            this.checkBoxAllowStocktakePackages.Size = new System.Drawing.Size(213, 20);
            this.checkBoxAllowStocktakePackages.TabIndex = 22;
            this.checkBoxAllowStocktakePackages.Text = "Allow Stocktake of Packages";
            // 
            // checkBoxShowGPPercent
            // 
            this.checkBoxShowGPPercent.Location = new System.Drawing.Point(24, 120);
            this.checkBoxShowGPPercent.Name = "checkBoxShowGPPercent";
            this.checkBoxShowGPPercent.Size = new System.Drawing.Size(165, 20);
            this.checkBoxShowGPPercent.TabIndex = 19;
            this.checkBoxShowGPPercent.Text = "Show Gross Profit %";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(27, 156);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(153, 20);
            this.label1.Text = "barcodes";
            // 
            // checkBoxAddLeadingZero
            // 
            this.checkBoxAddLeadingZero.Location = new System.Drawing.Point(3, 140);
            this.checkBoxAddLeadingZero.Name = "checkBoxAddLeadingZero";
            this.checkBoxAddLeadingZero.Size = new System.Drawing.Size(213, 20);
            this.checkBoxAddLeadingZero.TabIndex = 17;
            this.checkBoxAddLeadingZero.Text = "Add leading zero to UPC-A";
            // 
            // checkBoxShowCostPrice
            // 
            this.checkBoxShowCostPrice.Location = new System.Drawing.Point(3, 100);
            this.checkBoxShowCostPrice.Name = "checkBoxShowCostPrice";
            this.checkBoxShowCostPrice.Size = new System.Drawing.Size(213, 20);
            this.checkBoxShowCostPrice.TabIndex = 14;
            this.checkBoxShowCostPrice.Text = "Show Cost Price";
            this.checkBoxShowCostPrice.CheckStateChanged += new System.EventHandler(this.checkBoxShowCostPrice_CheckStateChanged);
            // 
            // checkBoxShowSellPrice
            // 
            this.checkBoxShowSellPrice.Location = new System.Drawing.Point(3, 80);
            this.checkBoxShowSellPrice.Name = "checkBoxShowSellPrice";
            this.checkBoxShowSellPrice.Size = new System.Drawing.Size(213, 20);
            this.checkBoxShowSellPrice.TabIndex = 11;
            this.checkBoxShowSellPrice.Text = "Show Sell Price";
            // 
            // checkBoxShowTotalValue
            // 
            this.checkBoxShowTotalValue.Location = new System.Drawing.Point(3, 60);
            this.checkBoxShowTotalValue.Name = "checkBoxShowTotalValue";
            this.checkBoxShowTotalValue.Size = new System.Drawing.Size(213, 20);
            this.checkBoxShowTotalValue.TabIndex = 10;
            this.checkBoxShowTotalValue.Text = "Show Total Values";
            // 
            // checkBoxShowSOH
            // 
            this.checkBoxShowSOH.Location = new System.Drawing.Point(3, 40);
            this.checkBoxShowSOH.Name = "checkBoxShowSOH";
            this.checkBoxShowSOH.Size = new System.Drawing.Size(190, 20);
            this.checkBoxShowSOH.TabIndex = 4;
            this.checkBoxShowSOH.Text = "Show Stock on Hand";
            // 
            // checkBoxPromptForQty
            // 
            this.checkBoxPromptForQty.Location = new System.Drawing.Point(3, 4);
            this.checkBoxPromptForQty.Name = "checkBoxPromptForQty";
            this.checkBoxPromptForQty.Size = new System.Drawing.Size(165, 20);
            this.checkBoxPromptForQty.TabIndex = 0;
            this.checkBoxPromptForQty.Text = "Prompt for quantity";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(24, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(153, 20);
            this.label5.Text = "(else default qty to one)";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPageAddItems);
            this.tabControl1.Controls.Add(this.tabPageRMMobile);
            this.tabControl1.Location = new System.Drawing.Point(6, 30);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(227, 249);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageAddItems
            // 
            this.tabPageAddItems.Controls.Add(this.label4);
            this.tabPageAddItems.Controls.Add(this.textBoxTaxRate);
            this.tabPageAddItems.Controls.Add(this.panel3);
            this.tabPageAddItems.Controls.Add(this.panel2);
            this.tabPageAddItems.Controls.Add(this.label3);
            this.tabPageAddItems.Controls.Add(this.label2);
            this.tabPageAddItems.Controls.Add(this.checkBoxAllowCreateItemsNOF);
            this.tabPageAddItems.Location = new System.Drawing.Point(4, 25);
            this.tabPageAddItems.Name = "tabPageAddItems";
            this.tabPageAddItems.Size = new System.Drawing.Size(219, 220);
            this.tabPageAddItems.Text = "New Items ";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 175);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 20);
            this.label4.Text = "Tax Rate %";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxTaxRate
            // 
            this.textBoxTaxRate.Location = new System.Drawing.Point(84, 172);
            this.textBoxTaxRate.Name = "textBoxTaxRate";
            this.textBoxTaxRate.Size = new System.Drawing.Size(53, 23);
            this.textBoxTaxRate.TabIndex = 22;
            this.textBoxTaxRate.Text = "textBoxTaxRate";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radioButtonAskForSalePriceInc);
            this.panel3.Controls.Add(this.radioButtonAskForSalePriceEx);
            this.panel3.Location = new System.Drawing.Point(3, 116);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(213, 47);
            // 
            // radioButtonAskForSalePriceInc
            // 
            this.radioButtonAskForSalePriceInc.Checked = true;
            this.radioButtonAskForSalePriceInc.Location = new System.Drawing.Point(3, 24);
            this.radioButtonAskForSalePriceInc.Name = "radioButtonAskForSalePriceInc";
            this.radioButtonAskForSalePriceInc.Size = new System.Drawing.Size(207, 20);
            this.radioButtonAskForSalePriceInc.TabIndex = 1;
            this.radioButtonAskForSalePriceInc.Text = "Enter Sale Price Inc Tax";
            // 
            // radioButtonAskForSalePriceEx
            // 
            this.radioButtonAskForSalePriceEx.Location = new System.Drawing.Point(3, 3);
            this.radioButtonAskForSalePriceEx.Name = "radioButtonAskForSalePriceEx";
            this.radioButtonAskForSalePriceEx.Size = new System.Drawing.Size(207, 20);
            this.radioButtonAskForSalePriceEx.TabIndex = 0;
            this.radioButtonAskForSalePriceEx.TabStop = false;
            this.radioButtonAskForSalePriceEx.Text = "Enter Sale Price Ex Tax";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButtonAskForCostPriceInc);
            this.panel2.Controls.Add(this.radioButtonAskForCostPriceEx);
            this.panel2.Location = new System.Drawing.Point(3, 63);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(213, 47);
            // 
            // radioButtonAskForCostPriceInc
            // 
            this.radioButtonAskForCostPriceInc.Location = new System.Drawing.Point(3, 24);
            this.radioButtonAskForCostPriceInc.Name = "radioButtonAskForCostPriceInc";
            this.radioButtonAskForCostPriceInc.Size = new System.Drawing.Size(195, 20);
            this.radioButtonAskForCostPriceInc.TabIndex = 1;
            this.radioButtonAskForCostPriceInc.TabStop = false;
            this.radioButtonAskForCostPriceInc.Text = "Enter Cost Price Inc Tax";
            // 
            // radioButtonAskForCostPriceEx
            // 
            this.radioButtonAskForCostPriceEx.Checked = true;
            this.radioButtonAskForCostPriceEx.Location = new System.Drawing.Point(3, 3);
            this.radioButtonAskForCostPriceEx.Name = "radioButtonAskForCostPriceEx";
            this.radioButtonAskForCostPriceEx.Size = new System.Drawing.Size(195, 20);
            this.radioButtonAskForCostPriceEx.TabIndex = 0;
            this.radioButtonAskForCostPriceEx.Text = "Enter Cost Price Ex Tax";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(173, 20);
            this.label3.Text = "When creating new items:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(23, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(153, 20);
            this.label2.Text = " not found on file";
            // 
            // checkBoxAllowCreateItemsNOF
            // 
            this.checkBoxAllowCreateItemsNOF.Location = new System.Drawing.Point(3, 3);
            this.checkBoxAllowCreateItemsNOF.Name = "checkBoxAllowCreateItemsNOF";
            this.checkBoxAllowCreateItemsNOF.Size = new System.Drawing.Size(213, 20);
            this.checkBoxAllowCreateItemsNOF.TabIndex = 21;
            this.checkBoxAllowCreateItemsNOF.Text = "Allow creation of items";
            // 
            // tabPageRMMobile
            // 
            this.tabPageRMMobile.Controls.Add(this.textBoxNextTxnNb);
            this.tabPageRMMobile.Controls.Add(this.label7);
            this.tabPageRMMobile.Controls.Add(this.checkBoxPromptCustomerEachSale);
            this.tabPageRMMobile.Controls.Add(this.panel4);
            this.tabPageRMMobile.Controls.Add(this.buttonSIP);
            this.tabPageRMMobile.Controls.Add(this.label6);
            this.tabPageRMMobile.Controls.Add(this.textBoxReceiptHeaderText);
            this.tabPageRMMobile.Controls.Add(this.labelBTAddr);
            this.tabPageRMMobile.Controls.Add(this.labelBT);
            this.tabPageRMMobile.Controls.Add(this.buttonFindPrinter);
            this.tabPageRMMobile.Controls.Add(this.labelPrinterName);
            this.tabPageRMMobile.Controls.Add(this.labelPrinter);
            this.tabPageRMMobile.Location = new System.Drawing.Point(4, 25);
            this.tabPageRMMobile.Name = "tabPageRMMobile";
            this.tabPageRMMobile.Size = new System.Drawing.Size(219, 220);
            this.tabPageRMMobile.Text = "Sales";
            // 
            // checkBoxPromptCustomerEachSale
            // 
            this.checkBoxPromptCustomerEachSale.Location = new System.Drawing.Point(2, 197);
            this.checkBoxPromptCustomerEachSale.Name = "checkBoxPromptCustomerEachSale";
            this.checkBoxPromptCustomerEachSale.Size = new System.Drawing.Size(201, 20);
            this.checkBoxPromptCustomerEachSale.TabIndex = 56;
            this.checkBoxPromptCustomerEachSale.Text = "Prompt customer each sale";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.radioButtonNoPrint);
            this.panel4.Controls.Add(this.radioButtonCabled);
            this.panel4.Controls.Add(this.radioButtonBluetooth);
            this.panel4.Location = new System.Drawing.Point(8, 5);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(130, 58);
            // 
            // radioButtonNoPrint
            // 
            this.radioButtonNoPrint.Location = new System.Drawing.Point(3, 3);
            this.radioButtonNoPrint.Name = "radioButtonNoPrint";
            this.radioButtonNoPrint.Size = new System.Drawing.Size(104, 20);
            this.radioButtonNoPrint.TabIndex = 2;
            this.radioButtonNoPrint.TabStop = false;
            this.radioButtonNoPrint.Text = "Do not print";
            // 
            // radioButtonCabled
            // 
            this.radioButtonCabled.Location = new System.Drawing.Point(3, 37);
            this.radioButtonCabled.Name = "radioButtonCabled";
            this.radioButtonCabled.Size = new System.Drawing.Size(116, 20);
            this.radioButtonCabled.TabIndex = 1;
            this.radioButtonCabled.TabStop = false;
            this.radioButtonCabled.Text = "Cabled Printer";
            // 
            // radioButtonBluetooth
            // 
            this.radioButtonBluetooth.Location = new System.Drawing.Point(3, 20);
            this.radioButtonBluetooth.Name = "radioButtonBluetooth";
            this.radioButtonBluetooth.Size = new System.Drawing.Size(135, 20);
            this.radioButtonBluetooth.TabIndex = 0;
            this.radioButtonBluetooth.TabStop = false;
            this.radioButtonBluetooth.Text = "BlueTooth Printer";
            this.radioButtonBluetooth.CheckedChanged += new System.EventHandler(this.radioButtonBluetooth_CheckedChanged);
            // 
            // buttonSIP
            // 
            this.buttonSIP.Location = new System.Drawing.Point(142, 148);
            this.buttonSIP.Name = "buttonSIP";
            this.buttonSIP.Size = new System.Drawing.Size(72, 23);
            this.buttonSIP.TabIndex = 50;
            this.buttonSIP.Text = "Show Kbd";
            this.buttonSIP.Click += new System.EventHandler(this.buttonSIP_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(6, 151);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(132, 20);
            this.label6.Text = "Receipt Header Text";
            // 
            // textBoxReceiptHeaderText
            // 
            this.textBoxReceiptHeaderText.Location = new System.Drawing.Point(5, 172);
            this.textBoxReceiptHeaderText.Name = "textBoxReceiptHeaderText";
            this.textBoxReceiptHeaderText.Size = new System.Drawing.Size(209, 23);
            this.textBoxReceiptHeaderText.TabIndex = 49;
            this.textBoxReceiptHeaderText.Text = "textBoxReceiptHeaderText";
            // 
            // labelBTAddr
            // 
            this.labelBTAddr.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelBTAddr.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelBTAddr.Location = new System.Drawing.Point(99, 94);
            this.labelBTAddr.Name = "labelBTAddr";
            this.labelBTAddr.Size = new System.Drawing.Size(115, 16);
            this.labelBTAddr.Text = "labelBTAddr";
            // 
            // labelBT
            // 
            this.labelBT.Location = new System.Drawing.Point(8, 94);
            this.labelBT.Name = "labelBT";
            this.labelBT.Size = new System.Drawing.Size(98, 20);
            this.labelBT.Text = "Bluetooth Addr";
            // 
            // buttonFindPrinter
            // 
            this.buttonFindPrinter.Location = new System.Drawing.Point(8, 114);
            this.buttonFindPrinter.Name = "buttonFindPrinter";
            this.buttonFindPrinter.Size = new System.Drawing.Size(206, 32);
            this.buttonFindPrinter.TabIndex = 48;
            this.buttonFindPrinter.Text = "Find and Select Bluetooth Printer";
            this.buttonFindPrinter.Click += new System.EventHandler(this.buttonFindPrinter_Click);
            // 
            // labelPrinterName
            // 
            this.labelPrinterName.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelPrinterName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelPrinterName.Location = new System.Drawing.Point(56, 66);
            this.labelPrinterName.Name = "labelPrinterName";
            this.labelPrinterName.Size = new System.Drawing.Size(158, 24);
            this.labelPrinterName.Text = "labelPrinterName";
            // 
            // labelPrinter
            // 
            this.labelPrinter.Location = new System.Drawing.Point(8, 70);
            this.labelPrinter.Name = "labelPrinter";
            this.labelPrinter.Size = new System.Drawing.Size(47, 20);
            this.labelPrinter.Text = "Printer";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(132, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(82, 20);
            this.label7.Text = "Next Txn Nb.";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxNextTxnNb
            // 
            this.textBoxNextTxnNb.Location = new System.Drawing.Point(140, 25);
            this.textBoxNextTxnNb.MaxLength = 8;
            this.textBoxNextTxnNb.Name = "textBoxNextTxnNb";
            this.textBoxNextTxnNb.Size = new System.Drawing.Size(74, 23);
            this.textBoxNextTxnNb.TabIndex = 63;
            // 
            // FormOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOptions";
            this.Text = "Options";
            this.Load += new System.EventHandler(this.FormOptions_Load);
            this.Closed += new System.EventHandler(this.FormOptions_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormOptions_KeyDown);
            this.panel1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageAddItems.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabPageRMMobile.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
