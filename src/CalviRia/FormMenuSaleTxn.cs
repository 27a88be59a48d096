/*
 * Shows one line of a sales transaction and lets the user choose an action for it: change its
 * quantity, override its price or delete it. An action is chosen by clicking its button, pressing
 * Enter on a focused button, or typing 1, 2 or 3; this sets MenuOption and closes the form. Escape
 * and the X button close the form without changing MenuOption, so it stays None. The caller passes
 * the transaction and item index to the constructor, shows the form, and reads MenuOption after it
 * closes. The keyboard status label runs from Load until Closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalviRia
{
	public class FormMenuSaleTxn : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button btnMenuItem1;
		private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Button btnMenuItem2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnMenuItem3;
        private System.Windows.Forms.Button buttonClose;
        private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;
        private Label labelQty;
        private Label labelSell;
        private Label labelBarcode;
        private Label labelDesc;
        private Label labelQuantityLabel2;
        private Label labelSellLabel;
        private Label labelActSell;
        private Label labelActSellLabel;
        private Label labelExtension;
        private Label label5;
		private LaserScanner BarcodeScanner;
        private SalesTransaction TheSalesTxn;
        /// <summary>
        /// Position of the shown item within TheSalesTxn; every item getter in ShowCurrItemDetails
        /// is called with it.
        /// </summary>
        private int TheSalesTxnIndex;

        /// <summary>
        /// The caller reads this after the form closes to learn which action was chosen.
        /// </summary>
        public Defines.SalesTxnMenuOption MenuOption;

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
            this.labelQty = new System.Windows.Forms.Label();
            this.labelSell = new System.Windows.Forms.Label();
            this.labelBarcode = new System.Windows.Forms.Label();
            this.labelDesc = new System.Windows.Forms.Label();
            this.labelQuantityLabel2 = new System.Windows.Forms.Label();
            this.labelSellLabel = new System.Windows.Forms.Label();
            this.labelActSell = new System.Windows.Forms.Label();
            this.labelActSellLabel = new System.Windows.Forms.Label();
            this.labelExtension = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnMenuItem1
            // 
            this.btnMenuItem1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnMenuItem1.Location = new System.Drawing.Point(39, 190);
            this.btnMenuItem1.Name = "btnMenuItem1";
            this.btnMenuItem1.Size = new System.Drawing.Size(188, 36);
            this.btnMenuItem1.TabIndex = 0;
            this.btnMenuItem1.Text = "Change Quantity";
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
            this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.DEFAULT;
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
            this.labelTitle.Text = "Sale Txn Menu";
            // 
            // btnMenuItem2
            // 
            this.btnMenuItem2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnMenuItem2.Location = new System.Drawing.Point(39, 232);
            this.btnMenuItem2.Name = "btnMenuItem2";
            this.btnMenuItem2.Size = new System.Drawing.Size(188, 36);
            this.btnMenuItem2.TabIndex = 1;
            this.btnMenuItem2.Text = "Price Override";
            this.btnMenuItem2.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem2.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem2.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(18, 236);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 28);
            this.label2.Text = "2";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(18, 194);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 28);
            this.label1.Text = "1";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(18, 278);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 28);
            this.label3.Text = "3";
            // 
            // btnMenuItem3
            // 
            this.btnMenuItem3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnMenuItem3.Location = new System.Drawing.Point(39, 274);
            this.btnMenuItem3.Name = "btnMenuItem3";
            this.btnMenuItem3.Size = new System.Drawing.Size(188, 36);
            this.btnMenuItem3.TabIndex = 4;
            this.btnMenuItem3.Text = "Delete Item";
            this.btnMenuItem3.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem3.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem3.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // labelQty
            // 
            this.labelQty.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelQty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelQty.Location = new System.Drawing.Point(140, 92);
            this.labelQty.Name = "labelQty";
            this.labelQty.Size = new System.Drawing.Size(97, 20);
            this.labelQty.Text = "labelQty";
            this.labelQty.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSell
            // 
            this.labelSell.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSell.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelSell.Location = new System.Drawing.Point(140, 114);
            this.labelSell.Name = "labelSell";
            this.labelSell.Size = new System.Drawing.Size(97, 20);
            this.labelSell.Text = "labelSell";
            this.labelSell.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelBarcode
            // 
            this.labelBarcode.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelBarcode.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelBarcode.Location = new System.Drawing.Point(3, 27);
            this.labelBarcode.Name = "labelBarcode";
            this.labelBarcode.Size = new System.Drawing.Size(234, 20);
            this.labelBarcode.Text = "labelBarcode";
            // 
            // labelDesc
            // 
            this.labelDesc.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelDesc.Location = new System.Drawing.Point(3, 49);
            this.labelDesc.Name = "labelDesc";
            this.labelDesc.Size = new System.Drawing.Size(234, 41);
            this.labelDesc.Text = "labelDesc";
            // 
            // labelQuantityLabel2
            // 
            this.labelQuantityLabel2.Location = new System.Drawing.Point(101, 94);
            this.labelQuantityLabel2.Name = "labelQuantityLabel2";
            this.labelQuantityLabel2.Size = new System.Drawing.Size(39, 20);
            this.labelQuantityLabel2.Text = "Qty";
            this.labelQuantityLabel2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSellLabel
            // 
            this.labelSellLabel.Location = new System.Drawing.Point(39, 116);
            this.labelSellLabel.Name = "labelSellLabel";
            this.labelSellLabel.Size = new System.Drawing.Size(101, 20);
            this.labelSellLabel.Text = "Sell Inc";
            this.labelSellLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelActSell
            // 
            this.labelActSell.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelActSell.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelActSell.Location = new System.Drawing.Point(140, 136);
            this.labelActSell.Name = "labelActSell";
            this.labelActSell.Size = new System.Drawing.Size(97, 20);
            this.labelActSell.Text = "labelActSell";
            this.labelActSell.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelActSellLabel
            // 
            this.labelActSellLabel.Location = new System.Drawing.Point(30, 138);
            this.labelActSellLabel.Name = "labelActSellLabel";
            this.labelActSellLabel.Size = new System.Drawing.Size(110, 20);
            this.labelActSellLabel.Text = "Override Sell Inc";
            this.labelActSellLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelExtension
            // 
            this.labelExtension.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelExtension.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelExtension.Location = new System.Drawing.Point(140, 158);
            this.labelExtension.Name = "labelExtension";
            this.labelExtension.Size = new System.Drawing.Size(97, 20);
            this.labelExtension.Text = "labelExtension";
            this.labelExtension.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(30, 160);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 20);
            this.label5.Text = "Extension";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FormMenuSaleTxn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightGreen;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.labelExtension);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.labelActSell);
            this.Controls.Add(this.labelActSellLabel);
            this.Controls.Add(this.labelQty);
            this.Controls.Add(this.labelSell);
            this.Controls.Add(this.labelBarcode);
            this.Controls.Add(this.labelDesc);
            this.Controls.Add(this.labelQuantityLabel2);
            this.Controls.Add(this.labelSellLabel);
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
            this.Name = "FormMenuSaleTxn";
            this.Load += new System.EventHandler(this.FormMenu_Load);
            this.Closed += new System.EventHandler(this.FormMenu_Closed);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormMenu_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMenu_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

        public FormMenuSaleTxn(LaserScanner	TheScanner, SalesTransaction TheCurrSalesTxn,
                               int TheCurrItemIndex)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			BarcodeScanner = TheScanner;

            TheSalesTxn = TheCurrSalesTxn;
            TheSalesTxnIndex = TheCurrItemIndex;

            // Starting at None means closing through Escape or the X button reports that no action
            // was chosen.
            MenuOption = Defines.SalesTxnMenuOption.None;
		}

        private void DoMenuItem1()
        {
            // The option is set before Close so that it is already stored when the caller regains
            // control.
            MenuOption = Defines.SalesTxnMenuOption.ChangeQty;

            this.Close();
        }

        private void DoMenuItem2()
        {
            MenuOption = Defines.SalesTxnMenuOption.PriceOverride;

            this.Close();
        }

        private void DoMenuItem3()
        {
            MenuOption = Defines.SalesTxnMenuOption.DeleteItem;

            this.Close();
        }

        private void DoMenuItem4()
        {
        }

        private void DoMenuItem5()
        {
        }

        /// <summary>
        /// All three buttons share this Click handler, and sender decides the action. A sender that
        /// is none of the three does nothing.
        /// </summary>
        private void btnMenuItem1_Click(object sender, System.EventArgs e)
        {
            if (sender == btnMenuItem1)
            {
                DoMenuItem1();
            }
            else if (sender == btnMenuItem2)
            {
                DoMenuItem2();
            }
            else if (sender == btnMenuItem3)
            {
                DoMenuItem3();
            }
        }

        /// <summary>
        /// Enter on the focused button acts like a click; other keys pass through unhandled.
        /// </summary>
        private void btnMenuItem1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                if (sender == btnMenuItem1)
                {
                    DoMenuItem1();
                }
                else if (sender == btnMenuItem2)
                {
                    DoMenuItem2();
                }
                else if (sender == btnMenuItem3)
                {
                    DoMenuItem3();
                }
            }
        }

        /// <summary>
        /// KeyPreview is true, so the form receives the digit before the focused control does.
        /// Focus is moved to the matching button, and DoEvents lets its GotFocus highlight paint
        /// before the form closes.
        /// </summary>
        private void FormMenu_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '1')
            {
                btnMenuItem1.Focus();
                Application.DoEvents();

                DoMenuItem1();
            }
            else if (e.KeyChar == '2')
            {
                btnMenuItem2.Focus();
                Application.DoEvents();

                DoMenuItem2();
            }
            else if (e.KeyChar == '3')
            {
                btnMenuItem3.Focus();
                Application.DoEvents();

                DoMenuItem3();
            }
        }

        /// <summary>
        /// Escape leaves MenuOption at its current value, which is None unless an action already
        /// set it.
        /// </summary>
        private void FormMenu_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                this.Close();
            }
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// All three buttons share this handler and the LostFocus one, so only the focused button
        /// is shown in blue.
        /// </summary>
        private void btnMenuItem1_GotFocus(object sender, System.EventArgs e)
        {
            ((Button) sender).ForeColor = System.Drawing.Color.Blue;
        }

        private void btnMenuItem1_LostFocus(object sender, System.EventArgs e)
        {
            ((Button) sender).ForeColor = System.Drawing.SystemColors.ControlText;
        }

        /// <summary>
        /// Fills every label from TheSalesTxn for the current index.
        /// </summary>
        private void ShowCurrItemDetails()
        {
            labelBarcode.Text = TheSalesTxn.GetItemBarcodeStr(TheSalesTxnIndex);
            labelDesc.Text = TheSalesTxn.GetItemDescriptionStr(TheSalesTxnIndex);
            labelQty.Text = TheSalesTxn.GetItemQuantityStr(TheSalesTxnIndex);
            labelSell.Text = TheSalesTxn.GetItemSellPriceStr(TheSalesTxnIndex);
            labelActSell.Text = TheSalesTxn.GetItemPrintSellPriceStr(TheSalesTxnIndex);
            labelExtension.Text = TheSalesTxn.GetItemExtensionPriceStr(TheSalesTxnIndex);

            // The two prices are compared as display strings. For example, if both read "4.50",
            // the override row is hidden; if the override reads "3.99", it is shown.
            if (labelSell.Text == labelActSell.Text)
            {
                labelActSellLabel.Visible = false;
                labelActSell.Visible = false;
            }
            else
            {
                labelActSellLabel.Visible = true;
                labelActSell.Visible = true;
            }           
        }

        private void FormMenu_Load(object sender, System.EventArgs e)
        {
            this.kbdStatusLabel1.AlphaModeOff();
            // Started here and stopped in FormMenu_Closed, so it runs only while this form is
            // open.
            this.kbdStatusLabel1.Start();

            // Run on Load because it needs TheSalesTxn and TheSalesTxnIndex, which the constructor
            // stores after InitializeComponent.
            ShowCurrItemDetails();
        }

        private void FormMenu_Closed(object sender, System.EventArgs e)
        {
            this.kbdStatusLabel1.Stop();
        }
    }
}
