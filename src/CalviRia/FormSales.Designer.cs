using System;
using System.Windows.Forms;
using datalogic.device;
using RenroVik;

namespace CalviRia
{
    partial class FormSales
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.textBoxBarcode = new System.Windows.Forms.TextBox();
            this.labelSellGT = new System.Windows.Forms.Label();
            this.labelSellGTLabel = new System.Windows.Forms.Label();
            this.BtnMenu = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.beeper1 = new datalogic.device.Beeper();
            this.BtnPayment = new System.Windows.Forms.Button();
            this.listViewSaleItems = new System.Windows.Forms.ListView();
            this.columnHeaderDesc = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderQty = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderExt = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxBarcode
            // 
            this.textBoxBarcode.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.textBoxBarcode.Location = new System.Drawing.Point(3, 27);
            this.textBoxBarcode.MaxLength = 15;
            this.textBoxBarcode.Name = "textBoxBarcode";
            this.textBoxBarcode.Size = new System.Drawing.Size(182, 29);
            this.textBoxBarcode.TabIndex = 1;
            this.textBoxBarcode.Text = "textBoxBarcode";
            this.textBoxBarcode.GotFocus += new System.EventHandler(this.textBoxBarcode_GotFocus);
            this.textBoxBarcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxBarcode_KeyDown);
            this.textBoxBarcode.LostFocus += new System.EventHandler(this.textBoxBarcode_LostFocus);
            this.textBoxBarcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxBarcode_KeyPress);
            // 
            // labelSellGT
            // 
            this.labelSellGT.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSellGT.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelSellGT.Location = new System.Drawing.Point(124, 267);
            this.labelSellGT.Name = "labelSellGT";
            this.labelSellGT.Size = new System.Drawing.Size(113, 20);
            this.labelSellGT.Text = "labelSellGT";
            this.labelSellGT.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSellGTLabel
            // 
            this.labelSellGTLabel.Location = new System.Drawing.Point(73, 268);
            this.labelSellGTLabel.Name = "labelSellGTLabel";
            this.labelSellGTLabel.Size = new System.Drawing.Size(49, 20);
            this.labelSellGTLabel.Text = "Total";
            this.labelSellGTLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // BtnMenu
            // 
            this.BtnMenu.Location = new System.Drawing.Point(2, 290);
            this.BtnMenu.Name = "BtnMenu";
            this.BtnMenu.Size = new System.Drawing.Size(114, 27);
            this.BtnMenu.TabIndex = 17;
            this.BtnMenu.TabStop = false;
            this.BtnMenu.Text = "F1 Menu";
            this.BtnMenu.Click += new System.EventHandler(this.BtnMenu_Click);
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
            this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.NotUsed;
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
            this.labelTitle.Size = new System.Drawing.Size(201, 16);
            this.labelTitle.Text = "labelTitle";
            // 
            // beeper1
            // 
            this.beeper1.Frequency = 440;
            this.beeper1.Time = 1000;
            // 
            // BtnPayment
            // 
            this.BtnPayment.Location = new System.Drawing.Point(124, 290);
            this.BtnPayment.Name = "BtnPayment";
            this.BtnPayment.Size = new System.Drawing.Size(114, 27);
            this.BtnPayment.TabIndex = 79;
            this.BtnPayment.TabStop = false;
            this.BtnPayment.Text = "F2 Payment";
            this.BtnPayment.Click += new System.EventHandler(this.BtnPayment_Click);
            // 
            // listViewSaleItems
            // 
            this.listViewSaleItems.Columns.Add(this.columnHeaderDesc);
            this.listViewSaleItems.Columns.Add(this.columnHeaderQty);
            this.listViewSaleItems.Columns.Add(this.columnHeaderExt);
            this.listViewSaleItems.FullRowSelect = true;
            this.listViewSaleItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewSaleItems.Location = new System.Drawing.Point(3, 74);
            this.listViewSaleItems.Name = "listViewSaleItems";
            this.listViewSaleItems.Size = new System.Drawing.Size(234, 190);
            this.listViewSaleItems.TabIndex = 84;
            this.listViewSaleItems.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderDesc
            // 
            this.columnHeaderDesc.Text = "Desc";
            this.columnHeaderDesc.Width = 80;
            // 
            // columnHeaderQty
            // 
            this.columnHeaderQty.Text = "Qty";
            this.columnHeaderQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeaderQty.Width = 60;
            // 
            // columnHeaderExt
            // 
            this.columnHeaderExt.Text = "Ext";
            this.columnHeaderExt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeaderExt.Width = 70;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 17);
            this.label1.Text = "Description";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(92, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 17);
            this.label2.Text = "Qty";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(162, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 17);
            this.label3.Text = "Ext";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(187, 27);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(50, 30);
            this.btnSearch.TabIndex = 89;
            this.btnSearch.Text = "Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // FormSales
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listViewSaleItems);
            this.Controls.Add(this.BtnPayment);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.BtnMenu);
            this.Controls.Add(this.labelSellGT);
            this.Controls.Add(this.textBoxBarcode);
            this.Controls.Add(this.labelSellGTLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSales";
            this.Load += new System.EventHandler(this.FormSale_Load);
            this.Closed += new System.EventHandler(this.FormSale_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSales_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }



        #endregion

        private System.Windows.Forms.TextBox textBoxBarcode;
        private System.Windows.Forms.Label labelSellGT;
        private System.Windows.Forms.Label labelSellGTLabel;
        internal System.Windows.Forms.Button BtnMenu;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Button buttonClose;
        private datalogic.device.Beeper beeper1;
        private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;
        internal System.Windows.Forms.Button BtnPayment;
        private System.Windows.Forms.ListView listViewSaleItems;
        private System.Windows.Forms.ColumnHeader columnHeaderDesc;
        private System.Windows.Forms.ColumnHeader columnHeaderQty;
        private System.Windows.Forms.ColumnHeader columnHeaderExt;

        private JointPLUFile ItemJointPLUFile;
        private SalesFile ItemSalesFile;
        private LaserScanner BarcodeScanner;
        private Defines.Func TheFunc;
        private Double QtyEntered;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private Button btnSearch;

        private long CurrStaffID;
        private string CurrStaffBarcode;
        private long CurrCustomerID;
        private string CurrCustomerBarcode;
        private bool CurrCustomerHasAccount;        //If the customer is bypass, cant look up SavePoints,
        private SalesTransaction CurrSalesTxn;

        private BLBTPrinter BTPrinter;
        private SerialPrinter CablePrinter;
        private Receipt TheReceipt;

        private bool FUseNoPrinter;

        private bool FUseBluetoothPrinter;
        private bool FUseCabledPrinter;

        private string FStaffDocketName;
        private string FReceiptHeaderText;
        private bool FPromptCustomerEachSale;
    }
}
