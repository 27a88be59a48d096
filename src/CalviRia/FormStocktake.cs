/*
 * Records scanned items against a per-function user file on a handheld terminal. Barcodes come
 * from the scanner's GoodRead event, from Return in the barcode box, or from the search dialog,
 * and LookupBarcode resolves each one against the joint PLU file, offering to create an item or to
 * pick between duplicates. DoFormState switches the screen between clearing, item found, item not
 * found, quantity entry and cost or sell price entry. Quantities go through AddUpdateRecord into
 * the user file, while price edits update both the user record and the PLU record. Around every
 * child dialog the GoodRead handler is detached and the keyboard status label is stopped, then
 * both are restored afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalviRia
{
public class FormStocktake : System.Windows.Forms.Form
{
	private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TextBox textBoxBarcode;
    private System.Windows.Forms.Label labelDesc;
    private System.Windows.Forms.Label labelBarcode;
    private System.Windows.Forms.Label labelCost;
    private System.Windows.Forms.Label labelCostLabel;
    private System.Windows.Forms.Label labelSellLabel;
    private System.Windows.Forms.Label labelSell;
    private System.Windows.Forms.Label labelSOHLabel;
    private System.Windows.Forms.Label labelSOH;
    private System.Windows.Forms.TextBox textBoxQty;
    private System.Windows.Forms.Label labelQuantityLabel;
    private System.Windows.Forms.Label labelQuantityLabel2;
    private System.Windows.Forms.Label labelQty;
    private System.Windows.Forms.Label labelCostGT;
    private System.Windows.Forms.Label labelSellGT;
    private System.Windows.Forms.Label labelSellGTLabel;
    private System.Windows.Forms.Label labelCostGTLabel;
    internal System.Windows.Forms.Button BtnEnquiry;
    internal System.Windows.Forms.Button btnDeleteFile;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.Button buttonClose;
    /// <summary>
    /// Set up with 440 Hz for 1000 ms, but every call in this form passes its own frequency and
    /// duration.
    /// </summary>
    private datalogic.device.Beeper beeper1;
    /// <summary>
    /// Stopped while a child dialog is open and restarted afterwards with alpha mode off.
    /// </summary>
    private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;
    private System.Windows.Forms.Label labelLaybyQtyLabel;
    private System.Windows.Forms.Label labelLaybyQty;
    private System.Windows.Forms.Label labelSalesOrderQtyLabel;
    private System.Windows.Forms.Label labelSalesOrderQty;
    internal System.Windows.Forms.Button btnChangeCostPriceEx;
    /// <summary>
    /// Shares textBoxQty's position and is added to Controls before it, so it is drawn in front of
    /// it whenever it is visible.
    /// </summary>
    private System.Windows.Forms.TextBox textBoxCostPriceEx;
    private System.Windows.Forms.Label labelNewCostPriceEx;
    /// <summary>
    /// Shares the same spot as textBoxCostPriceEx and textBoxQty; at most one of the two price
    /// boxes is made visible, by DoFormState.
    /// </summary>
    private System.Windows.Forms.TextBox textBoxSellPriceInc;
    private System.Windows.Forms.Label labelNewSellPriceInc;
    internal System.Windows.Forms.Button btnChangeSellPriceInc;
    private System.Windows.Forms.Label labelGPPercent;
    private System.Windows.Forms.Label labelGPPercentLabel;
    /// <summary>
    /// Overlaps the sell and cost grand total labels, so it is shown only when those totals are
    /// hidden, or when F5 toggles it.
    /// </summary>
    private System.Windows.Forms.Panel panelMinMax;
    private System.Windows.Forms.Label labelMinQty;
    private System.Windows.Forms.Label labelMaxQty;
    private System.Windows.Forms.Label labelMinQtyLabel;
    private System.Windows.Forms.Label labelMaxQtyLabel;
    /// <summary>
    /// Disabled together with textBoxBarcode during quantity and price entry, so a new lookup
    /// cannot start part way through.
    /// </summary>
    private System.Windows.Forms.Button btnSearch;

    /// <summary>
    /// Item master lookup. Its current record (CurrJointPLURec) is what the display, package check
    /// and update methods all read after a search.
    /// </summary>
    JointPLUFile ItemJointPLUFile;
    /// <summary>
    /// Lines recorded for this function. It stays null when Load skips it (PriceChange without
    /// AllowPriceChanges), which is why the enquiry, delete, totals and close code test it first.
    /// </summary>
    UserFile     ItemUserFile;
    /// <summary>
    /// Supplied by the caller. The form only enables it while the barcode box has focus, and it
    /// detaches its handler while dialogs run.
    /// </summary>
    LaserScanner BarcodeScanner;
    /// <summary>
    /// Chooses the title prefix, which price buttons may appear, whether packages are refused and
    /// whether quantities are written.
    /// </summary>
    Defines.Func TheFunc;
    /// <summary>
    /// Taken from the chosen user filename by GetUserFilename and appended to the title by DoTitle.
    /// </summary>
    string Identifier;
    /// <summary>
    /// Last validated quantity, set by AddUpdateRecord and then formatted into labelQty.
    /// </summary>
    double QtyEntered;

    /// <summary>
    /// ClearAll starts at 1, so the other states number 2 to 6; the values are only ever passed to
    /// DoFormState.
    /// </summary>
    enum FormStates {ClearAll = 1, ItemFoundAskBarcode, ItemNotFoundAskBarcode, AskQuantity, AskCostPriceEx, AskSellPriceInc}
        


	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		// The designer container is released only on an explicit Dispose, not during finalization.
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
       this.textBoxBarcode = new System.Windows.Forms.TextBox();
       this.labelDesc = new System.Windows.Forms.Label();
       this.labelBarcode = new System.Windows.Forms.Label();
       this.labelCost = new System.Windows.Forms.Label();
       this.labelCostLabel = new System.Windows.Forms.Label();
       this.labelSellLabel = new System.Windows.Forms.Label();
       this.labelSell = new System.Windows.Forms.Label();
       this.labelSOHLabel = new System.Windows.Forms.Label();
       this.labelSOH = new System.Windows.Forms.Label();
       this.textBoxQty = new System.Windows.Forms.TextBox();
       this.labelQuantityLabel = new System.Windows.Forms.Label();
       this.labelQuantityLabel2 = new System.Windows.Forms.Label();
       this.labelQty = new System.Windows.Forms.Label();
       this.labelCostGT = new System.Windows.Forms.Label();
       this.labelSellGT = new System.Windows.Forms.Label();
       this.labelSellGTLabel = new System.Windows.Forms.Label();
       this.labelCostGTLabel = new System.Windows.Forms.Label();
       this.BtnEnquiry = new System.Windows.Forms.Button();
       this.btnDeleteFile = new System.Windows.Forms.Button();
       this.panel1 = new System.Windows.Forms.Panel();
       this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
       this.buttonClose = new System.Windows.Forms.Button();
       this.labelTitle = new System.Windows.Forms.Label();
       this.beeper1 = new datalogic.device.Beeper();
       this.labelLaybyQtyLabel = new System.Windows.Forms.Label();
       this.labelLaybyQty = new System.Windows.Forms.Label();
       this.labelSalesOrderQtyLabel = new System.Windows.Forms.Label();
       this.labelSalesOrderQty = new System.Windows.Forms.Label();
       this.btnChangeCostPriceEx = new System.Windows.Forms.Button();
       this.textBoxCostPriceEx = new System.Windows.Forms.TextBox();
       this.labelNewCostPriceEx = new System.Windows.Forms.Label();
       this.textBoxSellPriceInc = new System.Windows.Forms.TextBox();
       this.labelNewSellPriceInc = new System.Windows.Forms.Label();
       this.btnChangeSellPriceInc = new System.Windows.Forms.Button();
       this.labelGPPercent = new System.Windows.Forms.Label();
       this.labelGPPercentLabel = new System.Windows.Forms.Label();
       this.panelMinMax = new System.Windows.Forms.Panel();
       this.labelMinQty = new System.Windows.Forms.Label();
       this.labelMaxQty = new System.Windows.Forms.Label();
       this.labelMinQtyLabel = new System.Windows.Forms.Label();
       this.labelMaxQtyLabel = new System.Windows.Forms.Label();
       this.btnSearch = new System.Windows.Forms.Button();
       this.panel1.SuspendLayout();
       this.panelMinMax.SuspendLayout();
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
       this.textBoxBarcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxBarcode_KeyPress);
       this.textBoxBarcode.LostFocus += new System.EventHandler(this.textBoxBarcode_LostFocus);
       // 
       // labelDesc
       // 
       this.labelDesc.BackColor = System.Drawing.SystemColors.ControlLight;
       this.labelDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
       this.labelDesc.Location = new System.Drawing.Point(3, 113);
       this.labelDesc.Name = "labelDesc";
       this.labelDesc.Size = new System.Drawing.Size(234, 41);
       this.labelDesc.Text = "labelDesc";
       // 
       // labelBarcode
       // 
       this.labelBarcode.BackColor = System.Drawing.SystemColors.ControlLight;
       this.labelBarcode.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
       this.labelBarcode.Location = new System.Drawing.Point(3, 91);
       this.labelBarcode.Name = "labelBarcode";
       this.labelBarcode.Size = new System.Drawing.Size(234, 20);
       this.labelBarcode.Text = "labelBarcode";
       // 
       // labelCost
       // 
       this.labelCost.BackColor = System.Drawing.SystemColors.ControlLight;
       this.labelCost.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
       this.labelCost.Location = new System.Drawing.Point(140, 200);
       this.labelCost.Name = "labelCost";
       this.labelCost.Size = new System.Drawing.Size(97, 20);
       this.labelCost.Text = "labelCost";
       this.labelCost.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // labelCostLabel
       // 
       this.labelCostLabel.Location = new System.Drawing.Point(86, 201);
       this.labelCostLabel.Name = "labelCostLabel";
       this.labelCostLabel.Size = new System.Drawing.Size(54, 20);
       this.labelCostLabel.Text = "Cost Ex";
       this.labelCostLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // labelSellLabel
       // 
       this.labelSellLabel.Location = new System.Drawing.Point(91, 180);
       this.labelSellLabel.Name = "labelSellLabel";
       this.labelSellLabel.Size = new System.Drawing.Size(49, 20);
       this.labelSellLabel.Text = "Sell Inc";
       this.labelSellLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // labelSell
       // 
       this.labelSell.BackColor = System.Drawing.SystemColors.ControlLight;
       this.labelSell.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
       this.labelSell.Location = new System.Drawing.Point(140, 178);
       this.labelSell.Name = "labelSell";
       this.labelSell.Size = new System.Drawing.Size(97, 20);
       this.labelSell.Text = "labelSell";
       this.labelSell.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // labelSOHLabel
       // 
       this.labelSOHLabel.Location = new System.Drawing.Point(3, 163);
       this.labelSOHLabel.Name = "labelSOHLabel";
       this.labelSOHLabel.Size = new System.Drawing.Size(66, 20);
       this.labelSOHLabel.Text = "In Stock";
       // 
       // labelSOH
       // 
       this.labelSOH.BackColor = System.Drawing.SystemColors.ControlLight;
       this.labelSOH.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
       this.labelSOH.Location = new System.Drawing.Point(3, 179);
       this.labelSOH.Name = "labelSOH";
       this.labelSOH.Size = new System.Drawing.Size(87, 20);
       this.labelSOH.Text = "labelSOH";
       this.labelSOH.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // textBoxQty
       // 
       this.textBoxQty.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
       this.textBoxQty.Location = new System.Drawing.Point(128, 59);
       this.textBoxQty.MaxLength = 15;
       this.textBoxQty.Name = "textBoxQty";
       this.textBoxQty.Size = new System.Drawing.Size(109, 29);
       this.textBoxQty.TabIndex = 2;
       this.textBoxQty.Text = "textBoxQty";
       this.textBoxQty.GotFocus += new System.EventHandler(this.textBoxCostPrice_GotFocus);
       this.textBoxQty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxQty_KeyDown);
       this.textBoxQty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxQty_KeyPress);
       // 
       // labelQuantityLabel
       // 
       this.labelQuantityLabel.Location = new System.Drawing.Point(59, 65);
       this.labelQuantityLabel.Name = "labelQuantityLabel";
       this.labelQuantityLabel.Size = new System.Drawing.Size(66, 20);
       this.labelQuantityLabel.Text = "Quantity";
       this.labelQuantityLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // labelQuantityLabel2
       // 
       this.labelQuantityLabel2.Location = new System.Drawing.Point(101, 158);
       this.labelQuantityLabel2.Name = "labelQuantityLabel2";
       this.labelQuantityLabel2.Size = new System.Drawing.Size(39, 20);
       this.labelQuantityLabel2.Text = "Qty";
       this.labelQuantityLabel2.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // labelQty
       // 
       this.labelQty.BackColor = System.Drawing.SystemColors.ControlLight;
       this.labelQty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
       this.labelQty.Location = new System.Drawing.Point(140, 156);
       this.labelQty.Name = "labelQty";
       this.labelQty.Size = new System.Drawing.Size(97, 20);
       this.labelQty.Text = "labelQty";
       this.labelQty.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // labelCostGT
       // 
       this.labelCostGT.BackColor = System.Drawing.SystemColors.ControlLight;
       this.labelCostGT.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
       this.labelCostGT.Location = new System.Drawing.Point(140, 267);
       this.labelCostGT.Name = "labelCostGT";
       this.labelCostGT.Size = new System.Drawing.Size(97, 20);
       this.labelCostGT.Text = "labelCostGT";
       this.labelCostGT.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // labelSellGT
       // 
       this.labelSellGT.BackColor = System.Drawing.SystemColors.ControlLight;
       this.labelSellGT.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
       this.labelSellGT.Location = new System.Drawing.Point(140, 245);
       this.labelSellGT.Name = "labelSellGT";
       this.labelSellGT.Size = new System.Drawing.Size(97, 20);
       this.labelSellGT.Text = "labelSellGT";
       this.labelSellGT.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // labelSellGTLabel
       // 
       this.labelSellGTLabel.Location = new System.Drawing.Point(91, 247);
       this.labelSellGTLabel.Name = "labelSellGTLabel";
       this.labelSellGTLabel.Size = new System.Drawing.Size(49, 20);
       this.labelSellGTLabel.Text = "Sell GT";
       this.labelSellGTLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // labelCostGTLabel
       // 
       this.labelCostGTLabel.Location = new System.Drawing.Point(74, 269);
       this.labelCostGTLabel.Name = "labelCostGTLabel";
       this.labelCostGTLabel.Size = new System.Drawing.Size(66, 20);
       this.labelCostGTLabel.Text = "Cost GT";
       this.labelCostGTLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // BtnEnquiry
       // 
       this.BtnEnquiry.Location = new System.Drawing.Point(2, 290);
       this.BtnEnquiry.Name = "BtnEnquiry";
       this.BtnEnquiry.Size = new System.Drawing.Size(58, 27);
       this.BtnEnquiry.TabIndex = 17;
       this.BtnEnquiry.TabStop = false;
       this.BtnEnquiry.Text = "F1 Enq";
       this.BtnEnquiry.Click += new System.EventHandler(this.BtnEnquiry_Click);
       // 
       // btnDeleteFile
       // 
       this.btnDeleteFile.Location = new System.Drawing.Point(61, 290);
       this.btnDeleteFile.Name = "btnDeleteFile";
       this.btnDeleteFile.Size = new System.Drawing.Size(58, 27);
       this.btnDeleteFile.TabIndex = 18;
       this.btnDeleteFile.TabStop = false;
       this.btnDeleteFile.Text = "F2 Del";
       this.btnDeleteFile.Click += new System.EventHandler(this.btnDeleteFile_Click);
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
       this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.None;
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
       // labelLaybyQtyLabel
       // 
       this.labelLaybyQtyLabel.Location = new System.Drawing.Point(3, 197);
       this.labelLaybyQtyLabel.Name = "labelLaybyQtyLabel";
       this.labelLaybyQtyLabel.Size = new System.Drawing.Size(40, 20);
       this.labelLaybyQtyLabel.Text = "Layby";
       // 
       // labelLaybyQty
       // 
       this.labelLaybyQty.BackColor = System.Drawing.SystemColors.ControlLight;
       this.labelLaybyQty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
       this.labelLaybyQty.Location = new System.Drawing.Point(3, 212);
       this.labelLaybyQty.Name = "labelLaybyQty";
       this.labelLaybyQty.Size = new System.Drawing.Size(87, 20);
       this.labelLaybyQty.Text = "labelLaybyQty";
       this.labelLaybyQty.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // labelSalesOrderQtyLabel
       // 
       this.labelSalesOrderQtyLabel.Location = new System.Drawing.Point(3, 231);
       this.labelSalesOrderQtyLabel.Name = "labelSalesOrderQtyLabel";
       this.labelSalesOrderQtyLabel.Size = new System.Drawing.Size(75, 20);
       this.labelSalesOrderQtyLabel.Text = "Sales Ord";
       // 
       // labelSalesOrderQty
       // 
       this.labelSalesOrderQty.BackColor = System.Drawing.SystemColors.ControlLight;
       this.labelSalesOrderQty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
       this.labelSalesOrderQty.Location = new System.Drawing.Point(3, 245);
       this.labelSalesOrderQty.Name = "labelSalesOrderQty";
       this.labelSalesOrderQty.Size = new System.Drawing.Size(87, 20);
       this.labelSalesOrderQty.Text = "labelSalesOrderQty";
       this.labelSalesOrderQty.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // btnChangeCostPriceEx
       // 
       this.btnChangeCostPriceEx.Location = new System.Drawing.Point(120, 290);
       this.btnChangeCostPriceEx.Name = "btnChangeCostPriceEx";
       this.btnChangeCostPriceEx.Size = new System.Drawing.Size(58, 27);
       this.btnChangeCostPriceEx.TabIndex = 36;
       this.btnChangeCostPriceEx.TabStop = false;
       this.btnChangeCostPriceEx.Text = "F3 Cost";
       this.btnChangeCostPriceEx.Click += new System.EventHandler(this.btnChangeCostPriceEx_Click);

       // 
       // textBoxCostPriceEx
       // 
       this.textBoxCostPriceEx.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
       this.textBoxCostPriceEx.Location = new System.Drawing.Point(128, 59);
       this.textBoxCostPriceEx.MaxLength = 15;
       this.textBoxCostPriceEx.Name = "textBoxCostPriceEx";
       this.textBoxCostPriceEx.Size = new System.Drawing.Size(109, 29);
       this.textBoxCostPriceEx.TabIndex = 37;
       this.textBoxCostPriceEx.Text = "textBoxCostPriceEx";
       this.textBoxCostPriceEx.GotFocus += new System.EventHandler(this.textBoxCostPrice_GotFocus);
       this.textBoxCostPriceEx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxCostPrice_KeyDown);
       this.textBoxCostPriceEx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxCostPrice_KeyPress);

       // 
       // labelNewCostPriceEx
       // 
       this.labelNewCostPriceEx.Location = new System.Drawing.Point(7, 65);
       this.labelNewCostPriceEx.Name = "labelNewCostPriceEx";
       this.labelNewCostPriceEx.Size = new System.Drawing.Size(118, 20);
       this.labelNewCostPriceEx.Text = "New Cost Price Ex";
       this.labelNewCostPriceEx.TextAlign = System.Drawing.ContentAlignment.TopRight;

       // 
       // textBoxSellPriceInc
       // 
       this.textBoxSellPriceInc.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
       this.textBoxSellPriceInc.Location = new System.Drawing.Point(128, 59);
       this.textBoxSellPriceInc.MaxLength = 15;
       this.textBoxSellPriceInc.Name = "textBoxSellPriceInc";
       this.textBoxSellPriceInc.Size = new System.Drawing.Size(109, 29);
       this.textBoxSellPriceInc.TabIndex = 58;
       this.textBoxSellPriceInc.Text = "textBoxSellPriceInc";
       this.textBoxSellPriceInc.GotFocus += new System.EventHandler(this.textBoxCostPrice_GotFocus);
       this.textBoxSellPriceInc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSellPriceInc_KeyDown);
       this.textBoxSellPriceInc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxCostPrice_KeyPress);

       // 
       // labelNewSellPriceInc
       // 
       this.labelNewSellPriceInc.Location = new System.Drawing.Point(7, 65);
       this.labelNewSellPriceInc.Name = "labelNewSellPriceInc";
       this.labelNewSellPriceInc.Size = new System.Drawing.Size(118, 20);
       this.labelNewSellPriceInc.Text = "New Sell Price Inc";
       this.labelNewSellPriceInc.TextAlign = System.Drawing.ContentAlignment.TopRight;

       // 
       // btnChangeSellPriceInc
       // 
       this.btnChangeSellPriceInc.Location = new System.Drawing.Point(179, 290);
       this.btnChangeSellPriceInc.Name = "btnChangeSellPriceInc";
       this.btnChangeSellPriceInc.Size = new System.Drawing.Size(58, 27);
       this.btnChangeSellPriceInc.TabIndex = 61;
       this.btnChangeSellPriceInc.TabStop = false;
       this.btnChangeSellPriceInc.Text = "F4 Sell";
       this.btnChangeSellPriceInc.Click += new System.EventHandler(this.btnChangeSellPriceInc_Click);

       // 
       // labelGPPercent
       // 
       this.labelGPPercent.BackColor = System.Drawing.SystemColors.ControlLight;
       this.labelGPPercent.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
       this.labelGPPercent.Location = new System.Drawing.Point(179, 222);
       this.labelGPPercent.Name = "labelGPPercent";
       this.labelGPPercent.Size = new System.Drawing.Size(58, 20);
       this.labelGPPercent.TextAlign = System.Drawing.ContentAlignment.TopRight;

       // 
       // labelGPPercentLabel
       // 
       this.labelGPPercentLabel.Location = new System.Drawing.Point(135, 224);
       this.labelGPPercentLabel.Name = "labelGPPercentLabel";
       this.labelGPPercentLabel.Size = new System.Drawing.Size(43, 18);
       this.labelGPPercentLabel.Text = "GP%";
       this.labelGPPercentLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;

       // 
       // panelMinMax
       // 
       this.panelMinMax.Controls.Add(this.labelMinQty);
       this.panelMinMax.Controls.Add(this.labelMaxQty);
       this.panelMinMax.Controls.Add(this.labelMinQtyLabel);
       this.panelMinMax.Controls.Add(this.labelMaxQtyLabel);
       this.panelMinMax.Location = new System.Drawing.Point(92, 243);
       this.panelMinMax.Name = "panelMinMax";
       this.panelMinMax.Size = new System.Drawing.Size(146, 46);

       // 
       // labelMinQty
       // 
       this.labelMinQty.BackColor = System.Drawing.SystemColors.ControlLight;
       this.labelMinQty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
       this.labelMinQty.Location = new System.Drawing.Point(48, 2);
       this.labelMinQty.Name = "labelMinQty";
       this.labelMinQty.Size = new System.Drawing.Size(97, 20);
       this.labelMinQty.Text = "labelMinQty";
       this.labelMinQty.TextAlign = System.Drawing.ContentAlignment.TopRight;

       // 
       // labelMaxQty
       // 
       this.labelMaxQty.BackColor = System.Drawing.SystemColors.ControlLight;
       this.labelMaxQty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
       this.labelMaxQty.Location = new System.Drawing.Point(48, 24);
       this.labelMaxQty.Name = "labelMaxQty";
       this.labelMaxQty.Size = new System.Drawing.Size(97, 20);
       this.labelMaxQty.Text = "labelMaxQty";
       this.labelMaxQty.TextAlign = System.Drawing.ContentAlignment.TopRight;

       // 
       // labelMinQtyLabel
       // 
       this.labelMinQtyLabel.Location = new System.Drawing.Point(21, 4);
       this.labelMinQtyLabel.Name = "labelMinQtyLabel";
       this.labelMinQtyLabel.Size = new System.Drawing.Size(27, 20);
       this.labelMinQtyLabel.Text = "Min";
       this.labelMinQtyLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;

       // 
       // labelMaxQtyLabel
       // 
       this.labelMaxQtyLabel.Location = new System.Drawing.Point(16, 26);
       this.labelMaxQtyLabel.Name = "labelMaxQtyLabel";
       this.labelMaxQtyLabel.Size = new System.Drawing.Size(32, 15);
       this.labelMaxQtyLabel.Text = "Max";
       this.labelMaxQtyLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;

       // 
       // btnSearch
       // 
       this.btnSearch.Location = new System.Drawing.Point(187, 27);
       this.btnSearch.Name = "btnSearch";
       this.btnSearch.Size = new System.Drawing.Size(50, 30);
       this.btnSearch.TabIndex = 85;
       this.btnSearch.Text = "Search";
       this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
       // 
       // FormStocktake
       // 
       this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
       this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
       this.ClientSize = new System.Drawing.Size(240, 320);
       this.ControlBox = false;
       this.Controls.Add(this.btnSearch);
       this.Controls.Add(this.panelMinMax);
       this.Controls.Add(this.labelGPPercent);
       this.Controls.Add(this.labelGPPercentLabel);
       this.Controls.Add(this.btnChangeSellPriceInc);
       this.Controls.Add(this.labelNewSellPriceInc);
       this.Controls.Add(this.textBoxSellPriceInc);
       this.Controls.Add(this.labelNewCostPriceEx);
       this.Controls.Add(this.textBoxCostPriceEx);
       this.Controls.Add(this.btnChangeCostPriceEx);
       this.Controls.Add(this.labelSalesOrderQty);
       this.Controls.Add(this.labelLaybyQty);
       this.Controls.Add(this.panel1);
       this.Controls.Add(this.btnDeleteFile);
       this.Controls.Add(this.BtnEnquiry);
       this.Controls.Add(this.labelSellGT);
       this.Controls.Add(this.labelCostGT);
       this.Controls.Add(this.labelQty);
       this.Controls.Add(this.labelQuantityLabel);
       this.Controls.Add(this.textBoxQty);
       this.Controls.Add(this.labelSOH);
       this.Controls.Add(this.labelSell);
       this.Controls.Add(this.labelCost);
       this.Controls.Add(this.labelBarcode);
       this.Controls.Add(this.labelDesc);
       this.Controls.Add(this.textBoxBarcode);
       this.Controls.Add(this.labelSellGTLabel);
       this.Controls.Add(this.labelCostGTLabel);
       this.Controls.Add(this.labelQuantityLabel2);
       this.Controls.Add(this.labelCostLabel);
       this.Controls.Add(this.labelSellLabel);
       this.Controls.Add(this.labelSalesOrderQtyLabel);
       this.Controls.Add(this.labelLaybyQtyLabel);
       this.Controls.Add(this.labelSOHLabel);
       this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
       this.MaximizeBox = false;
       this.MinimizeBox = false;
       this.Name = "FormStocktake";
       this.Load += new System.EventHandler(this.FormStocktake_Load);
       this.Closed += new System.EventHandler(this.FormStocktake_Closed);
       this.panel1.ResumeLayout(false);
       this.panelMinMax.ResumeLayout(false);
       this.ResumeLayout(false);
    }
		#endregion

    /// <summary>
    /// Only stores settings. Files are opened and the scanner handler is attached in Load, so
    /// nothing is held if the form is never shown.
    /// </summary>
    public FormStocktake(Defines.Func FuncType, LaserScanner TheScanner, string Title, Color BackgroundColor)
    {
     InitializeComponent();

     labelTitle.Text = Title;
     TheFunc = FuncType;
     this.BackColor = BackgroundColor;
     // The min/max panel copies the form colour so it blends in when it replaces the totals.
     panelMinMax.BackColor = this.BackColor;
     BarcodeScanner = TheScanner;
    }
    

    /// <summary>
    /// Must run after GetUserFilename has set Identifier. In the no-user-file PriceChange mode
    /// Identifier stays null, and string concatenation then gives just "PrcCh ".
    /// </summary>
    private void DoTitle()
    {
     switch (TheFunc)
     {
      case Defines.Func.Stocktake:       labelTitle.Text = "StkTk " + Identifier; break;
      case Defines.Func.PurchaseOrder:   labelTitle.Text = "Ord "   + Identifier; break;
      case Defines.Func.GoodsReceived:   labelTitle.Text = "Recv "  + Identifier; break;
      case Defines.Func.ReturnedGoods:   labelTitle.Text = "Retrn " + Identifier; break;      
      case Defines.Func.SalesOrder:      labelTitle.Text = "S Ord " + Identifier; break;
      case Defines.Func.Quote:           labelTitle.Text = "Quote " + Identifier; break;      
      case Defines.Func.Promotion:       labelTitle.Text = "Promo " + Identifier; break;
      case Defines.Func.Labels:          labelTitle.Text = "Label " + Identifier; break;
      case Defines.Func.PriceChange:     labelTitle.Text = "PrcCh " + Identifier; break;
      default:                           labelTitle.Text = "Error - Unknown Function"; break;
     }     
   }


    /// <summary>
    /// Detaches GoodRead while the file selector is open, so scans made in the selector never reach
    /// LookupBarcode here. Identifier is set as a side effect, and Load treats an empty filename as
    /// a cancel.
    /// </summary>
    private string GetUserFilename(Defines.Func CurrFunc)
    {
     BarcodeScanner.GoodRead -= new GoodReadEventHandler(BarcodeScanner_GoodRead);  // disable barcode events
     kbdStatusLabel1.Stop();

     string ThisUserFilename;
     RenroVik.FormSelectUserFile form = new RenroVik.FormSelectUserFile(BarcodeScanner);
     ThisUserFilename = form.GetUserFilename(CurrFunc);
     Identifier = form.GetIdentifierFromFilename(ThisUserFilename, TheFunc);
     form.Dispose();

     // Same restore sequence used after every child dialog: alpha mode off, restart the label,
     // then reattach the scan handler.
     kbdStatusLabel1.AlphaModeOff();
     kbdStatusLabel1.Start();
     BarcodeScanner.GoodRead += new GoodReadEventHandler(BarcodeScanner_GoodRead);  // enable barcode events

     return ThisUserFilename;
    }


    /// <summary>
    /// The scanner handler is attached before any failure path. Each early Close still raises
    /// Closed, which detaches it again and closes whatever files are open.
    /// </summary>
    private void FormStocktake_Load(object sender, System.EventArgs e)
    {
     BarcodeScanner.GoodRead += new GoodReadEventHandler(BarcodeScanner_GoodRead);

     kbdStatusLabel1.AlphaModeOff();
     kbdStatusLabel1.Start();

     // The create-if-not-found option is passed in, and LookupBarcode uses the same option to
     // decide whether to offer FormNewItem.
     ItemJointPLUFile = new JointPLUFile(Defines.OptionsRec.AllowCreateItemsNOF);
     if (ItemJointPLUFile.Open() == false)
     {
      Close();
      return;
     }

     // In this mode no user file is opened, so enquiry and delete are hidden. The price buttons
     // are also kept hidden by the AllowPriceChanges test in DoFormState, so ItemUserFile is never
     // touched.
     if ((TheFunc == Defines.Func.PriceChange) && (!Defines.OptionsRec.AllowPriceChanges))
     {
      BtnEnquiry.Visible   = false;
      btnDeleteFile.Visible = false;
     }
     else
     {
      string ThisUserFilename = GetUserFilename(TheFunc);
      // An empty filename means no file was chosen, so the form closes before any user file
      // exists.
      if (ThisUserFilename.Length == 0)
      {
       ItemJointPLUFile.Close();
       Close();      
       return;
      }


      ItemUserFile = new UserFile(ThisUserFilename);
      if (ItemUserFile.Open() == false)
      {
       ItemJointPLUFile.Close();
       Close();      
       return;
      }
     }

     DoTitle();


     // Each value shown on screen is controlled by its own option, and the grand totals follow the
     // price options.
     labelCostLabel.Visible   = Defines.OptionsRec.ShowCostPrice;
     labelCost.Visible        = Defines.OptionsRec.ShowCostPrice;
     labelCostGTLabel.Visible = Defines.OptionsRec.ShowCostPrice;
     labelCostGT.Visible      = Defines.OptionsRec.ShowCostPrice;

     labelSellLabel.Visible   = Defines.OptionsRec.ShowSellPrice;
     labelSell.Visible        = Defines.OptionsRec.ShowSellPrice;
     labelSellGTLabel.Visible = Defines.OptionsRec.ShowSellPrice;
     labelSellGT.Visible      = Defines.OptionsRec.ShowSellPrice;

     labelSOHLabel.Visible                = Defines.OptionsRec.ShowSOH;
     labelSOH.Visible                     = Defines.OptionsRec.ShowSOH;
     labelLaybyQty.Visible                = Defines.OptionsRec.ShowSOH;
     labelLaybyQtyLabel.Visible           = Defines.OptionsRec.ShowSOH;
     labelSalesOrderQty.Visible           = Defines.OptionsRec.ShowSOH;
     labelSalesOrderQtyLabel.Visible      = Defines.OptionsRec.ShowSOH;

     labelGPPercent.Visible      = Defines.OptionsRec.ShowGPPercent;
     labelGPPercentLabel.Visible = Defines.OptionsRec.ShowGPPercent;

     // When totals are not wanted, or make no sense (PriceChange and Labels), they are hidden and
     // the min/max panel takes their place in the same area.
     panelMinMax.Visible      = false;
     if ((!Defines.OptionsRec.ShowTotalValue) || (TheFunc == Defines.Func.PriceChange) || (TheFunc == Defines.Func.Labels))
     {
      labelCostGTLabel.Visible  = false;
      labelCostGT.Visible       = false;
      labelSellGTLabel.Visible  = false;
      labelSellGT.Visible       = false;
      panelMinMax.Visible       = true;
     }

     // PriceChange never asks for a quantity: LookupBarcode always feeds "1" and AddUpdateRecord
     // writes nothing in this mode.
     if (TheFunc == Defines.Func.PriceChange)
     {
      labelQuantityLabel.Visible  = false;
      textBoxQty.Visible          = false;
      labelQuantityLabel2.Visible = false;
      labelQty.Visible            = false;
     }

     // Starts with empty details, the barcode box focused and the totals shown.
     DoFormState(FormStates.ClearAll);
    }

    
    /// <summary>
    /// A user file with no records is deleted before it is closed, so a session that scanned
    /// nothing leaves no file behind.
    /// </summary>
    private void FormStocktake_Closed(object sender, System.EventArgs e)
    {
     if(ItemJointPLUFile != null) ItemJointPLUFile.Close();

     if (ItemUserFile != null)
     {
      if (ItemUserFile.RecordCount == 0) ItemUserFile.Delete();
     }
     if(ItemUserFile != null) ItemUserFile.Close();

     // Disables the scanner and detaches the handler, so scans after closing do not reach this
     // form.
     BarcodeScanner.Disable();
     BarcodeScanner.GoodRead -= new GoodReadEventHandler(BarcodeScanner_GoodRead);

     kbdStatusLabel1.Stop(); 
    }



    /// <summary>
    /// Grand totals come from the user file. In the no-user-file mode the labels keep their
    /// designer text but are hidden by Load.
    /// </summary>
    private void DisplayTotals()
    {
     if (ItemUserFile != null)
     {
      labelCostGT.Text = ItemUserFile.GetCostPriceExGTString();
      labelSellGT.Text = ItemUserFile.GetSalePriceIncGTString();
     }
    }

    private void ClearItemDetails()
    {
     labelBarcode.Text    = "";
     labelDesc.Text       = "";
     labelCost.Text       = "";
     labelSell.Text       = "";
     labelQty.Text        = "";
     labelSOH.Text        = "";
     labelLaybyQty.Text   = "";
     labelSalesOrderQty.Text = "";
     labelGPPercent.Text   = "";
     labelMinQty.Text    = "";
     labelMaxQty.Text    = "";
    }

    /// <summary>
    /// Reads CurrJointPLURec, so it is only valid after a successful search or item creation. GP
    /// uses the ex-tax sale and cost prices and is shown to two decimals, for example 33.333 shows
    /// as "33.33".
    /// </summary>
    private void DisplayItemDetails()
    {
     labelBarcode.Text = ItemJointPLUFile.GetBarcodeString();
     labelDesc.Text    = ItemJointPLUFile.GetDescString();
     labelCost.Text    = ItemJointPLUFile.GetCostPriceExString(true);     
     labelSell.Text    = ItemJointPLUFile.GetSalePriceIncString(true);
     labelSOH.Text     = ItemJointPLUFile.GetSOHString();
     labelLaybyQty.Text = ItemJointPLUFile.GetLaybyQtyString();
     labelSalesOrderQty.Text = ItemJointPLUFile.GetSOQtyString();
     labelMinQty.Text  = ItemJointPLUFile.GetMinQtyString();
     labelMaxQty.Text  = ItemJointPLUFile.GetMaxQtyString();

     double gp = GenFuncs.CalcGPPercent(ItemJointPLUFile.CurrJointPLURec.SalePriceExTax, ItemJointPLUFile.CurrJointPLURec.CostPriceExTax);     
     labelGPPercent.Text = string.Format("{0:f2}", gp);
     // Zero or negative margin shows in red.
     if (gp <= 0) labelGPPercent.ForeColor = Color.Red;
     else         labelGPPercent.ForeColor = Color.Black;
   }



    /// <summary>
    /// Each case sets every control it depends on, so states can be entered in any order. ClearAll
    /// and ItemNotFoundAskBarcode do the same work.
    /// </summary>
    private void DoFormState (FormStates State)
    {
     switch (State)
     {
      case FormStates.ClearAll :
                             btnChangeCostPriceEx.Visible   = false;
                             textBoxCostPriceEx.Visible   = false;
                             labelNewCostPriceEx.Visible  = false;
                             btnChangeSellPriceInc.Visible  = false;
                             textBoxSellPriceInc.Visible  = false;
                             labelNewSellPriceInc.Visible = false;
                             ClearItemDetails();                             
                             textBoxBarcode.Enabled = true;
                             btnSearch.Enabled = true;
                             textBoxBarcode.Text = "";
                             textBoxBarcode.Focus();
                             // The quantity box is disabled whenever a barcode is wanted, and the
                             // barcode box is disabled whenever a quantity or price is wanted.
                             textBoxQty.Enabled   = false;
                             textBoxQty.Text      = "";
                             DisplayTotals();
                             break;


      case FormStates.ItemFoundAskBarcode :
                            textBoxBarcode.Enabled = true;
                            btnSearch.Enabled = true;
                            textBoxBarcode.Text = "";
                            textBoxBarcode.Focus();
                            textBoxQty.Enabled   = false;
                            textBoxQty.Text = "";

                            // The cost button appears only for goods received, purchase orders and
                            // price changes, and only when cost is shown and price changes are
                            // allowed. For example, it never appears for a sales order.
                            btnChangeCostPriceEx.Visible = ((TheFunc == Defines.Func.GoodsReceived) || (TheFunc == Defines.Func.PurchaseOrder) || (TheFunc == Defines.Func.PriceChange));
                            if (Defines.OptionsRec.ShowCostPrice == false)   btnChangeCostPriceEx.Visible = false;
                            if (Defines.OptionsRec.AllowPriceChanges == false) btnChangeCostPriceEx.Visible = false;
                            textBoxCostPriceEx.Visible = false;
                            labelNewCostPriceEx.Visible = false;

                            // The sell button is allowed for goods received, sales orders, quotes
                            // and price changes, subject to the same two option checks.
                            btnChangeSellPriceInc.Visible = ((TheFunc == Defines.Func.GoodsReceived) || (TheFunc == Defines.Func.SalesOrder) || (TheFunc == Defines.Func.Quote) || (TheFunc == Defines.Func.PriceChange));
                            if (Defines.OptionsRec.ShowSellPrice == false)   btnChangeSellPriceInc.Visible = false;
                            if (Defines.OptionsRec.AllowPriceChanges == false) btnChangeSellPriceInc.Visible = false;
                            textBoxSellPriceInc.Visible = false;
                            labelNewSellPriceInc.Visible = false;
 
                            // A package item never gets either price button, whatever the
                            // function.
                            if (ItemJointPLUFile.CurrJointPLURec.Package == true) // packages not allowed to be edited
                            {
                             btnChangeCostPriceEx.Visible   = false;
                             btnChangeSellPriceInc.Visible  = false;
                            }

                            DisplayItemDetails();                              
                            DisplayTotals();
                            break; 


      case FormStates.ItemNotFoundAskBarcode :
                            btnChangeCostPriceEx.Visible   = false;
                            textBoxCostPriceEx.Visible   = false;
                            labelNewCostPriceEx.Visible  = false;
                            btnChangeSellPriceInc.Visible  = false;
                            textBoxSellPriceInc.Visible  = false;
                            labelNewSellPriceInc.Visible = false;
                            ClearItemDetails();
                            textBoxBarcode.Enabled = true;
                            btnSearch.Enabled = true;
                            textBoxBarcode.Text = "";
                            textBoxBarcode.Focus();
                            textBoxQty.Enabled   = false;
                            textBoxQty.Text      = "";
                            DisplayTotals();
                            break; 


      // Details are cleared and redrawn. The quantity defaults to "1" and is selected, so typing
      // replaces it and Return alone accepts 1.
      case FormStates.AskQuantity :
                            btnChangeCostPriceEx.Visible   = false;
                            textBoxCostPriceEx.Visible   = false;
                            labelNewCostPriceEx.Visible  = false;
                            btnChangeSellPriceInc.Visible  = false;
                            textBoxSellPriceInc.Visible  = false;
                            labelNewSellPriceInc.Visible = false;
                            ClearItemDetails();
                            DisplayItemDetails();
                            textBoxQty.Enabled = true;
                            textBoxQty.Text = "1";
                            textBoxQty.SelectAll();
                            textBoxQty.Focus();
                            textBoxBarcode.Enabled = false;
                            btnSearch.Enabled = false;
                            break; 


      // Item details stay on screen. The price box starts with the current PLU cost so Return
      // without edits keeps it.
      case FormStates.AskCostPriceEx :
                            btnChangeSellPriceInc.Visible  = false;
                            btnChangeCostPriceEx.Visible   = false;
                            textBoxCostPriceEx.Visible   = true;
                            labelNewCostPriceEx.Visible  = true;
                            textBoxCostPriceEx.Enabled = true;
                            textBoxCostPriceEx.Text = ItemJointPLUFile.GetCostPriceExString(false, true);                            
                            textBoxCostPriceEx.SelectAll();
                            textBoxCostPriceEx.Focus();
                            textBoxBarcode.Enabled = false;
                            btnSearch.Enabled = false;
                            break;


      // Same as the cost state, but for the incl-tax sell price.
      case FormStates.AskSellPriceInc      :
                            btnChangeCostPriceEx.Visible   = false;
                            btnChangeSellPriceInc.Visible  = false;
                            textBoxSellPriceInc.Visible  = true;
                            labelNewSellPriceInc.Visible = true;
                            textBoxSellPriceInc.Enabled = true;
                            textBoxBarcode.Enabled = false;
                            btnSearch.Enabled = false;
                            textBoxSellPriceInc.Text = ItemJointPLUFile.GetSalePriceIncString(false, true);
                            textBoxSellPriceInc.SelectAll();
                            textBoxSellPriceInc.Focus();
                            break;
     }
    }

    


    /// <summary>
    /// Central lookup for scans, typed entries and search results. It ends by setting a form state
    /// on every path except the one where AddUpdateRecord fails, which has already set AskQuantity
    /// itself.
    /// </summary>
    private void LookupBarcode(string barcodestr, string symbology)
    {
     // Setting Text from code or a scan bypasses the textbox MaxLength, so the length is checked
     // here too.
     if (barcodestr.Length > Defines.BARCODELEN)  
     {
      beeper1.Beep(700, 400);
      MessageBox.Show("The barcode is too long. It must be a maximum of 15 characters)",  "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
      DoFormState(FormStates.ItemNotFoundAskBarcode);
      return;
     }

     string ShortenedBarcode = null;
     // The search uses the barcode as transformed for its symbology. Typed and searched entries
     // pass "Unknown".
     ShortenedBarcode = ItemJointPLUFile.ManipulateBarcode(barcodestr, symbology);

     if (ItemJointPLUFile.SearchForBarcode(ShortenedBarcode) == false)  // create new item
     {
      if (Defines.OptionsRec.AllowCreateItemsNOF == false)
      {
       beeper1.Beep(700, 400);
       MessageBox.Show("Item not on file\n\n|" + ShortenedBarcode + "|",  "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
       DoFormState(FormStates.ItemNotFoundAskBarcode);
       return;
      }
      else                                                // can create, so ask
      {
       beeper1.Beep(700, 400);
       // No is the default button, so an accidental Return does not add an item.
       DialogResult result = MessageBox.Show("Item not found on file\n\nAdd Item?",  "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
       if (result == DialogResult.Yes)
       {
        // GoodRead is detached while FormNewItem runs, and reattached on both the cancel and the
        // OK paths.
        BarcodeScanner.GoodRead -= new GoodReadEventHandler(BarcodeScanner_GoodRead);  // disable barcode events
        kbdStatusLabel1.Stop();


        FormNewItem form = new FormNewItem(BarcodeScanner, ItemJointPLUFile, ShortenedBarcode, false);
        // A cancelled creation restores the scanner and returns to the not-found state.
        if (form.ShowDialog() != DialogResult.OK)
        {
         form.Dispose();
         kbdStatusLabel1.AlphaModeOff();
         kbdStatusLabel1.Start();
         BarcodeScanner.GoodRead += new GoodReadEventHandler(BarcodeScanner_GoodRead);  // enable barcode events
         DoFormState(FormStates.ItemNotFoundAskBarcode);
         return;
        }
        // After creation, the code falls through to the package and quantity steps using
        // CurrJointPLURec.
        form.Dispose();

        kbdStatusLabel1.AlphaModeOff();
        kbdStatusLabel1.Start();

        BarcodeScanner.GoodRead += new GoodReadEventHandler(BarcodeScanner_GoodRead);  // enable barcode events
       }
       else
       {
        DoFormState(FormStates.ItemNotFoundAskBarcode);
        return;
       }
      }
     }
     else // item found, check for duplicates
     {
      // The duplicate picker's result is not checked; processing continues with whichever PLU
      // record is current afterwards.
      if (ItemJointPLUFile.CheckForDuplicates(ShortenedBarcode) == true)
      {
       beeper1.Beep(500, 1000);
       FormSelectFromDuplicates dupform = new FormSelectFromDuplicates(ItemJointPLUFile);
       dupform.ShowDialog();
       dupform.Dispose();
      }

     }

     // Packages are refused for goods received, purchase orders, returns and promotions, and for
     // stocktakes unless AllowStocktakePackages is set. Sales orders, quotes, labels and price
     // changes accept them.
     if (ItemJointPLUFile.CurrJointPLURec.Package == true)
     {
      if ((TheFunc == Defines.Func.GoodsReceived) || 
          (TheFunc == Defines.Func.PurchaseOrder) ||
          (TheFunc == Defines.Func.ReturnedGoods) ||
          (TheFunc == Defines.Func.Promotion)     ||
         ((TheFunc == Defines.Func.Stocktake) && (!Defines.OptionsRec.AllowStocktakePackages)))    
      {
       beeper1.Beep(700, 400);
       MessageBox.Show("Item with barcode " + ShortenedBarcode + " is a package and cannot be accepted by this function",  "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
       DoFormState(FormStates.ItemNotFoundAskBarcode);
       return;
      }
     }

     // With no quantity prompt, or in PriceChange, one unit is recorded straight away. "1" always
     // parses, so the false branch only matters if the validation rules change.
     if ((!Defines.OptionsRec.PromptForQty) || (TheFunc == Defines.Func.PriceChange))          
     {
      textBoxQty.Text = "1";
      if (AddUpdateRecord() == false) return;
      labelQty.Text = textBoxQty.Text;
      DoFormState(FormStates.ItemFoundAskBarcode);
     }
     else
     {
      DoFormState(FormStates.AskQuantity);
     }
    }

  
    /// <summary>
    /// Escape closes the form. F3 and F4 follow the visibility of the price buttons, so the keys
    /// obey the same function and option rules.
    /// </summary>
    private void textBoxBarcode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
     if (e.KeyCode == System.Windows.Forms.Keys.Escape)
     {
      Close();
     }
     if (e.KeyCode == System.Windows.Forms.Keys.F1) BtnEnquiry_Click(sender, e);
     if (e.KeyCode == System.Windows.Forms.Keys.F2) btnDeleteFile_Click(sender, e);
     if (e.KeyCode == System.Windows.Forms.Keys.F3) 
     {
      if (btnChangeCostPriceEx.Visible) DoFormState(FormStates.AskCostPriceEx);
     }
     if (e.KeyCode == System.Windows.Forms.Keys.F4)
     {
      if (btnChangeSellPriceInc.Visible) DoFormState(FormStates.AskSellPriceInc);
     }
     // F5 toggles between the min/max panel and the totals, except where the panel is forced on.
     if (e.KeyCode == System.Windows.Forms.Keys.F5)
     {
      if ((TheFunc == Defines.Func.PriceChange) || (TheFunc == Defines.Func.Labels)) return; // always displayed
      panelMinMax.Visible = !panelMinMax.Visible;
     }

     if (e.KeyCode == System.Windows.Forms.Keys.Return)
     {
      // Return on an empty box does nothing.
      if (textBoxBarcode.Text.Length != 0)
      {
       LookupBarcode(textBoxBarcode.Text, "Unknown");
      }
     }
    }



    /// <summary>
    /// Parsing and then formatting with "{0,9:f3}" rounds to three decimals. For example, "2.34567"
    /// becomes "    2.346", which parses back to 2.346, since double.Parse ignores the padding.
    /// </summary>
    bool AddUpdateRecord()
    // check the qty entered is valid before posting it into the total and or the line items file
    {
     try
     {
      string QtyString = string.Format("{0,9:f3}", double.Parse(textBoxQty.Text)); 
      QtyEntered = double.Parse(QtyString);
     }
     catch
     {  // might not even be a float or int, let alone pass further checks, so first inform user
      beeper1.Beep(700, 400);
	    MessageBox.Show("Invalid Quantity",  "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
	    DoFormState(FormStates.AskQuantity);
	    return false;
     }

     // The original text must be a plain integer. "2" passes, but "2.0" fails int.Parse and is
     // rejected.
     if (ItemJointPLUFile.CurrJointPLURec.AllowFractions == false)
     {
      try                                    // must be an integer value
      {
       int.Parse(textBoxQty.Text);
       QtyEntered = double.Parse(textBoxQty.Text); 
      }
      catch                                  // no it not, so ignore and ask again
      {
        beeper1.Beep(700, 400);
	      MessageBox.Show("Invalid Quantity - Must be an integer value",  "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
	      DoFormState(FormStates.AskQuantity);
	      return false;
      }
     }

     // Each accepted quantity is written as a record with the current PLU barcode, stock id and
     // prices. PriceChange writes no quantity lines.
     if (TheFunc != Defines.Func.PriceChange)
     {
      ItemUserFile.CreateNewRecord(ItemJointPLUFile.CurrJointPLURec.Barcode, ItemJointPLUFile.CurrJointPLURec.StockID, ItemJointPLUFile.CurrJointPLURec.CostPriceExTax, ItemJointPLUFile.CurrJointPLURec.SalePriceIncTax, QtyEntered);
     }
     return true;
    }

    /// <summary>
    /// Escape drops the item without writing anything and returns to an empty screen.
    /// </summary>
    private void textBoxQty_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
     if (e.KeyCode == System.Windows.Forms.Keys.Escape)  // do not record anything and ask another barcode
     {
      DoFormState(FormStates.ClearAll);
      return;
     }
     if (e.KeyCode == System.Windows.Forms.Keys.F1) BtnEnquiry_Click(sender, e);
     if (e.KeyCode == System.Windows.Forms.Keys.F2) btnDeleteFile_Click(sender, e);


     if (e.KeyCode == System.Windows.Forms.Keys.Return)
     {
      if (textBoxQty.Text.Length != 0)
      {
       if (AddUpdateRecord() == false) return;
       // Fractional items show three decimals (2.346) and whole-unit items show none (2).
       if (ItemJointPLUFile.CurrJointPLURec.AllowFractions == true) labelQty.Text = string.Format("{0:f3}", QtyEntered);
       else                                                         labelQty.Text = string.Format("{0:f0}", QtyEntered);
       DoFormState(FormStates.ItemFoundAskBarcode);
      } 
     } 
    }



    /// <summary>
    /// The scanner is live only while the barcode box has focus, so scans during quantity or price
    /// entry are not read.
    /// </summary>
    private void textBoxBarcode_GotFocus(object sender, System.EventArgs e)
    {
     BarcodeScanner.Enable();        
    }

    private void textBoxBarcode_LostFocus(object sender, System.EventArgs e)
    {
     BarcodeScanner.Disable();  
    }


    /// <summary>
    /// Needs two Yes answers, each defaulting to No. The file is closed, deleted and reopened
    /// empty, and a failed reopen closes the form.
    /// </summary>
    private void DeleteCurrentUserFile()
    {
     DialogResult result = MessageBox.Show("This will delete all the items scanned for this " + Defines.GetFuncNameByFunc(TheFunc) + ". Are you sure?",  "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
     if (result == DialogResult.Yes)
     {
      result = MessageBox.Show("Are you Really sure?",  "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
      if (result == DialogResult.Yes)
      {
       ItemUserFile.Close();
       ItemUserFile.Delete();
       if (ItemUserFile.Open() == false)
       {
        MessageBox.Show("Failed to Reopen " + this.Text + " File", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        Close();        
        return;
       } 
       DoFormState(FormStates.ClearAll);
      }
     }
     // Focus goes back to whichever input is enabled, so a cancelled delete resumes where the user
     // was.
     if (textBoxQty.Enabled == true) textBoxQty.Focus();
     else textBoxBarcode.Focus();
    } 
 


    /// <summary>
    /// The null check covers the no-user-file mode, which F1 can still reach. It always ends in
    /// ClearAll, so any pending quantity entry is discarded.
    /// </summary>
    private void BtnEnquiry_Click(object sender, System.EventArgs e)
    {
     if (ItemUserFile == null) return;

     if (ItemUserFile.RecordCount == 0)
     {
      beeper1.Beep(700, 400);
      MessageBox.Show("No items on file",  "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
     }
     else
     {
      BarcodeScanner.GoodRead -= new GoodReadEventHandler(BarcodeScanner_GoodRead);  // disable barcode events
      kbdStatusLabel1.Stop();

      FormEnquiry form = new FormEnquiry(TheFunc, ItemJointPLUFile, ItemUserFile, BarcodeScanner);
      form.ShowDialog();
      form.Dispose();

      kbdStatusLabel1.AlphaModeOff();
      kbdStatusLabel1.Start();

      BarcodeScanner.GoodRead += new GoodReadEventHandler(BarcodeScanner_GoodRead);  // enable barcode events
     }
     DoFormState(FormStates.ClearAll);
    }


    private void btnDeleteFile_Click(object sender, System.EventArgs e)
    {
     if (ItemUserFile == null) return;
     DeleteCurrentUserFile();
    }


    private void buttonClose_Click(object sender, System.EventArgs e)
    {
     Close();
    }


    /// <summary>
    /// Return is marked handled at key-press level so the character is not processed further; the
    /// actual work is done in KeyDown.
    /// </summary>
    private void textBoxBarcode_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
     if (e.KeyChar == '\r') e.Handled = true;
    }


    private void textBoxQty_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
     if (e.KeyChar == '\r') e.Handled = true;
    }


    /// <summary>
    /// Puts the scanned text in the box for display and looks it up with the symbology reported by
    /// the scanner.
    /// </summary>
    public void BarcodeScanner_GoodRead(Object sender, GoodReadEventArgs e)
    {       
     textBoxBarcode.Text = e.TheScanner.BarcodeDataAsText;
     LookupBarcode(e.TheScanner.BarcodeDataAsText, e.TheScanner.BarcodeTypeAsText);
    }



    private void btnChangeCostPriceEx_Click(object sender, System.EventArgs e)
    {
     DoFormState(FormStates.AskCostPriceEx);        
    }


    private void textBoxCostPrice_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
     if (e.KeyChar == '\r') e.Handled = true;    
    }



    /// <summary>
    /// PriceChange writes no quantity lines, so a record with quantity 1 and the current prices is
    /// created when none exists for this stock id, giving the price change a user record to update.
    /// </summary>
    private void FindOrCreateUserRecForPriceChange()
    {
     if (ItemUserFile.SeqSearchForFirstStockID(ItemJointPLUFile.CurrJointPLURec.StockID) == false)
     {
      ItemUserFile.CreateNewRecord(ItemJointPLUFile.CurrJointPLURec.Barcode, ItemJointPLUFile.CurrJointPLURec.StockID, ItemJointPLUFile.CurrJointPLURec.CostPriceExTax, ItemJointPLUFile.CurrJointPLURec.SalePriceIncTax, 1);
     }
    }


    /// <summary>
    /// Runs ReadCurrentRecord before parsing; a false there returns without a message and leaves
    /// the state unchanged. The new price is rounded to four decimals, for example 3.14159 becomes
    /// 3.1416, then written to the user record first and the PLU record second.
    /// </summary>
    private bool UpdateCostPriceInPLUAndUserRecord()
    {
     if (TheFunc == Defines.Func.PriceChange)
     {
      FindOrCreateUserRecForPriceChange();
     }

     if (ItemUserFile.ReadCurrentRecord() == false) return false;

     string PriceString;
     double NewPriceEx;
     try
     {
      PriceString = string.Format("{0,10:f4}", double.Parse(textBoxCostPriceEx.Text)); 
      NewPriceEx = double.Parse(PriceString);        
     }
     catch
     {
      MessageBox.Show("Invalid Price",  "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
      DoFormState(FormStates.AskCostPriceEx);
      return false;
     }

     if (ItemUserFile.ChangeCostPriceByStockID(NewPriceEx) == false)       return false;
     if (ItemJointPLUFile.ChangeCostPriceInExistingRecord(NewPriceEx) == false) return false;

     return true;
    }


    /// <summary>
    /// Escape abandons the edit. ItemFoundAskBarcode brings back the buttons and redraws the
    /// unchanged item.
    /// </summary>
    private void textBoxCostPrice_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
     if (e.KeyCode == System.Windows.Forms.Keys.Escape)  // do not record anything and ask for original barcode
     {
      DoFormState(FormStates.ItemFoundAskBarcode);
      return;
     }
     if (e.KeyCode == System.Windows.Forms.Keys.Return)
     {
      if (textBoxCostPriceEx.Text.Length != 0)
      {
       // After success, ItemFoundAskBarcode redraws the item and totals with the new cost.
       if (UpdateCostPriceInPLUAndUserRecord() == false) return;        
       DoFormState(FormStates.ItemFoundAskBarcode);
      } 
     }    
    }

    /// <summary>
    /// Shared by the quantity, cost and sell boxes, so numeric entry starts with alpha mode off.
    /// </summary>
    private void textBoxCostPrice_GotFocus(object sender, System.EventArgs e)
    {
     kbdStatusLabel1.AlphaModeOff();
    }






    private void btnChangeSellPriceInc_Click(object sender, System.EventArgs e)
    {
     DoFormState(FormStates.AskSellPriceInc);        
    }



    /// <summary>
    /// Mirrors the cost update for the incl-tax sell price, rounded to four decimals inside a width
    /// of 12.
    /// </summary>
    private bool UpdateSalePriceInPLUAndUserRecord()
    {
     if (TheFunc == Defines.Func.PriceChange)
     {
      FindOrCreateUserRecForPriceChange();
     }

     if (ItemUserFile.ReadCurrentRecord() == false) return false;

     string PriceString;
     double NewPriceInc;
     try
     {
      PriceString = string.Format("{0,12:f4}", double.Parse(textBoxSellPriceInc.Text)); 
      NewPriceInc = double.Parse(PriceString);        
     }
     catch
     {
      MessageBox.Show("Invalid Price",  "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
      DoFormState(FormStates.AskSellPriceInc);
      return false;
     }

     if (ItemUserFile.ChangeSellPriceByStockID(NewPriceInc) == false)       return false;
     if (ItemJointPLUFile.ChangeSellPriceInExistingRecord(NewPriceInc) == false) return false;

     return true;
    }



    /// <summary>
    /// Escape and Return behave as in the cost price box.
    /// </summary>
    private void textBoxSellPriceInc_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
     if (e.KeyCode == System.Windows.Forms.Keys.Escape)  // do not record anything and ask for original barcode
     {
      DoFormState(FormStates.ItemFoundAskBarcode);
      return;
     }
     if (e.KeyCode == System.Windows.Forms.Keys.Return)
     {
      if (textBoxSellPriceInc.Text.Length != 0)
      {
       if (UpdateSalePriceInPLUAndUserRecord() == false) return;        
       DoFormState(FormStates.ItemFoundAskBarcode);
      } 
     } 
    }



    /// <summary>
    /// The finally block disposes the dialog and resets alpha mode even if the lookup throws. A
    /// cancelled search clears the details through ItemNotFoundAskBarcode.
    /// </summary>
    private void btnSearch_Click(object sender, System.EventArgs e)
    {
     FormSearchForItem form = new FormSearchForItem(ItemJointPLUFile);
     try
     {
      if (form.ShowDialog() == DialogResult.OK)
      {
       textBoxBarcode.Text = form.ItemBarcode;
       LookupBarcode(textBoxBarcode.Text, "Unknown");
      }
      else
      {
       DoFormState(FormStates.ItemNotFoundAskBarcode);
      }
     }
     finally
     {
      form.Dispose();
      kbdStatusLabel1.AlphaModeOff();
     }
    }

  }
}
