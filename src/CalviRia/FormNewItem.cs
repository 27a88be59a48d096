/*
 * Runs a handheld data-entry screen that adds one or more new items to the PLU file passed in by
 * the caller. Entry is a fixed sequence of steps: barcode (typed or scanned), description, one
 * cost price box, one sale price box, then a save step. DoFormState is the single place that sets
 * which box is enabled, focused and cleared, and it records the step in CurrentState. The key
 * handlers, the scanner callback and the buttons move between steps only by calling DoFormState.
 * The price checks fill in the partner price box, and saving hands the box texts to
 * JointPLUFile.CreateNewRecord.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using KBDStatusLabelLib;
using datalogic.bluetooth;
using datalogic.datacapture;
using datalogic.device;

namespace CalviRia
{
    public class FormNewItem : System.Windows.Forms.Form
    {
        /// <summary>
        /// Disposed in Dispose when the form is disposed.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.TextBox textBoxCostPriceEx;
        private System.Windows.Forms.TextBox textBoxSalePriceEx;
        private System.Windows.Forms.Label labelCostPriceLabel;
        private System.Windows.Forms.Label labelSalePriceExLabel;
        private System.Windows.Forms.TextBox textBoxBarcode;
        private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxCostPriceInc;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxSalePriceInc;
        internal System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Besides saving on click, its Visible flag marks the save step: FormNewItem_KeyDown only
        /// acts on Esc and Enter while it is shown.
        /// </summary>
        internal System.Windows.Forms.Button BtnOk;
        /// <summary>
        /// Beep is always called with explicit arguments in this form, so the Frequency and Time
        /// set on this component are not what sounds.
        /// </summary>
        private datalogic.device.Beeper beeper1;
        private System.Windows.Forms.Label labelGPPercentLabel;
        /// <summary>
        /// Shows the GP% from CalcAndCheckGPPercent; blanked by every step except the save step, so
        /// it only shows a value for the current pair of prices.
        /// </summary>
        private System.Windows.Forms.Label labelGPPercent;
        private System.Windows.Forms.Button buttonSIP;
        /// <summary>
        /// Its Enabled flag is the only record of whether the soft keyboard is up; ShowSIP, HideSIP
        /// and ToggleSIP all read or write it.
        /// </summary>
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;

        private JointPLUFile TheJointPLUFile;   // PLU file from the calling program
        private LaserScanner BarcodeScanner;  // The barcode scanner
        private String TheCurrBarcode;          // The current barcode already read

        /// <summary>
        /// Steps of the entry sequence, in the order a user normally meets them; ClearAll is a
        /// reset step that also asks the two per-item questions.
        /// </summary>
        private enum FormStates { ClearAll, AskForBarcode, AskForDescription, AskForCostPriceEx, 
                                      AskForCostPriceInc, AskForSalePriceEx, AskForSalePriceInc, AskSave };

        /// <summary>
        /// Last step passed to DoFormState; read by BarcodeScanner_GoodRead to ignore scans outside
        /// the barcode step and by buttonSIP_Click to redo the current step.
        /// </summary>
        private FormStates CurrentState;
        /// <summary>
        /// Set in ClearAll from the Taxable question; when false every price conversion passes a
        /// zero rate instead of Defines.OptionsRec.TaxRatePercent.
        /// </summary>
        private bool FApplyTax;
        /// <summary>
        /// Set in ClearAll from the Fractional question and passed unchanged to CreateNewRecord.
        /// </summary>
        private bool FFractionalQuantities;
        /// <summary>
        /// When true, a successful save offers to add another item instead of closing the form.
        /// </summary>
        private bool FMultipleItems;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are only disposed on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.textBoxCostPriceEx = new System.Windows.Forms.TextBox();
            this.textBoxSalePriceEx = new System.Windows.Forms.TextBox();
            this.labelCostPriceLabel = new System.Windows.Forms.Label();
            this.labelSalePriceExLabel = new System.Windows.Forms.Label();
            this.textBoxBarcode = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxCostPriceInc = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxSalePriceInc = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.beeper1 = new datalogic.device.Beeper();
            this.labelGPPercentLabel = new System.Windows.Forms.Label();
            this.labelGPPercent = new System.Windows.Forms.Label();
            this.buttonSIP = new System.Windows.Forms.Button();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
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
            this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.Unknown;
            this.kbdStatusLabel1.Text = " xxx";
            this.kbdStatusLabel1.TimerIntervalMS = 300;
            // 
            // buttonClose
            // 
            this.buttonClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.buttonClose.Location = new System.Drawing.Point(217, 2);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(21, 20);
            this.buttonClose.TabIndex = 0;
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
            this.labelTitle.Size = new System.Drawing.Size(201, 16);
            this.labelTitle.Text = "New Item";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 18);
            this.label1.Text = "Description";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(6, 32);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(54, 20);
            this.label7.Text = "Barcode";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.textBoxDescription.Location = new System.Drawing.Point(4, 74);
            this.textBoxDescription.MaxLength = 30;
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(233, 53);
            this.textBoxDescription.TabIndex = 1;
            this.textBoxDescription.Text = "textBoxDescription";
            this.textBoxDescription.GotFocus += new System.EventHandler(this.textBox_GotFocus);
            this.textBoxDescription.LostFocus += new System.EventHandler(this.textBox_LostFocus);
            this.textBoxDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.textBoxDescription.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // textBoxCostPriceEx
            // 
            this.textBoxCostPriceEx.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.textBoxCostPriceEx.Location = new System.Drawing.Point(121, 130);
            this.textBoxCostPriceEx.MaxLength = 30;
            this.textBoxCostPriceEx.Name = "textBoxCostPriceEx";
            this.textBoxCostPriceEx.Size = new System.Drawing.Size(116, 26);
            this.textBoxCostPriceEx.TabIndex = 2;
            this.textBoxCostPriceEx.Text = "textBoxCostPriceEx";
            this.textBoxCostPriceEx.GotFocus += new System.EventHandler(this.textBox_GotFocus);
            this.textBoxCostPriceEx.LostFocus += new System.EventHandler(this.textBox_LostFocus);
            this.textBoxCostPriceEx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.textBoxCostPriceEx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // textBoxSalePriceEx
            // 
            this.textBoxSalePriceEx.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.textBoxSalePriceEx.Location = new System.Drawing.Point(121, 191);
            this.textBoxSalePriceEx.MaxLength = 30;
            this.textBoxSalePriceEx.Name = "textBoxSalePriceEx";
            this.textBoxSalePriceEx.Size = new System.Drawing.Size(116, 26);
            this.textBoxSalePriceEx.TabIndex = 3;
            this.textBoxSalePriceEx.Text = "textBoxSalePriceEx";
            this.textBoxSalePriceEx.GotFocus += new System.EventHandler(this.textBox_GotFocus);
            this.textBoxSalePriceEx.LostFocus += new System.EventHandler(this.textBox_LostFocus);
            this.textBoxSalePriceEx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.textBoxSalePriceEx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // labelCostPriceLabel
            // 
            this.labelCostPriceLabel.Location = new System.Drawing.Point(6, 134);
            this.labelCostPriceLabel.Name = "labelCostPriceLabel";
            this.labelCostPriceLabel.Size = new System.Drawing.Size(111, 18);
            this.labelCostPriceLabel.Text = "Cost Price Ex Tax";
            this.labelCostPriceLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSalePriceExLabel
            // 
            this.labelSalePriceExLabel.Location = new System.Drawing.Point(6, 194);
            this.labelSalePriceExLabel.Name = "labelSalePriceExLabel";
            this.labelSalePriceExLabel.Size = new System.Drawing.Size(111, 18);
            this.labelSalePriceExLabel.Text = "Sell Price Ex Tax";
            this.labelSalePriceExLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxBarcode
            // 
            this.textBoxBarcode.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.textBoxBarcode.Location = new System.Drawing.Point(68, 30);
            this.textBoxBarcode.MaxLength = 30;
            this.textBoxBarcode.Name = "textBoxBarcode";
            this.textBoxBarcode.Size = new System.Drawing.Size(169, 26);
            this.textBoxBarcode.TabIndex = 0;
            this.textBoxBarcode.Text = "textBoxBarcode";
            this.textBoxBarcode.GotFocus += new System.EventHandler(this.textBox_GotFocus);
            this.textBoxBarcode.LostFocus += new System.EventHandler(this.textBox_LostFocus);
            this.textBoxBarcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.textBoxBarcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 162);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(117, 18);
            this.label2.Text = "Cost Price Inc Tax";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxCostPriceInc
            // 
            this.textBoxCostPriceInc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.textBoxCostPriceInc.Location = new System.Drawing.Point(121, 158);
            this.textBoxCostPriceInc.MaxLength = 30;
            this.textBoxCostPriceInc.Name = "textBoxCostPriceInc";
            this.textBoxCostPriceInc.Size = new System.Drawing.Size(116, 26);
            this.textBoxCostPriceInc.TabIndex = 8;
            this.textBoxCostPriceInc.Text = "textBoxCostPriceInc";
            this.textBoxCostPriceInc.GotFocus += new System.EventHandler(this.textBox_GotFocus);
            this.textBoxCostPriceInc.LostFocus += new System.EventHandler(this.textBox_LostFocus);
            this.textBoxCostPriceInc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.textBoxCostPriceInc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 223);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(111, 18);
            this.label3.Text = "Sell Price Inc Tax";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxSalePriceInc
            // 
            this.textBoxSalePriceInc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.textBoxSalePriceInc.Location = new System.Drawing.Point(121, 219);
            this.textBoxSalePriceInc.MaxLength = 30;
            this.textBoxSalePriceInc.Name = "textBoxSalePriceInc";
            this.textBoxSalePriceInc.Size = new System.Drawing.Size(116, 26);
            this.textBoxSalePriceInc.TabIndex = 11;
            this.textBoxSalePriceInc.Text = "textBoxSalePriceInc";
            this.textBoxSalePriceInc.GotFocus += new System.EventHandler(this.textBox_GotFocus);
            this.textBoxSalePriceInc.LostFocus += new System.EventHandler(this.textBox_LostFocus);
            this.textBoxSalePriceInc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.textBoxSalePriceInc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(3, 290);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(73, 27);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Esc Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // BtnOk
            // 
            this.BtnOk.Location = new System.Drawing.Point(164, 290);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(73, 27);
            this.BtnOk.TabIndex = 21;
            this.BtnOk.TabStop = false;
            this.BtnOk.Text = "Ent Save";
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // beeper1
            // 
            this.beeper1.Frequency = 440;
            this.beeper1.Time = 1000;
            // 
            // labelGPPercentLabel
            // 
            this.labelGPPercentLabel.Location = new System.Drawing.Point(6, 255);
            this.labelGPPercentLabel.Name = "labelGPPercentLabel";
            this.labelGPPercentLabel.Size = new System.Drawing.Size(111, 18);
            this.labelGPPercentLabel.Text = "GP%";
            this.labelGPPercentLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelGPPercent
            // 
            this.labelGPPercent.BackColor = System.Drawing.Color.MistyRose;
            this.labelGPPercent.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelGPPercent.Location = new System.Drawing.Point(121, 251);
            this.labelGPPercent.Name = "labelGPPercent";
            this.labelGPPercent.Size = new System.Drawing.Size(116, 26);
            // 
            // buttonSIP
            // 
            this.buttonSIP.Location = new System.Drawing.Point(77, 290);
            this.buttonSIP.Name = "buttonSIP";
            this.buttonSIP.Size = new System.Drawing.Size(86, 27);
            this.buttonSIP.TabIndex = 30;
            this.buttonSIP.TabStop = false;
            this.buttonSIP.Text = "F1 Show Kbd";
            this.buttonSIP.Click += new System.EventHandler(this.buttonSIP_Click);
            // 
            // FormNewItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightCoral;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.buttonSIP);
            this.Controls.Add(this.labelGPPercent);
            this.Controls.Add(this.labelGPPercentLabel);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxSalePriceInc);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxCostPriceInc);
            this.Controls.Add(this.textBoxBarcode);
            this.Controls.Add(this.labelSalePriceExLabel);
            this.Controls.Add(this.labelCostPriceLabel);
            this.Controls.Add(this.textBoxSalePriceEx);
            this.Controls.Add(this.textBoxCostPriceEx);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNewItem";
            this.Closed += new System.EventHandler(this.FormNewItem_Closed);
            this.Load += new System.EventHandler(this.FormNewItem_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormNewItem_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

/////////////////////////////////////////////////////////////////////////////////////////
     
        public FormNewItem(LaserScanner TheScanner, JointPLUFile ThePLUFile, String TheBarcode, Boolean MultipleItems)
        {
            // Required for Windows Form Designer support

            InitializeComponent();

            // Only stores the references; the scanner is not hooked up until the Load event.
            // TheBarcode must not be null, because Load reads its Length and ClearAll trims it. An
            // empty string starts at the barcode step; anything else skips straight to the
            // description.
            this.BarcodeScanner = TheScanner;
            this.TheJointPLUFile = ThePLUFile;
            this.TheCurrBarcode = TheBarcode;
            this.FMultipleItems = MultipleItems;
       }

/////////////////////////////////////////////////////////////////////////////////////////

        private void FormNewItem_Load(object sender, System.EventArgs e)
        {
            // Attach our callback function
            this.BarcodeScanner.GoodRead += new GoodReadEventHandler(this.BarcodeScanner_GoodRead);

            // Started here and stopped in FormNewItem_Closed, so the label's timer runs only while
            // this form is open.
            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();

            // This only hides the display; the GP% is still computed and the zero-or-less warning
            // still appears when the option is off.
            labelGPPercent.Visible = Defines.OptionsRec.ShowGPPercent;
            labelGPPercentLabel.Visible = Defines.OptionsRec.ShowGPPercent;

            // ClearAll runs first because it asks whether the item is taxable and whether it takes
            // fractional quantities, and the price steps depend on FApplyTax.
            DoFormState(FormNewItem.FormStates.ClearAll, true);

            // A barcode supplied by the caller goes straight to the description step without being
            // passed through LookupBarcode.
            if (TheCurrBarcode.Length == 0) {
                DoFormState(FormNewItem.FormStates.AskForBarcode, false);
            }
            else {
                DoFormState(FormNewItem.FormStates.AskForDescription, false);
            }
        }

/////////////////////////////////////////////////////////////////////////////////////////

        private void FormNewItem_Closed(object sender, System.EventArgs e)
        {
            // The soft keyboard may still be up if the form closed while the description box had
            // focus.
            this.HideSIP();

            // Turn off laser scanner and clean up
            this.BarcodeScanner.Disable();
            // The scanner belongs to the caller, so the handler is detached here. Otherwise this
            // closed form would keep receiving GoodRead events.
            this.BarcodeScanner.GoodRead -= new GoodReadEventHandler(this.BarcodeScanner_GoodRead);

            // Pairs with the Start call in FormNewItem_Load.
            kbdStatusLabel1.Stop();
        }

/////////////////////////////////////////////////////////////////////////////////////////
// What to show when state changes
/////////////////////////////////////////////////////////////////////////////////////////

        private void DoFormState(FormStates State, bool ClearTextBox)
        {
            // Every step except ClearAll and AskSave enables exactly one text box, disables the
            // rest, and focuses the enabled one with its text selected. ClearTextBox true blanks
            // that box for fresh entry; false keeps the old text selected, so the first keystroke
            // replaces it but the value can still be edited. Boxes later in the sequence are
            // blanked, and the GP% label is reset, so values typed after the current step never
            // survive a step back.
            this.CurrentState = State;

            switch (State) {

              case FormStates.ClearAll:
                // The barcode box is refilled from the caller's barcode, so in the add-another
                // loop it is the following AskForBarcode call with ClearTextBox true that empties
                // it.
                this.textBoxBarcode.Text = this.TheCurrBarcode.Trim();
                this.textBoxDescription.Text = "";
                this.textBoxCostPriceEx.Text = "";
                this.textBoxCostPriceInc.Text = "";
                this.textBoxSalePriceEx.Text = "";
                this.textBoxSalePriceInc.Text = "";
                this.textBoxBarcode.Enabled = false;
                this.textBoxDescription.Enabled = false;
                this.textBoxCostPriceEx.Enabled = false;
                this.textBoxCostPriceInc.Enabled = false;
                this.textBoxSalePriceEx.Enabled = false;
                this.textBoxSalePriceInc.Enabled = false;
                this.labelGPPercent.Text = "";

                // Hidden until AskSave, which also switches off the Esc and Enter handling in
                // FormNewItem_KeyDown.
                this.BtnOk.Visible = false;
                this.btnCancel.Visible = false;

                // Apply Tax and Fractional quantities flags are reset every new item
                this.FApplyTax = false;
                this.FFractionalQuantities = false;

                // Button1 makes Yes the default answer for the tax question.
                if (System.Windows.Forms.MessageBox.Show("Taxable Item?", "Question", 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    this.FApplyTax = true;
                }

                // Button2 makes No the default answer for fractional quantities.
                if (System.Windows.Forms.MessageBox.Show("Fractional Quantities?", "Question", 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    this.FFractionalQuantities = true;
                }
                break;

              case FormStates.AskForBarcode:
                if (ClearTextBox) this.textBoxBarcode.Text = "";
                this.textBoxDescription.Text = "";
                this.textBoxCostPriceEx.Text = "";
                this.textBoxCostPriceInc.Text = "";
                this.textBoxSalePriceEx.Text = "";
                this.textBoxSalePriceInc.Text = "";
                this.textBoxBarcode.Enabled = true;
                this.textBoxDescription.Enabled = false;
                this.textBoxCostPriceEx.Enabled = false;
                this.textBoxCostPriceInc.Enabled = false;
                this.textBoxSalePriceEx.Enabled = false;
                this.textBoxSalePriceInc.Enabled = false;
                this.labelGPPercent.Text = "";

                // The length limits are set on each step and replace the 30 set at design time.
                // Here the barcode box is limited to 15 typed characters; the description gets 40
                // and each price box 12.
                this.textBoxBarcode.MaxLength = 15;
                this.textBoxBarcode.SelectAll();
                this.textBoxBarcode.Focus();
                break;

              case FormStates.AskForDescription:
                if (ClearTextBox) this.textBoxDescription.Text = "";
                this.textBoxCostPriceEx.Text = "";
                this.textBoxSalePriceEx.Text = "";
                this.textBoxDescription.Enabled = true;
                this.textBoxBarcode.Enabled = false;
                this.textBoxCostPriceEx.Enabled = false;
                this.textBoxCostPriceInc.Enabled = false;
                this.textBoxSalePriceEx.Enabled = false;
                this.textBoxSalePriceInc.Enabled = false;
                this.labelGPPercent.Text = "";

                this.textBoxDescription.MaxLength = 40;
                this.textBoxDescription.SelectAll();
                this.textBoxDescription.Focus();
                break;

              case FormStates.AskForCostPriceEx:
                if (ClearTextBox) {
                    this.textBoxCostPriceEx.Text = "";
                    this.textBoxCostPriceInc.Text = "";
                }
                // Returning to a cost step blanks both sale boxes, because the sale price and GP%
                // were checked against the old cost.
                this.textBoxSalePriceEx.Text = "";
                this.textBoxSalePriceInc.Text = "";
                this.textBoxCostPriceEx.Enabled = true;
                this.textBoxBarcode.Enabled = false;
                this.textBoxDescription.Enabled = false;
                this.textBoxCostPriceInc.Enabled = false;
                this.textBoxSalePriceEx.Enabled = false;
                this.textBoxSalePriceInc.Enabled = false;
                this.labelGPPercent.Text = "";

                this.textBoxCostPriceEx.MaxLength = 12;
                this.textBoxCostPriceEx.SelectAll();
                this.textBoxCostPriceEx.Focus();
                break;

              case FormStates.AskForCostPriceInc:
                if (ClearTextBox) {
                    this.textBoxCostPriceEx.Text = "";
                    this.textBoxCostPriceInc.Text = "";
                }
                this.textBoxSalePriceEx.Text = "";
                this.textBoxSalePriceInc.Text = "";
                this.textBoxCostPriceInc.Enabled = true;
                this.textBoxBarcode.Enabled = false;
                this.textBoxDescription.Enabled = false;
                this.textBoxCostPriceEx.Enabled = false;
                this.textBoxSalePriceEx.Enabled = false;
                this.textBoxSalePriceInc.Enabled = false;
                this.labelGPPercent.Text = "";

                this.textBoxCostPriceInc.MaxLength = 12;
                this.textBoxCostPriceInc.SelectAll();
                this.textBoxCostPriceInc.Focus();
                break;

              case FormStates.AskForSalePriceEx:
                if (ClearTextBox) {
                    this.textBoxSalePriceEx.Text = "";
                    this.textBoxSalePriceInc.Text = "";
                }
                this.textBoxSalePriceEx.Enabled = true;
                this.textBoxBarcode.Enabled = false;
                this.textBoxDescription.Enabled = false;
                this.textBoxCostPriceEx.Enabled = false;
                this.textBoxCostPriceInc.Enabled = false;
                this.textBoxSalePriceInc.Enabled = false;
                this.labelGPPercent.Text = "";

                this.textBoxSalePriceEx.MaxLength = 12;
                this.textBoxSalePriceEx.SelectAll();
                this.textBoxSalePriceEx.Focus();
                break;

              case FormStates.AskForSalePriceInc:
                if (ClearTextBox) {
                    this.textBoxSalePriceEx.Text = "";
                    this.textBoxSalePriceInc.Text = "";
                }
                this.textBoxSalePriceInc.Enabled = true;
                this.textBoxBarcode.Enabled = false;
                this.textBoxDescription.Enabled = false;
                this.textBoxCostPriceEx.Enabled = false;
                this.textBoxCostPriceInc.Enabled = false;
                this.textBoxSalePriceEx.Enabled = false;
                this.labelGPPercent.Text = "";

                this.textBoxSalePriceInc.MaxLength = 12;
                this.textBoxSalePriceInc.SelectAll();
                this.textBoxSalePriceInc.Focus();
                break;

              // All boxes are disabled and focus is not moved; the save step is driven by BtnOk,
              // btnCancel and FormNewItem_KeyDown.
              case FormStates.AskSave:
                this.textBoxBarcode.Enabled = false;
                this.textBoxDescription.Enabled = false;
                this.textBoxCostPriceEx.Enabled = false;
                this.textBoxCostPriceInc.Enabled = false;
                this.textBoxSalePriceEx.Enabled = false;
                this.textBoxSalePriceInc.Enabled = false;
                this.BtnOk.Visible = true;
                this.btnCancel.Visible = true;
                break;

            } // End of Switch statement

            return;
        }

////////////////////////////////////////////////////////////////////////////////

        // Check valid Cost Price Ex Tax and set Cost Price Inc Tax

        private bool CheckValidCostPriceEx()
        {
            // Reformats the typed cost to four decimals and derives the inc-tax cost from it. For
            // example, "12.5" becomes "12.5000" before being passed to GenFuncs with either the
            // options tax rate or 0.0. Any exception, including a Double.Parse failure on text
            // such as "12..5", is caught. The method then shows a warning and returns false, and
            // the caller returns to the same step with the text kept.
            bool Result = true;

            try
            {
                // The reformatted text, not the raw input, is what CreateNewRecord later parses on
                // save.
                this.textBoxCostPriceEx.Text = string.Format("{0:f4}", Double.Parse(this.textBoxCostPriceEx.Text));

                if (this.FApplyTax) {
                    // Tax Rate was set from options table when the application was loaded
                    this.textBoxCostPriceInc.Text = GenFuncs.PriceExTaxToIncTaxStr(this.textBoxCostPriceEx.Text,
                                                    Defines.OptionsRec.TaxRatePercent);
                }
                else {
                    this.textBoxCostPriceInc.Text = GenFuncs.PriceExTaxToIncTaxStr(this.textBoxCostPriceEx.Text, 0.0);
                }
            }
            catch
            {
                Result = false;
                System.Windows.Forms.MessageBox.Show("Invalid Cost Price", "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }

            return Result;
        }

////////////////////////////////////////////////////////////////////////////////


        private bool CheckValidCostPriceInc()
        {
            // Same as CheckValidCostPriceEx in the other direction: the inc-tax box is reformatted
            // to four decimals and the ex-tax cost is derived from it by
            // GenFuncs.PriceIncTaxToExTaxStr.
            bool Result = true;

            try
            {
                this.textBoxCostPriceInc.Text = string.Format("{0:f4}", Double.Parse(this.textBoxCostPriceInc.Text));

                if (this.FApplyTax) {
                    // Tax Rate was set from options table when the application was loaded
                    this.textBoxCostPriceEx.Text = GenFuncs.PriceIncTaxToExTaxStr(this.textBoxCostPriceInc.Text,
                                                    Defines.OptionsRec.TaxRatePercent);
                }
                else {
                    this.textBoxCostPriceEx.Text = GenFuncs.PriceIncTaxToExTaxStr(this.textBoxCostPriceInc.Text, 0.0);
                }
            }
            catch
            {
                Result = false;
                System.Windows.Forms.MessageBox.Show("Invalid Cost Price", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }

            return Result;
        }

////////////////////////////////////////////////////////////////////////////////

        private bool CalcAndCheckGPPercent()
        {
            // Assumes Cost and Sell Price are Valid. Calculate and display GP%

            double GPPercent = GenFuncs.CalcGPPercent(this.textBoxSalePriceEx.Text, this.textBoxCostPriceEx.Text);
            // Two decimals for display, for example 33.3333 shows as "33.33".
            this.labelGPPercent.Text = String.Format("{0:f2}", GPPercent);

            // If GP% picks up some errors we'll pause with a message box

            if (GPPercent <= 0) {
                // Warns audibly before the confirmation. The question defaults to No (Button2), so
                // pressing Enter again rejects the price.
                beeper1.Beep(700, 400);

                if (System.Windows.Forms.MessageBox.Show("GP% is zero or less\n\nContinue?",
                     "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) {
                    // A No answer makes the caller return false with no error message, and the
                    // sale step is redone with the price kept for editing.
                    return false;
                }
            }

            return true;
        }

////////////////////////////////////////////////////////////////////////////////

        // Check validity of Sale Price Ex Tax and set Sell Price Inc Tax

        private bool CheckValidSalePriceEx()
        {
            // Reformats the sale price to four decimals, derives the inc-tax sale price, then
            // computes the GP% against the ex-tax cost already in textBoxCostPriceEx. It returns
            // false either on a parse or conversion failure (with an "Invalid Sale Price" warning)
            // or when the user declines a zero-or-less GP%. In both cases Enter sends the user
            // back to this step with the text kept.
            bool Result = true;

            try
            {
                this.textBoxSalePriceEx.Text = string.Format("{0:f4}", Double.Parse(this.textBoxSalePriceEx.Text));

                if (this.FApplyTax) {
                    // Tax Rate was set from options table when the application was loaded
                    this.textBoxSalePriceInc.Text = GenFuncs.PriceExTaxToIncTaxStr(this.textBoxSalePriceEx.Text,
                                                    Defines.OptionsRec.TaxRatePercent);
                }
                else {
                    this.textBoxSalePriceInc.Text = GenFuncs.PriceExTaxToIncTaxStr(this.textBoxSalePriceEx.Text, 0.0);
                }

                // Now we can calculate and display the GP% - in case the salesperson needs to know it.
                // Also may need a pause warning beep and messsage if the GP% is 0 or less

                if (!this.CalcAndCheckGPPercent()) {
                    // Leaves the method early without the invalid-price message, since the user
                    // has just answered the GP% question.
                    return false;
                }
            }
            catch
            {
                Result = false;
                System.Windows.Forms.MessageBox.Show("Invalid Sale Price", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }

            return Result;
        }

////////////////////////////////////////////////////////////////////////////////

        // Check validity of Sale Price Inc Tax and set Sell Price Ex Tax

        private bool CheckValidSalePriceInc()
        {
            // Mirrors CheckValidSalePriceEx starting from the inc-tax box. The ex-tax sale price
            // is derived first, because CalcAndCheckGPPercent works only from the two ex-tax
            // boxes.
            bool Result = true;

            try
            {
                this.textBoxSalePriceInc.Text = string.Format("{0:f4}", Double.Parse(this.textBoxSalePriceInc.Text));

                if (this.FApplyTax) {
                    // Tax Rate was set from options table when the application was loaded
                    this.textBoxSalePriceEx.Text = GenFuncs.PriceIncTaxToExTaxStr(this.textBoxSalePriceInc.Text,
                                                    Defines.OptionsRec.TaxRatePercent);
                }
                else {
                    this.textBoxSalePriceEx.Text = GenFuncs.PriceIncTaxToExTaxStr(this.textBoxSalePriceInc.Text, 0.0);
                }

                // Now we can calculate and display the GP% - in case the salesperson needs to know it.
                // Also may need a pause warning beep and messsage if the GP% is 0 or less

                if (!this.CalcAndCheckGPPercent()) {
                    return false;
                }
            }
            catch
            {
                Result = false;
                System.Windows.Forms.MessageBox.Show("Invalid Sale Price", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }

            return Result;
        }

////////////////////////////////////////////////////////////////////////////////

        // Lookup a barcode in the main plu file - it must not already exist

        private void LookupBarcode(String barcodestr, String symbology)
        {

            // Reached from Enter in the barcode box and from a good scan. An over-long or
            // already-filed barcode beeps, warns and restarts the barcode step with an empty box.
            // Otherwise the flow moves on to the description step.
            String TheBarcode;

            // The limit comes from Defines.BARCODELEN; a scanned barcode reaches here without
            // passing through the text box's MaxLength.
            if (barcodestr.Length > Defines.BARCODELEN)
            {
                beeper1.Beep(700, 400);
                System.Windows.Forms.MessageBox.Show("The barcode is too long. It must be a maximum of 15 characters)", "Error",
                      MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                this.DoFormState(FormStates.AskForBarcode, true);
                return;
            }

            // The manipulated form of the barcode is the one searched for and written back into
            // the box. Because saving reads the box, this is also the form that gets stored.
            TheBarcode = this.TheJointPLUFile.ManipulateBarcode(barcodestr, "Unknown");

            this.textBoxBarcode.Text = TheBarcode.Trim();

            // If it exists it's an error

            if (this.TheJointPLUFile.SearchForBarcode(TheBarcode))
            {
                beeper1.Beep(700, 400);
                System.Windows.Forms.MessageBox.Show("An item with that barcode is already on file", "Error",
                      MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                this.DoFormState(FormStates.AskForBarcode, true);
                return;
            }

            // Otherwise continue on

            this.DoFormState(FormStates.AskForDescription, true);
        }

////////////////////////////////////////////////////////////////////////////////
// Handle keyboard responses
////////////////////////////////////////////////////////////////////////////////

        private void textBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Esc works in two stages. In a box holding text it clears the box and stays on that
            // step; in an empty box it steps back one field, or cancels the form when there is
            // nowhere to go back to. Enter on an empty box is ignored; otherwise it validates the
            // field and moves on.
            TextBox currTextBox;

            currTextBox = (System.Windows.Forms.TextBox)sender;

            // Esc key

            if (e.KeyCode == System.Windows.Forms.Keys.Escape) 
            {
                // The switch matches the controls' Name strings set at design time, so renaming a
                // text box there stops its keys from being handled here.
                switch (currTextBox.Name)
                {
                    case "textBoxBarcode":

                        if (this.textBoxBarcode.Text.Length > 0) {
                            this.DoFormState(FormStates.AskForBarcode, true);
                        }
                        else {
                            // An empty barcode box at the first step is the way out, closing the
                            // form with Cancel.
                            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                            this.Close();
                        }
                        break;
//--------------------------------
                    case "textBoxDescription":

                        if (this.textBoxDescription.Text.Length > 0) {
                            this.DoFormState(FormStates.AskForDescription, true);
                        }
                        else {
                            // When the caller supplied the barcode there is no barcode step to
                            // return to, so Esc cancels the whole form instead.
                            if (this.TheCurrBarcode.Length == 0)
                                this.DoFormState(FormStates.AskForBarcode, false);
                            else {
                                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                                this.Close();
                            }
                        }
                        break;
//--------------------------------
                    case "textBoxCostPriceEx":

                        if (this.textBoxCostPriceEx.Text.Length > 0) {
                            this.DoFormState(FormStates.AskForCostPriceEx, true);
                        }
                        else {
                            this.DoFormState(FormStates.AskForDescription, false);
                        }
                        break;
//--------------------------------
                    case "textBoxCostPriceInc":

                        if (this.textBoxCostPriceInc.Text.Length > 0) {
                            this.DoFormState(FormStates.AskForCostPriceInc, true);
                        }
                        else {
                            this.DoFormState(FormStates.AskForDescription, false);
                        }
                        break;
//--------------------------------
                    case "textBoxSalePriceEx":

                        if (this.textBoxSalePriceEx.Text.Length > 0) {
                            this.DoFormState(FormStates.AskForSalePriceEx, true);
                        }
                        else {
                            // Steps back to whichever cost box the options select, the same choice
                            // that Enter on the description makes.
                            if (Defines.OptionsRec.AskForCostPriceEx) {
                                this.DoFormState(FormStates.AskForCostPriceEx, false);
                            }
                            else {
                                this.DoFormState(FormStates.AskForCostPriceInc, false);
                            }
                        }
                        break;
//--------------------------------
                    case "textBoxSalePriceInc":

                        if (this.textBoxSalePriceInc.Text.Length > 0) {
                            this.DoFormState(FormStates.AskForSalePriceInc, true);
                        }
                        else {
                            if (Defines.OptionsRec.AskForCostPriceEx) {
                                this.DoFormState(FormStates.AskForCostPriceEx, false);
                            }
                            else {
                                this.DoFormState(FormStates.AskForCostPriceInc, false);
                            }
                        }
                        break;
                }
            } // End of Esc key

            // Enter key

            if (e.KeyCode == System.Windows.Forms.Keys.Return) 
            {
                switch (currTextBox.Name)
                {
                    case "textBoxBarcode":

                        if (this.textBoxBarcode.Text.Length == 0) {
                            return;
                        }

                        // Manipulate and lookup barcode

                        LookupBarcode(this.textBoxBarcode.Text, "Unknown");
                        // The "Unknown" argument is passed for symbology, since a typed barcode
                        // has no scanner type.
                        break;
//--------------------------------
                    case "textBoxDescription":

                        if (this.textBoxDescription.Text.Length == 0) {
                            return;
                        }

                        // Defines.OptionsRec.AskForCostPriceEx chooses which of the two cost boxes
                        // the user types into; the other one is filled in by the check.
                        if (Defines.OptionsRec.AskForCostPriceEx) {
                            this.DoFormState(FormStates.AskForCostPriceEx, false);
                        }
                        else {
                            this.DoFormState(FormStates.AskForCostPriceInc, false);
                        }
                        break;
//--------------------------------
                    case "textBoxCostPriceEx":

                        if (this.textBoxCostPriceEx.Text.Length == 0) {
                            return;
                        }

                        // After a good cost, Defines.OptionsRec.AskForSalePriceEx picks the sale
                        // box in the same way.
                        if (this.CheckValidCostPriceEx()) {
                            if (Defines.OptionsRec.AskForSalePriceEx) {
                                this.DoFormState(FormStates.AskForSalePriceEx, false);
                            }
                            else {
                                this.DoFormState(FormStates.AskForSalePriceInc, false);
                            }
                        }
                        else {
                            // On failure the same step is redone without clearing, so the bad text
                            // stays selected for correction.
                            this.DoFormState(FormStates.AskForCostPriceEx, false);
                        }
                        break;
//--------------------------------
                    case "textBoxCostPriceInc":

                        if (this.textBoxCostPriceInc.Text.Length == 0) {
                            return;
                        }

                        if (this.CheckValidCostPriceInc()) {
                            if (Defines.OptionsRec.AskForSalePriceEx) {
                                this.DoFormState(FormStates.AskForSalePriceEx, false);
                            }
                            else {
                                this.DoFormState(FormStates.AskForSalePriceInc, false);
                            }
                        }
                        else {
                            this.DoFormState(FormStates.AskForCostPriceInc, false);
                        }
                        break;
//--------------------------------
                    case "textBoxSalePriceEx":

                        if (this.textBoxSalePriceEx.Text.Length == 0) {
                            return;
                        }

                        if (this.CheckValidSalePriceEx()) {
                            // Both prices are valid at this point and the GP% has been accepted,
                            // so the form moves to the save step.
                            this.DoFormState(FormStates.AskSave, false); }
                        else {
                            this.DoFormState(FormStates.AskForSalePriceEx, false);
                        }
                        break;
//--------------------------------
                    case "textBoxSalePriceInc":

                        if (this.textBoxSalePriceInc.Text.Length == 0) {
                            return;
                        }

                        if (this.CheckValidSalePriceInc()) {
                            this.DoFormState(FormStates.AskSave, false); }
                        else {
                            this.DoFormState(FormStates.AskForSalePriceInc, false);
                        }
                        break;
                }
            } // End of Return key

        } // End of textBox_KeyDown

//////////////////////////////////////////////////////////////////////////////
// Event handlers to implement a virtual keyboard
//////////////////////////////////////////////////////////////////////////////

        private void textBox_GotFocus(object sender, EventArgs e)
        {
            // The scanner is enabled only while the barcode box has focus, and textBox_LostFocus
            // disables it again. Scans during other steps are also ignored by
            // BarcodeScanner_GoodRead.
            if ( sender == this.textBoxBarcode)
            {
                kbdStatusLabel1.AlphaModeOff();
                this.BarcodeScanner.Enable();
            }
            else if ( sender == this.textBoxDescription)
            {
                // Only the description expects letters, so it is the only box that raises the soft
                // keyboard and switches the status label to alpha mode.
                this.ShowSIP();
                kbdStatusLabel1.AlphaModeOn();
            }
            else if ( sender == this.textBoxCostPriceEx)
            {
                kbdStatusLabel1.AlphaModeOff();
            }
            else if ( sender == this.textBoxCostPriceInc)
            {
                kbdStatusLabel1.AlphaModeOff();
            }
            else if ( sender == this.textBoxSalePriceEx)
            {
                kbdStatusLabel1.AlphaModeOff();
            }
            else if ( sender == this.textBoxSalePriceInc)
            {
                kbdStatusLabel1.AlphaModeOff();
            }
        }

        private void textBox_LostFocus(object sender, EventArgs e)
        {
            // Undoes the GotFocus actions for the two boxes that changed the scanner or keyboard;
            // the price boxes need nothing undone.
            if ( sender == this.textBoxBarcode)
            {
                this.BarcodeScanner.Disable();
            }
            else if ( sender == this.textBoxDescription)
            {
                this.HideSIP();
            }
        }

        /// <summary>
        /// Cancels at any step; nothing is saved unless the save step completed.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

//////////////////////////////////////////////////////////////////////////////
// Keypress event handler
//////////////////////////////////////////////////////////////////////////////

        private void textBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Marking Enter and Esc as handled stops the text box from acting on their characters.
            // This means Enter does not become a line break in the multiline description box. The
            // actions for these keys happen in textBox_KeyDown.
            if (e.KeyChar == '\r')
                e.Handled = true;

            if (e.KeyChar == (char)Keys.Escape)
                e.Handled = true;
        }

//////////////////////////////////////////////////////////////////////////////
// Event handler called when scanned data is available
//////////////////////////////////////////////////////////////////////////////

        public void BarcodeScanner_GoodRead(object sender, GoodReadEventArgs e)
        {
            // Runs on each good read from the caller's scanner while the handler is attached.
            ScannerEngine scanner = e.TheScanner;

            switch (this.CurrentState) {

                case FormStates.AskForBarcode:
                    // The raw scan is shown at once, then LookupBarcode replaces it with the
                    // manipulated, trimmed barcode or restarts the step.
                    this.textBoxBarcode.Text = scanner.BarcodeDataAsText;
                    this.LookupBarcode(scanner.BarcodeDataAsText, scanner.BarcodeTypeAsText);
                    break;
            }
        }

//////////////////////////////////////////////////////////////////////////////

        private void FormNewItem_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is true, so this form-level handler sees F1 from any focused box and
            // toggles the soft keyboard at any step.
            if (e.KeyCode == System.Windows.Forms.Keys.F1) 
            {
                this.ToggleSIP();
            }

            // BtnOk is visible only at the save step, so Esc and Enter are handled here only then
            // and are otherwise left to textBox_KeyDown.
            if (this.BtnOk.Visible) {
                if (e.KeyCode == System.Windows.Forms.Keys.Escape) 
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    this.Close();
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Return) {

                    // The four prices are parsed back from the boxes, which hold the four-decimal
                    // text written by the price checks. This block repeats BtnOk_Click, so a
                    // change to saving must be made in both places.
                    if (this.TheJointPLUFile.CreateNewRecord(this.textBoxBarcode.Text, this.textBoxDescription.Text,
                        Double.Parse(this.textBoxCostPriceEx.Text), Double.Parse(this.textBoxCostPriceInc.Text),
                        Double.Parse(this.textBoxSalePriceEx.Text), Double.Parse(this.textBoxSalePriceInc.Text),
                        this.FFractionalQuantities))
                    {   // Item was created

                        // FMultipleItems was fixed by the caller in the constructor.
                        if (this.FMultipleItems) {
                            if (System.Windows.Forms.MessageBox.Show("Add Another Item?", "Question", 
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
                                // Do it all again
                                this.DoFormState(FormStates.ClearAll, true);
                                this.DoFormState(FormStates.AskForBarcode, true);
                            }
                            else {
                                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                                this.Close();
                            }
                        }
                        else { // Only adding one new item from the main screen - close up
                            this.DialogResult = System.Windows.Forms.DialogResult.OK;
                            this.Close();
                        }
                    }
                    else {
                        // A failed CreateNewRecord closes the form with Cancel rather than letting
                        // the user retry.
                        this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        this.Close();
                    }
                }
            }
       }
//////////////////////////////////////////////////////////////////////////////

        private void ShowSIP()
        {
            // On Windows CE, enabling the InputPanel raises the soft keyboard; the button caption
            // is kept in step with it.
            this.inputPanel1.Enabled = true;
            this.buttonSIP.Text = "F1 Hide Kbd";
        }

        private void HideSIP()
        {
            this.inputPanel1.Enabled = false;
            this.buttonSIP.Text = "F1 Show Kbd";
        }

        private void ToggleSIP()
        {
            // The panel's Enabled flag is the only record of the keyboard state, so the toggle
            // reads it directly.
            if (this.inputPanel1.Enabled)
                this.HideSIP();
            else
                this.ShowSIP();
        }

//////////////////////////////////////////////////////////////////////////////

        private void buttonSIP_Click(object sender, EventArgs e)
        {
            this.ToggleSIP();
            // Re-entering the current step without clearing puts focus and selection back on the
            // active box after the button click.
            this.DoFormState(this.CurrentState, false);
        }

//////////////////////////////////////////////////////////////////////////////

        private void BtnOk_Click(object sender, System.EventArgs e)
        {
            // Same save path as pressing Enter at the save step in FormNewItem_KeyDown; only
            // reachable once AskSave has made this button visible.
            if (this.TheJointPLUFile.CreateNewRecord(this.textBoxBarcode.Text, this.textBoxDescription.Text,
                Double.Parse(this.textBoxCostPriceEx.Text), Double.Parse(this.textBoxCostPriceInc.Text),
                Double.Parse(this.textBoxSalePriceEx.Text), Double.Parse(this.textBoxSalePriceInc.Text),
                this.FFractionalQuantities))
            {   // Item was created

                if (this.FMultipleItems) {
                    if (System.Windows.Forms.MessageBox.Show("Add Another Item?", "Question", 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
                        // Do it all again
                        this.DoFormState(FormStates.ClearAll, true);
                        this.DoFormState(FormStates.AskForBarcode, true);
                    }
                    else {
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        this.Close();
                    }
                }
                else { // Only adding one new item from the main screen - close up
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }
            }
            else {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// Visible only at the save step; discards the entered item and closes with Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

    }
}
