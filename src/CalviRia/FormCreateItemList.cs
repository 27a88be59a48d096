/*
 * Builds a list of items in a user file by scanning or typing barcodes and looking each one up in
 * the joint PLU file. Load opens the PLU file, asks for a user file through FormSelectUserFile,
 * opens it and sets the title, closing the form if any of these steps fails. Each barcode, from
 * the scanner's GoodRead event or from Enter in the text box, goes through LookupBarcode.
 * LookupBarcode checks the length, picks a record among duplicates, rejects packages and adds the
 * stock ID unless it is already listed. The GoodRead handler is detached while child forms use the
 * scanner and reattached afterwards. The scanner is enabled only while the barcode box has focus,
 * and a user file left with no records is deleted when the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RenroVik;
using datalogic.device;

namespace CalviRia
{
	public class FormCreateItemList : System.Windows.Forms.Form
	{
		#region Data Members

		/// <summary>
		/// DoFormState takes these states; ClearAll starts the numbering at 1.
		/// </summary>
		private enum FormStates
		{
			ClearAll = 1,
			ItemFoundAskBarcode,
			ItemNotFoundAskBarcode,
			AskQuantity
		}

		/// <summary>
		/// After a successful SearchForBarcode this holds the found item in CurrJointPLURec, which
		/// the later steps of LookupBarcode read.
		/// </summary>
		private JointPLUFile ItemJointPLUFile;
		private UserFile ItemUserFile;
		private LaserScanner BarcodeScanner;
		private Defines.Func TheFunc;
		/// <summary>
		/// Set by GetUserFilename from the chosen file name and read by DoTitle, so DoTitle must
		/// run after it.
		/// </summary>
		private string Identifier;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBoxBarcode;
		private System.Windows.Forms.Label labelBarcode;
		private System.Windows.Forms.Label labelCost;
		private System.Windows.Forms.Label labelCostLabel;
		private System.Windows.Forms.Label labelSellLabel;
		private System.Windows.Forms.Label labelSell;
		private System.Windows.Forms.Label labelSOHLabel;
		private System.Windows.Forms.Label labelSOH;
		internal System.Windows.Forms.Button BtnEnquiry;
		internal System.Windows.Forms.Button btnDeleteFile;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonClose;
		private datalogic.device.Beeper beeper1;
		private System.Windows.Forms.Label labelDesc;
		private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;
		private System.Windows.Forms.Label labelSalesOrderQty;
		private System.Windows.Forms.Label labelLaybyQty;
		private System.Windows.Forms.Label labelSalesOrderQtyLabel;
		private System.Windows.Forms.Label labelLaybyQtyLabel;

		#endregion

		#region Constructor / Destructor

		/// <summary>
		/// The Title given here shows only until Load calls DoTitle. The scanner comes from the
		/// caller, and its GoodRead handler is attached in Load rather than here.
		/// </summary>
		public FormCreateItemList(Defines.Func FuncType, LaserScanner TheScanner, string Title, Color BackgroundColor)
		{
			InitializeComponent();
			this.labelTitle.Text = Title;
			TheFunc = FuncType;
			this.BackColor = BackgroundColor;
			BarcodeScanner = TheScanner;
		}

		#endregion

		#region Private Functions

		/// <summary>
		/// Only Promotion gives a real title; every other function shows the error text.
		/// </summary>
		private void DoTitle()
		{
			switch (TheFunc)
			{
				case Defines.Func.Promotion: this.labelTitle.Text = "Promo " + Identifier; break;
				default: this.labelTitle.Text = "Error - Unknown Function"; break;
			}
		}

		/// <summary>
		/// The handler is detached before the child form opens and reattached only after it is
		/// disposed, so a scan made in the selection form is never also looked up here. Load treats
		/// an empty returned name as no file chosen.
		/// </summary>
		private string GetUserFilename(Defines.Func CurrFunc)
		{
			// Turn off the normal laserscanner goodread event handler, because the scanner is used by formSelectUserFilename.
			BarcodeScanner.GoodRead -= new GoodReadEventHandler(BarcodeScanner_GoodRead);
			// The keyboard status label is stopped while the child form is up, then restarted with
			// alpha mode off.
			kbdStatusLabel1.Stop();
			string UserFilename;
			FormSelectUserFile Form = new FormSelectUserFile(BarcodeScanner);
			UserFilename = Form.GetUserFilename(CurrFunc);
			// Extract the identifier (promo number, etc), because it is needed to form the title.
			Identifier = Form.GetIdentifierFromFilename(UserFilename,TheFunc);			
			Form.Dispose();
			kbdStatusLabel1.AlphaModeOff();
			kbdStatusLabel1.Start();
			BarcodeScanner.GoodRead += new GoodReadEventHandler(BarcodeScanner_GoodRead);
			return UserFilename;
		}
		#endregion

		#region Control Event Handlers

		/// <summary>
		/// The PLU file is opened before the user is asked for a file, so a failed open closes the
		/// form without prompting. Each failure path closes whatever was already opened, and the
		/// Closed handler null-checks both files because either may never have been created.
		/// </summary>
		private void FormCreateItemList_Load(object sender, System.EventArgs e)
		{
			BarcodeScanner.GoodRead += new GoodReadEventHandler(BarcodeScanner_GoodRead);
			kbdStatusLabel1.AlphaModeOff();
			kbdStatusLabel1.Start();

			ItemJointPLUFile = new JointPLUFile(Defines.OptionsRec.AllowCreateItemsNOF);
			if(!ItemJointPLUFile.Open())	
			{
				this.Close();
				return;
			}
		
			string UserFilename = GetUserFilename(this.TheFunc);
			if (UserFilename.Length == 0)
			{
				ItemJointPLUFile.Close();
				this.Close();
				return;
			}
			ItemUserFile = new UserFile(UserFilename);
			if (!ItemUserFile.Open())
			{
				ItemJointPLUFile.Close();
				this.Close();
				return;
			}
			DoTitle();

			#region Decide which fields to show

			// The layby and sales order fields follow the ShowSOH option, not options of their
			// own.
			this.labelCostLabel.Visible		= Defines.OptionsRec.ShowCostPrice;
			this.labelCost.Visible			= Defines.OptionsRec.ShowCostPrice;
			this.labelSellLabel.Visible		= Defines.OptionsRec.ShowSellPrice;
			this.labelSell.Visible			= Defines.OptionsRec.ShowSellPrice;
			this.labelSOHLabel.Visible		= Defines.OptionsRec.ShowSOH;
			this.labelSOH.Visible			= Defines.OptionsRec.ShowSOH;
			this.labelLaybyQty.Visible		= Defines.OptionsRec.ShowSOH;
			this.labelLaybyQtyLabel.Visible = Defines.OptionsRec.ShowSOH;
			this.labelSalesOrderQty.Visible			 = Defines.OptionsRec.ShowSOH;
			this.labelSalesOrderQtyLabel.Visible = Defines.OptionsRec.ShowSOH;

			#endregion

			// Starts with empty details and a focused barcode box, which enables the scanner
			// through GotFocus.
			DoFormState(FormStates.ClearAll);
		}

		/// <summary>
		/// Deleting a user file with no records means an abandoned list leaves no file behind; the
		/// record count is checked before Close.
		/// </summary>
		private void FormCreateItemList_Closed(object sender, System.EventArgs e)
		{
			if (ItemJointPLUFile != null)
				ItemJointPLUFile.Close();
			if ((ItemUserFile != null) && (ItemUserFile.RecordCount == 0))
				ItemUserFile.Delete();
			if (ItemUserFile != null)
				ItemUserFile.Close();
			BarcodeScanner.Disable();
			BarcodeScanner.GoodRead -= new GoodReadEventHandler(BarcodeScanner_GoodRead);

			kbdStatusLabel1.Stop();
		}

		private void ClearItemDetails()
		{
			labelBarcode.Text			= "";
			labelDesc.Text			= "";
			labelCost.Text			= "";
			labelSell.Text			= "";
			labelSOH.Text			= "";
			labelLaybyQty.Text		= "";
			labelSalesOrderQty.Text	= "";
		}

		private void DisplayItemDetails()
		{
			labelBarcode.Text		= ItemJointPLUFile.GetBarcodeString();
			labelDesc.Text		= ItemJointPLUFile.GetDescString();
			labelCost.Text		= ItemJointPLUFile.GetCostPriceExString(true);
			labelSell.Text		= ItemJointPLUFile.GetSalePriceIncString(true);
			labelSOH.Text		= ItemJointPLUFile.GetSOHString();
			labelLaybyQty.Text  = ItemJointPLUFile.GetLaybyQtyString();
			labelSalesOrderQty.Text	 = ItemJointPLUFile.GetSOQtyString();
		}

		/// <summary>
		/// Every handled state clears the barcode box and refocuses it, and so re-enables the
		/// scanner; the states differ only in showing or clearing the item details.
		/// </summary>
		private void DoFormState(FormStates State)
		{
			switch (State)
			{
				case FormStates.ClearAll:
					ClearItemDetails();
					// ReadyForScan
					textBoxBarcode.Enabled = true;
					textBoxBarcode.Text = "";
					textBoxBarcode.Focus();
					break;
				case FormStates.ItemFoundAskBarcode:
					DisplayItemDetails();
					// ReadyForScan
					textBoxBarcode.Enabled = true;
					textBoxBarcode.Text = "";
					textBoxBarcode.Focus();
					break;
				case FormStates.ItemNotFoundAskBarcode:
					ClearItemDetails();
					// Ask for another Scan
					textBoxBarcode.Enabled = true;
					textBoxBarcode.Text = "";
					textBoxBarcode.Focus();
					break;
			}
		}

		/// <summary>
		/// Symbology is the scanner's barcode type, or "Unknown" for typed input. Every failure
		/// beeps, shows a message and returns to a cleared, ready state.
		/// </summary>
		private void LookupBarcode(string barcodestr, string symbology)
		{
			if (barcodestr.Length > Defines.BARCODELEN)
			{
				beeper1.Beep(700, 400);
				System.Windows.Forms.MessageBox.Show("The barcode is too long. It must be a maximum of 15 characters)","Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				DoFormState(FormStates.ItemNotFoundAskBarcode);
				return;
			}

			// The manipulated string, not the raw input, is used for the search, the duplicate
			// check and the messages.
			string manipstr = ItemJointPLUFile.ManipulateBarcode(barcodestr, symbology);

			if (!ItemJointPLUFile.SearchForBarcode(manipstr))
			{
				beeper1.Beep(700, 400);
				// The bars around the barcode make leading or trailing spaces visible in the
				// message.
				System.Windows.Forms.MessageBox.Show("Item not on file\n\n|"+manipstr+"|", "Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				DoFormState(FormStates.ItemNotFoundAskBarcode);
				return;
			}
			
			// Defensive if for duplicate barcodes
			if (ItemJointPLUFile.CheckForDuplicates(manipstr))
			{
				// Warning beep for the duplicates
				beeper1.Beep(500, 1000);
                // The dialog is given the PLU file, and the package check and AddUpdateRecord
                // below read CurrJointPLURec after it closes.
                FormSelectFromDuplicates Form2 = new FormSelectFromDuplicates(ItemJointPLUFile);
                Form2.ShowDialog();
				Form2.Dispose();
			}

			// Cannot add packages to the list
			if (ItemJointPLUFile.CurrJointPLURec.Package)
			{
				beeper1.Beep(700, 400);
				System.Windows.Forms.MessageBox.Show("Item with barcode "+manipstr+" is a package and cannot be added to a promotion", "Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				DoFormState(FormStates.ItemNotFoundAskBarcode);
				return;
			}

			// If the item doenst already exit, add it
			if (!AddUpdateRecord())
				return;
			
			// Shows the details even when AddUpdateRecord found the item already listed.
			DoFormState(FormStates.ItemFoundAskBarcode);
		}
		/// <summary>
		/// Each key is tested independently. Enter with an empty box does nothing.
		/// </summary>
		private void textBoxBarcode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
				this.Close();
			if (e.KeyCode == System.Windows.Forms.Keys.F1)
				BtnEnquiry_Click(sender, e);
			if (e.KeyCode == System.Windows.Forms.Keys.F2)
				btnDeleteFile_Click(sender, e);
			if (e.KeyCode == System.Windows.Forms.Keys.Enter)
				if (textBoxBarcode.Text.Length > 0)
					LookupBarcode(textBoxBarcode.Text, "Unknown");
		}

		/// <summary>
		/// Uniqueness is by stock ID, not barcode, so two barcodes of the same item count as
		/// already scanned. A new record takes the barcode, stock ID, cost ex tax and sale price
		/// inc tax, with a quantity of 1. Both branches return true.
		/// </summary>
		private bool AddUpdateRecord()
		{
			// Create or Append to the records
			if (ItemUserFile.SeqSearchForFirstStockID(ItemJointPLUFile.CurrJointPLURec.StockID))
			{
				beeper1.Beep(700, 400);
				System.Windows.Forms.MessageBox.Show("Item has already been scanned", "Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			else
				ItemUserFile.CreateNewRecord(ItemJointPLUFile.CurrJointPLURec.Barcode, ItemJointPLUFile.CurrJointPLURec.StockID,
				ItemJointPLUFile.CurrJointPLURec.CostPriceExTax, ItemJointPLUFile.CurrJointPLURec.SalePriceIncTax,1);
			return true;
		}

		#endregion

		#region Scanner Event Handlers

		public void BarcodeScanner_GoodRead(object sender, GoodReadEventArgs e)
		{
			// The text shown here is cleared again by DoFormState once the lookup ends.
			this.textBoxBarcode.Text = e.TheScanner.BarcodeDataAsText;
			LookupBarcode(e.TheScanner.BarcodeDataAsText, e.TheScanner.BarcodeTypeAsText);
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxBarcode = new System.Windows.Forms.TextBox();
			this.labelBarcode = new System.Windows.Forms.Label();
			this.labelCost = new System.Windows.Forms.Label();
			this.labelCostLabel = new System.Windows.Forms.Label();
			this.labelSellLabel = new System.Windows.Forms.Label();
			this.labelSell = new System.Windows.Forms.Label();
			this.labelSOHLabel = new System.Windows.Forms.Label();
			this.labelSOH = new System.Windows.Forms.Label();
			this.BtnEnquiry = new System.Windows.Forms.Button();
			this.btnDeleteFile = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelTitle = new System.Windows.Forms.Label();
			this.beeper1 = new datalogic.device.Beeper();
			this.labelDesc = new System.Windows.Forms.Label();
			this.labelSalesOrderQty = new System.Windows.Forms.Label();
			this.labelLaybyQty = new System.Windows.Forms.Label();
			this.labelSalesOrderQtyLabel = new System.Windows.Forms.Label();
			this.labelLaybyQtyLabel = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxBarcode
			// 
			this.textBoxBarcode.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.textBoxBarcode.Location = new System.Drawing.Point(3, 27);
			this.textBoxBarcode.MaxLength = 15;
			this.textBoxBarcode.Name = "textBoxBarcode";
			this.textBoxBarcode.Size = new System.Drawing.Size(234, 29);
			this.textBoxBarcode.TabIndex = 1;
			this.textBoxBarcode.Text = "textBoxBarcode";
			this.textBoxBarcode.GotFocus += new System.EventHandler(this.textBoxBarcode_GotFocus);
			this.textBoxBarcode.LostFocus += new System.EventHandler(this.textBoxBarcode_LostFocus);
			this.textBoxBarcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxBarcode_KeyDown);
			this.textBoxBarcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxBarcode_KeyPress);
			// 
			// labelBarcode
			// 
			this.labelBarcode.BackColor = System.Drawing.SystemColors.ControlLight;
			this.labelBarcode.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.labelBarcode.Location = new System.Drawing.Point(3, 97);
			this.labelBarcode.Name = "labelBarcode";
			this.labelBarcode.Size = new System.Drawing.Size(234, 20);
			this.labelBarcode.Text = "labelBarcode";
			// 
			// labelCost
			// 
			this.labelCost.BackColor = System.Drawing.SystemColors.ControlLight;
			this.labelCost.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.labelCost.Location = new System.Drawing.Point(128, 188);
			this.labelCost.Name = "labelCost";
			this.labelCost.Size = new System.Drawing.Size(109, 20);
			this.labelCost.Text = "labelCost";
			this.labelCost.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelCostLabel
			// 
			this.labelCostLabel.Location = new System.Drawing.Point(59, 188);
			this.labelCostLabel.Name = "labelCostLabel";
			this.labelCostLabel.Size = new System.Drawing.Size(66, 20);
			this.labelCostLabel.Text = "Cost Ex";
			this.labelCostLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelSellLabel
			// 
			this.labelSellLabel.Location = new System.Drawing.Point(59, 168);
			this.labelSellLabel.Name = "labelSellLabel";
			this.labelSellLabel.Size = new System.Drawing.Size(66, 20);
			this.labelSellLabel.Text = "Sell Inc";
			this.labelSellLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelSell
			// 
			this.labelSell.BackColor = System.Drawing.SystemColors.ControlLight;
			this.labelSell.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.labelSell.Location = new System.Drawing.Point(128, 165);
			this.labelSell.Name = "labelSell";
			this.labelSell.Size = new System.Drawing.Size(109, 20);
			this.labelSell.Text = "labelSell";
			this.labelSell.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelSOHLabel
			// 
			this.labelSOHLabel.Location = new System.Drawing.Point(59, 216);
			this.labelSOHLabel.Name = "labelSOHLabel";
			this.labelSOHLabel.Size = new System.Drawing.Size(66, 20);
			this.labelSOHLabel.Text = "In Stock";
			this.labelSOHLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelSOH
			// 
			this.labelSOH.BackColor = System.Drawing.SystemColors.ControlLight;
			this.labelSOH.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.labelSOH.Location = new System.Drawing.Point(128, 215);
			this.labelSOH.Name = "labelSOH";
			this.labelSOH.Size = new System.Drawing.Size(109, 20);
			this.labelSOH.Text = "labelSOH";
			this.labelSOH.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// BtnEnquiry
			// 
			this.BtnEnquiry.Location = new System.Drawing.Point(3, 284);
			this.BtnEnquiry.Name = "BtnEnquiry";
			this.BtnEnquiry.Size = new System.Drawing.Size(109, 32);
			this.BtnEnquiry.TabIndex = 17;
			this.BtnEnquiry.Text = "F1  Enquiry";
			this.BtnEnquiry.Click += new System.EventHandler(this.BtnEnquiry_Click);
			// 
			// btnDeleteFile
			// 
			this.btnDeleteFile.Location = new System.Drawing.Point(128, 284);
			this.btnDeleteFile.Name = "btnDeleteFile";
			this.btnDeleteFile.Size = new System.Drawing.Size(109, 32);
			this.btnDeleteFile.TabIndex = 18;
			this.btnDeleteFile.Text = "F2  Delete All";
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
			this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.Falcon4410;
			this.kbdStatusLabel1.Text = " xxx";
			this.kbdStatusLabel1.TimerIntervalMS = 300;
			// 
			// buttonClose
			// 
			this.buttonClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.buttonClose.Location = new System.Drawing.Point(219, 2);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(21, 20);
			this.buttonClose.TabIndex = 1;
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
			// labelDesc
			// 
			this.labelDesc.BackColor = System.Drawing.SystemColors.ControlLight;
			this.labelDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.labelDesc.Location = new System.Drawing.Point(3, 121);
			this.labelDesc.Name = "labelDesc";
			this.labelDesc.Size = new System.Drawing.Size(234, 41);
			this.labelDesc.Text = "labelDesc";
			// 
			// labelSalesOrderQty
			// 
			this.labelSalesOrderQty.BackColor = System.Drawing.SystemColors.ControlLight;
			this.labelSalesOrderQty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.labelSalesOrderQty.Location = new System.Drawing.Point(128, 261);
			this.labelSalesOrderQty.Name = "labelSalesOrderQty";
			this.labelSalesOrderQty.Size = new System.Drawing.Size(109, 20);
			this.labelSalesOrderQty.Text = "labelSalesOrderQty";
			this.labelSalesOrderQty.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelLaybyQty
			// 
			this.labelLaybyQty.BackColor = System.Drawing.SystemColors.ControlLight;
			this.labelLaybyQty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.labelLaybyQty.Location = new System.Drawing.Point(128, 238);
			this.labelLaybyQty.Name = "labelLaybyQty";
			this.labelLaybyQty.Size = new System.Drawing.Size(109, 20);
			this.labelLaybyQty.Text = "labelLaybyQty";
			this.labelLaybyQty.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelSalesOrderQtyLabel
			// 
			this.labelSalesOrderQtyLabel.Location = new System.Drawing.Point(62, 263);
			this.labelSalesOrderQtyLabel.Name = "labelSalesOrderQtyLabel";
			this.labelSalesOrderQtyLabel.Size = new System.Drawing.Size(63, 20);
			this.labelSalesOrderQtyLabel.Text = "Sales Ord";
			this.labelSalesOrderQtyLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelLaybyQtyLabel
			// 
			this.labelLaybyQtyLabel.Location = new System.Drawing.Point(85, 239);
			this.labelLaybyQtyLabel.Name = "labelLaybyQtyLabel";
			this.labelLaybyQtyLabel.Size = new System.Drawing.Size(40, 20);
			this.labelLaybyQtyLabel.Text = "Layby";
			this.labelLaybyQtyLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// FormCreateItemList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.labelSalesOrderQty);
			this.Controls.Add(this.labelLaybyQty);
			this.Controls.Add(this.labelSalesOrderQtyLabel);
			this.Controls.Add(this.labelLaybyQtyLabel);
			this.Controls.Add(this.labelDesc);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnDeleteFile);
			this.Controls.Add(this.BtnEnquiry);
			this.Controls.Add(this.labelSOHLabel);
			this.Controls.Add(this.labelSOH);
			this.Controls.Add(this.labelSellLabel);
			this.Controls.Add(this.labelSell);
			this.Controls.Add(this.labelCostLabel);
			this.Controls.Add(this.labelCost);
			this.Controls.Add(this.labelBarcode);
			this.Controls.Add(this.textBoxBarcode);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;

			this.Name = "FormCreateItemList";
			this.Load += new System.EventHandler(this.FormCreateItemList_Load);
			this.Closed += new System.EventHandler(this.FormCreateItemList_Closed);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region UI Event Handlers

		/// <summary>
		/// Needs at least one record. FormEnquiryNoQty gets the scanner, so the GoodRead handler
		/// here is detached for as long as it is open. The form ends in ClearAll in both cases.
		/// </summary>
		private void BtnEnquiry_Click(object sender, System.EventArgs e)
		{
			if (ItemUserFile.RecordCount == 0)
			{
				beeper1.Beep(700, 400);
				System.Windows.Forms.MessageBox.Show("No items on file","Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			else
			{
				// Turn off the normal laserscanner goodread event handler, because the scanner is used by the form.
				BarcodeScanner.GoodRead -= new GoodReadEventHandler(BarcodeScanner_GoodRead);
				kbdStatusLabel1.Stop();
				FormEnquiryNoQty Form = new FormEnquiryNoQty(ItemJointPLUFile, ItemUserFile, BarcodeScanner);
				Form.ShowDialog();
				Form.Dispose();
				kbdStatusLabel1.AlphaModeOff();
				kbdStatusLabel1.Start();
				BarcodeScanner.GoodRead += new GoodReadEventHandler(BarcodeScanner_GoodRead);
			}
			DoFormState(FormStates.ClearAll);
		}

		private void btnDeleteFile_Click(object sender, System.EventArgs e)
		{
			DeleteCurrentUserFile();
		}

		/// <summary>
		/// Needs two Yes answers, each defaulting to No through Button2. The file is closed,
		/// deleted and reopened under the same name to give an empty list; if the reopen fails, the
		/// form closes.
		/// </summary>
		private void DeleteCurrentUserFile()
		{
			System.Windows.Forms.DialogResult Result;
			Result = MessageBox.Show("This will delete all the items scanned for this "+Defines.GetFuncNameByFunc(TheFunc)+". Are you sure?","Question",MessageBoxButtons.YesNo,MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			if (Result == System.Windows.Forms.DialogResult.Yes)
			{
				Result = MessageBox.Show("Are you Really sure?","Question",MessageBoxButtons.YesNo,MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (Result == System.Windows.Forms.DialogResult.Yes)
				{
					ItemUserFile.Close();
					ItemUserFile.Delete();
					if (!ItemUserFile.Open())
					{
						System.Windows.Forms.MessageBox.Show("Failed to Reopen "+this.Text+" File", "Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
						this.Close();
						return;
					}
					DoFormState( FormStates.ClearAll);
				}
			}
			// Returning focus to the barcode box re-enables the scanner through GotFocus.
			textBoxBarcode.Focus();
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#endregion

		#region Events
		/// <summary>
		/// Pairs with LostFocus so that scans are taken only while the barcode box has focus.
		/// </summary>
		private void textBoxBarcode_GotFocus(object sender, System.EventArgs e)
		{
			BarcodeScanner.Enable();
		}

		private void textBoxBarcode_LostFocus(object sender, System.EventArgs e)
		{
			BarcodeScanner.Disable();
		}
		#endregion

		// Just to stop the beep sound when pressing enter as this form is used with ReturnSuffixList
		private void textBoxBarcode_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)13)
			{
				e.Handled = true;
			}
		}
		
		private void textBoxQty_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)13)
			{
				e.Handled = true;
			}
		}
	}
}
