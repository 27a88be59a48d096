/*
 * Browses the committed sales in the sales file, newest first: each transaction's number, date,
 * staff, customer, items, totals and payments. F1 to F4 move to the first, previous, next and
 * last transaction; F5 reprints the one shown as a duplicate receipt on the printer in use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RenroVik;

namespace CalviRia
{
    /// <summary>
    /// Keeps the sales file open from Load until Closed and moves one SalesTransaction through it;
    /// each move reads into TheSalesTxn and redraws only when the read succeeds.
    /// </summary>
    public class FormViewSales : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.TextBox textBoxTxn;
        private System.Windows.Forms.Button btnFirst;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnLast;
        private System.Windows.Forms.Button btnReprint;

        /// <summary>
        /// The caller passes the printers in, and the three flags choose which one ReprintReceipt
        /// uses.
        /// </summary>
        private BLBTPrinter BTPrinter;
        private SerialPrinter CablePrinter;
        private bool FUseNoPrinter;
        private bool FUseBluetoothPrinter;
        private bool FUseCabledPrinter;

        /// <summary>
        /// Null after a failed open, which tells the Closed handler there is no file to close.
        /// </summary>
        private SalesFile TheSalesFile;
        /// <summary>
        /// Passed by ref to every read, so a read may replace it.
        /// </summary>
        private SalesTransaction TheSalesTxn;

        public FormViewSales(BLBTPrinter TheBTPrinter, SerialPrinter TheCablePrinter,
                             bool UseNoPrinter, bool UseBluetoothPrinter, bool UseCabledPrinter)
        {
            InitializeComponent();

            BTPrinter = TheBTPrinter;
            CablePrinter = TheCablePrinter;
            FUseNoPrinter = UseNoPrinter;
            FUseBluetoothPrinter = UseBluetoothPrinter;
            FUseCabledPrinter = UseCabledPrinter;
            // Only the button is disabled here; F5 reaches ReprintReceipt directly, and that
            // method checks FUseNoPrinter again.
            btnReprint.Enabled = !UseNoPrinter;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.textBoxTxn = new System.Windows.Forms.TextBox();
            this.btnFirst = new System.Windows.Forms.Button();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnLast = new System.Windows.Forms.Button();
            this.btnReprint = new System.Windows.Forms.Button();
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
            this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.ForDatalogic;
            this.kbdStatusLabel1.Text = " xxx";
            this.kbdStatusLabel1.TimerIntervalMS = 300;
            // 
            // buttonClose
            // 
            this.buttonClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.buttonClose.Location = new System.Drawing.Point(217, 2);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(21, 20);
            this.buttonClose.TabIndex = 10;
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
            this.labelTitle.Text = "View Sales";
            // 
            // textBoxTxn
            // 
            this.textBoxTxn.Font = new System.Drawing.Font("Courier New", 8F, System.Drawing.FontStyle.Regular);
            this.textBoxTxn.Location = new System.Drawing.Point(3, 27);
            this.textBoxTxn.Multiline = true;
            this.textBoxTxn.Name = "textBoxTxn";
            this.textBoxTxn.ReadOnly = true;
            this.textBoxTxn.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxTxn.Size = new System.Drawing.Size(234, 222);
            this.textBoxTxn.TabIndex = 0;
            // 
            // btnFirst
            // 
            this.btnFirst.Location = new System.Drawing.Point(3, 253);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(57, 30);
            this.btnFirst.TabIndex = 1;
            this.btnFirst.TabStop = false;
            this.btnFirst.Text = "F1 |<";
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(62, 253);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(57, 30);
            this.btnPrev.TabIndex = 2;
            this.btnPrev.TabStop = false;
            this.btnPrev.Text = "F2 <";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(121, 253);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(57, 30);
            this.btnNext.TabIndex = 3;
            this.btnNext.TabStop = false;
            this.btnNext.Text = "F3 >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnLast
            // 
            this.btnLast.Location = new System.Drawing.Point(180, 253);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new System.Drawing.Size(57, 30);
            this.btnLast.TabIndex = 4;
            this.btnLast.TabStop = false;
            this.btnLast.Text = "F4 >|";
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // btnReprint
            // 
            this.btnReprint.Location = new System.Drawing.Point(3, 286);
            this.btnReprint.Name = "btnReprint";
            this.btnReprint.Size = new System.Drawing.Size(234, 30);
            this.btnReprint.TabIndex = 5;
            this.btnReprint.TabStop = false;
            this.btnReprint.Text = "F5 Reprint Receipt";
            this.btnReprint.Click += new System.EventHandler(this.btnReprint_Click);
            // 
            // FormViewSales
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.PaleGreen;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.btnReprint);
            this.Controls.Add(this.btnLast);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnFirst);
            this.Controls.Add(this.textBoxTxn);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormViewSales";
            this.Text = "View Sales";
            this.Load += new System.EventHandler(this.FormViewSales_Load);
            this.Closed += new System.EventHandler(this.FormViewSales_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormViewSales_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void FormViewSales_Load(object sender, EventArgs e)
        {
            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();

            TheSalesTxn = new SalesTransaction();
            TheSalesFile = new SalesFile(Defines.SalesFilename);
            if (!TheSalesFile.Open())
            {
                // Cleared before closing so the Closed handler does not touch a file that never
                // opened.
                TheSalesFile = null;
                Close();
                return;
            }

            // Starting from the last transaction gives the newest-first view; with no sales on
            // file the form closes after the message, and the open file is dealt with in the
            // Closed handler.
            if (!TheSalesFile.ReadLastTransactionFromFile(ref TheSalesTxn))
            {
                MessageBox.Show("No sales on file", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                Close();
                return;
            }
            DisplayTxn();
        }

        /// <summary>
        /// Runs after every close, including the early closes in Load.
        /// </summary>
        private void FormViewSales_Closed(object sender, EventArgs e)
        {
            if (TheSalesFile != null)
            {
                // A sales file with no records is deleted instead of closed.
                if (TheSalesFile.RecordCount == 0) TheSalesFile.Delete();
                else TheSalesFile.Close();
            }
            kbdStatusLabel1.Stop();
        }

        /// <summary>
        /// Rebuilds the whole text from TheSalesTxn each time: header, item lines, totals, payments
        /// and change.
        /// </summary>
        private void DisplayTxn()
        {
            SalesTransaction.SalesHeaderMemRecord Header = TheSalesTxn.TxnHeaderRec;
            // Each labelled line pads its label to nine characters and right-aligns its amount in
            // twelve, for example "Subtotal " followed by the value, so totals and payments line
            // up in the monospaced box.
            string TheText = String.Format("Txn Nb {0}  {1}\r\n{2}\r\nStaff    {3}\r\nCustomer {4}\r\n\r\n",
                                           Header.TxnNb, Header.TxnType, Header.DateTimeStr, Header.StaffBarcode, Header.CustomerBarcode);
            TheText += TheSalesTxn.GetTxnLinesAsText();
            TheText += String.Format("\r\nSubtotal {0,12}\r\nDiscount {1,12}\r\nRounding {2,12}\r\nTotal    {3,12}\r\n\r\n",
                                     TheSalesTxn.GetSubTotalStr(true), TheSalesTxn.GetDiscountStr(true),
                                     TheSalesTxn.GetRoundingStr(true), TheSalesTxn.GetTotalStr(true));
            // One line per payment, with the name left-aligned in nine characters to match the
            // labels above.
            foreach (SalesTransaction.SalesMOPMemRecord MOPRec in TheSalesTxn.TxnMOPRecList)
            {
                TheText += String.Format("{0,-9}{1,12}\r\n", MOPRec.MOPName, MOPRec.Amount.ToString("c2"));
            }
            TheText += String.Format("Change   {0,12}\r\n", TheSalesTxn.GetChangeStr(true));

            textBoxTxn.Text = TheText;
            // Putting the caret at position 0 with nothing selected keeps the view at the top of
            // the transaction.
            textBoxTxn.SelectionStart = 0;
            textBoxTxn.SelectionLength = 0;
        }

        /// <summary>
        /// When a read fails the box is not redrawn and keeps its previous text.
        /// </summary>
        private void ShowIfRead(bool Read)
        {
            if (Read) DisplayTxn();
        }

        /// <summary>
        /// Prints the transaction shown as a duplicate receipt, built as FormSales builds it.
        /// </summary>
        private void ReprintReceipt()
        {
            if (FUseNoPrinter) return;

            BLXMLIniFile Settings = new BLXMLIniFile("\\Backup\\BLData", "CalviRia");
            // The receipt is rebuilt from the transaction shown, with the staff docket name looked
            // up from its staff barcode through FormSales.
            Receipt TheReceipt = Receipt.CreateSaleReceipt(TheSalesTxn, Settings.GetSetting("Sales", "ReceiptHeaderText", "Receipt Header Text"),
                                                           FormSales.GetStaffDocketName(TheSalesTxn.TxnHeaderRec.StaffBarcode), true);
            bool Printed = false;
            // Bluetooth takes precedence when both flags are set; when neither is set, Printed
            // stays false and the failure message appears.
            if (FUseBluetoothPrinter) Printed = BTPrinter.SendList(TheReceipt.ReceiptStringList);
            else if (FUseCabledPrinter) Printed = CablePrinter.SendList(TheReceipt.ReceiptStringList);

            if (!Printed)
            {
                MessageBox.Show("Receipt Print Failed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        private void btnFirst_Click(object sender, EventArgs e)
        {
            ShowIfRead(TheSalesFile.ReadFirstTransactionFromFile(ref TheSalesTxn));
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            ShowIfRead(TheSalesFile.ReadPrevTransactionFromFile(ref TheSalesTxn));
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            ShowIfRead(TheSalesFile.ReadNextTransactionFromFile(ref TheSalesTxn));
        }

        private void btnLast_Click(object sender, EventArgs e)
        {
            ShowIfRead(TheSalesFile.ReadLastTransactionFromFile(ref TheSalesTxn));
        }

        private void btnReprint_Click(object sender, EventArgs e)
        {
            ReprintReceipt();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// F1 to F4 call the button handlers and F5 calls ReprintReceipt directly, so the keys work
        /// even though the buttons have TabStop off and the reprint button may be disabled.
        /// </summary>
        private void FormViewSales_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape: Close(); break;
                case Keys.F1: btnFirst_Click(sender, e); break;
                case Keys.F2: btnPrev_Click(sender, e); break;
                case Keys.F3: btnNext_Click(sender, e); break;
                case Keys.F4: btnLast_Click(sender, e); break;
                case Keys.F5: ReprintReceipt(); break;
            }
        }
    }
}
