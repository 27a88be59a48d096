namespace CalviRia
{
    partial class FormEnquiryNoQty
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
            this.labelDesc = new System.Windows.Forms.Label();
            this.labelBarcode = new System.Windows.Forms.Label();
            this.labelRecCount = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelSalesOrderQty = new System.Windows.Forms.Label();
            this.labelLaybyQty = new System.Windows.Forms.Label();
            this.labelSalesOrderQtyLabel = new System.Windows.Forms.Label();
            this.labelLaybyQtyLabel = new System.Windows.Forms.Label();
            this.labelSOHLabel = new System.Windows.Forms.Label();
            this.labelSOH = new System.Windows.Forms.Label();
            this.labelSellLabel = new System.Windows.Forms.Label();
            this.labelSell = new System.Windows.Forms.Label();
            this.labelCostLabel = new System.Windows.Forms.Label();
            this.labelCost = new System.Windows.Forms.Label();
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
            this.textBoxBarcode.TabIndex = 2;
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
            this.labelDesc.Location = new System.Drawing.Point(3, 121);
            this.labelDesc.Name = "labelDesc";
            this.labelDesc.Size = new System.Drawing.Size(234, 41);
            this.labelDesc.Text = "labelDesc";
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
            // labelRecCount
            // 
            this.labelRecCount.Location = new System.Drawing.Point(3, 62);
            this.labelRecCount.Name = "labelRecCount";
            this.labelRecCount.Size = new System.Drawing.Size(67, 20);
            this.labelRecCount.Text = "labelRecCount";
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
            this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.PPT2700;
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
            this.labelTitle.Text = "Scanned Item Enquiry";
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
            // labelCostLabel
            // 
            this.labelCostLabel.Location = new System.Drawing.Point(59, 188);
            this.labelCostLabel.Name = "labelCostLabel";
            this.labelCostLabel.Size = new System.Drawing.Size(66, 20);
            this.labelCostLabel.Text = "Cost Ex";
            this.labelCostLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
            // FormEnquiryNoQty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.labelSalesOrderQty);
            this.Controls.Add(this.labelLaybyQty);
            this.Controls.Add(this.labelSalesOrderQtyLabel);
            this.Controls.Add(this.labelLaybyQtyLabel);
            this.Controls.Add(this.labelSOHLabel);
            this.Controls.Add(this.labelSOH);
            this.Controls.Add(this.labelSellLabel);
            this.Controls.Add(this.labelSell);
            this.Controls.Add(this.labelCostLabel);
            this.Controls.Add(this.labelCost);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelRecCount);
            this.Controls.Add(this.labelBarcode);
            this.Controls.Add(this.labelDesc);
            this.Controls.Add(this.textBoxBarcode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEnquiryNoQty";
            this.Text = "Scanned Item Enquiry";
            this.Load += new System.EventHandler(this.FormEnquiryNoQty_Load);
            this.Closed += new System.EventHandler(this.FormEnquiryNoQty_Closed);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox textBoxBarcode;
        private System.Windows.Forms.Label labelDesc;
        private System.Windows.Forms.Label labelBarcode;
        private System.Windows.Forms.Label labelRecCount;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelTitle;
        private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;
        private System.Windows.Forms.Label labelSalesOrderQty;
        private System.Windows.Forms.Label labelLaybyQty;
        private System.Windows.Forms.Label labelSalesOrderQtyLabel;
        private System.Windows.Forms.Label labelLaybyQtyLabel;
        private System.Windows.Forms.Label labelSOHLabel;
        private System.Windows.Forms.Label labelSOH;
        private System.Windows.Forms.Label labelSellLabel;
        private System.Windows.Forms.Label labelSell;
        private System.Windows.Forms.Label labelCostLabel;
        private System.Windows.Forms.Label labelCost;


    }
}
