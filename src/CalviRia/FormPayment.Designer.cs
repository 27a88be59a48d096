namespace CalviRia
{
    partial class FormPayment
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.ListView listViewMOPs;
        private System.Windows.Forms.ColumnHeader columnMOPName;
        private System.Windows.Forms.Label labelSubtotal;
        private System.Windows.Forms.Label labelSellGTLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelTotal;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelTendered;
        private System.Windows.Forms.ColumnHeader columnAmountTendered;
        private System.Windows.Forms.Label labelDiscount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelRounding;
        private System.Windows.Forms.Label labelBalance;
        private System.Windows.Forms.Label label7;
        internal System.Windows.Forms.Button BtnDiscount;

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.listViewMOPs = new System.Windows.Forms.ListView();
            this.columnMOPName = new System.Windows.Forms.ColumnHeader();
            this.columnAmountTendered = new System.Windows.Forms.ColumnHeader();
            this.labelSubtotal = new System.Windows.Forms.Label();
            this.labelSellGTLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelTotal = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelTendered = new System.Windows.Forms.Label();
            this.labelDiscount = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelRounding = new System.Windows.Forms.Label();
            this.labelBalance = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.BtnDiscount = new System.Windows.Forms.Button();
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
            this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.ttSeries1AndRoadRunner;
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
            this.labelTitle.Text = "Payment";
            // 
            // listViewMOPs
            // 
            this.listViewMOPs.Columns.Add(this.columnMOPName);
            this.listViewMOPs.Columns.Add(this.columnAmountTendered);
            this.listViewMOPs.FullRowSelect = true;
            this.listViewMOPs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewMOPs.Location = new System.Drawing.Point(3, 27);
            this.listViewMOPs.Name = "listViewMOPs";
            this.listViewMOPs.Size = new System.Drawing.Size(233, 156);
            this.listViewMOPs.TabIndex = 85;
            this.listViewMOPs.View = System.Windows.Forms.View.Details;
            this.listViewMOPs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewMOPs_KeyDown);
            // 
            // columnMOPName
            // 
            this.columnMOPName.Text = "MOPName";
            this.columnMOPName.Width = 120;
            // 
            // columnAmountTendered
            // 
            this.columnAmountTendered.Text = "Tendered";
            this.columnAmountTendered.Width = 90;
            // 
            // labelSubtotal
            // 
            this.labelSubtotal.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSubtotal.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelSubtotal.Location = new System.Drawing.Point(147, 191);
            this.labelSubtotal.Name = "labelSubtotal";
            this.labelSubtotal.Size = new System.Drawing.Size(89, 20);
            this.labelSubtotal.Text = "labelSubtotal";
            this.labelSubtotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSellGTLabel
            // 
            this.labelSellGTLabel.Location = new System.Drawing.Point(93, 191);
            this.labelSellGTLabel.Name = "labelSellGTLabel";
            this.labelSellGTLabel.Size = new System.Drawing.Size(52, 20);
            this.labelSellGTLabel.Text = "Subtot.";
            this.labelSellGTLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 194);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 20);
            this.label2.Text = "Tendered";
            // 
            // labelTotal
            // 
            this.labelTotal.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelTotal.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelTotal.Location = new System.Drawing.Point(148, 260);
            this.labelTotal.Name = "labelTotal";
            this.labelTotal.Size = new System.Drawing.Size(89, 20);
            this.labelTotal.Text = "labelTotal";
            this.labelTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(87, 259);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(58, 20);
            this.label4.Text = "Total";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelTendered
            // 
            this.labelTendered.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelTendered.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelTendered.Location = new System.Drawing.Point(4, 214);
            this.labelTendered.Name = "labelTendered";
            this.labelTendered.Size = new System.Drawing.Size(89, 20);
            this.labelTendered.Text = "labelTendered";
            this.labelTendered.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelDiscount
            // 
            this.labelDiscount.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelDiscount.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelDiscount.Location = new System.Drawing.Point(147, 214);
            this.labelDiscount.Name = "labelDiscount";
            this.labelDiscount.Size = new System.Drawing.Size(89, 20);
            this.labelDiscount.Text = "labelDiscount";
            this.labelDiscount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(102, 214);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 20);
            this.label1.Text = "Disc.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(98, 237);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 20);
            this.label3.Text = "Round.";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelRounding
            // 
            this.labelRounding.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelRounding.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelRounding.Location = new System.Drawing.Point(148, 237);
            this.labelRounding.Name = "labelRounding";
            this.labelRounding.Size = new System.Drawing.Size(89, 20);
            this.labelRounding.Text = "labelRounding";
            this.labelRounding.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelBalance
            // 
            this.labelBalance.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelBalance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelBalance.Location = new System.Drawing.Point(4, 260);
            this.labelBalance.Name = "labelBalance";
            this.labelBalance.Size = new System.Drawing.Size(89, 20);
            this.labelBalance.Text = "labelBalance";
            this.labelBalance.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 240);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(70, 20);
            this.label7.Text = "Balance";
            // 
            // BtnDiscount
            // 
            this.BtnDiscount.Location = new System.Drawing.Point(2, 290);
            this.BtnDiscount.Name = "BtnDiscount";
            this.BtnDiscount.Size = new System.Drawing.Size(114, 27);
            this.BtnDiscount.TabIndex = 87;
            this.BtnDiscount.TabStop = false;
            this.BtnDiscount.Text = "F1 Discount";
            this.BtnDiscount.Click += new System.EventHandler(this.BtnDiscount_Click);
            // 
            // FormPayment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightGreen;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.BtnDiscount);
            this.Controls.Add(this.labelBalance);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelRounding);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelDiscount);
            this.Controls.Add(this.labelTendered);
            this.Controls.Add(this.labelTotal);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelSubtotal);
            this.Controls.Add(this.labelSellGTLabel);
            this.Controls.Add(this.listViewMOPs);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPayment";
            this.Load += new System.EventHandler(this.FormPayment_Load);
            this.Closed += new System.EventHandler(this.FormPayment_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPayment_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
