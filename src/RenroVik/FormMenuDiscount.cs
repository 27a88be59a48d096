/*
 * Menu of the three kinds of discount a sale can take. A choice closes the menu with
 * DialogResult.OK and leaves the kind in MenuOption; Esc or X closes it with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenroVik
{
    public class FormMenuDiscount : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnMenuItem1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnMenuItem2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnMenuItem3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Button buttonClose;
        private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;

        /// <summary>
        /// Stays DiscountType.None unless a menu button is chosen, so callers should read it only
        /// after ShowDialog returns OK.
        /// </summary>
        public Defines.DiscountType MenuOption;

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
            this.btnMenuItem1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnMenuItem2 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btnMenuItem3 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelMessage = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnMenuItem1
            // 
            this.btnMenuItem1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnMenuItem1.Location = new System.Drawing.Point(39, 119);
            this.btnMenuItem1.Name = "btnMenuItem1";
            this.btnMenuItem1.Size = new System.Drawing.Size(188, 44);
            this.btnMenuItem1.TabIndex = 0;
            this.btnMenuItem1.Text = "Discount Amount";
            this.btnMenuItem1.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem1.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem1.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(18, 127);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 28);
            this.label1.Text = "1";
            // 
            // btnMenuItem2
            // 
            this.btnMenuItem2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnMenuItem2.Location = new System.Drawing.Point(39, 169);
            this.btnMenuItem2.Name = "btnMenuItem2";
            this.btnMenuItem2.Size = new System.Drawing.Size(188, 44);
            this.btnMenuItem2.TabIndex = 1;
            this.btnMenuItem2.Text = "New Total";
            this.btnMenuItem2.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem2.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem2.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(18, 177);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 28);
            this.label2.Text = "2";
            // 
            // btnMenuItem3
            // 
            this.btnMenuItem3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnMenuItem3.Location = new System.Drawing.Point(39, 219);
            this.btnMenuItem3.Name = "btnMenuItem3";
            this.btnMenuItem3.Size = new System.Drawing.Size(188, 44);
            this.btnMenuItem3.TabIndex = 2;
            this.btnMenuItem3.Text = "Discount %";
            this.btnMenuItem3.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem3.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem3.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(18, 227);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 28);
            this.label3.Text = "3";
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
            this.labelTitle.Text = "Discount";
            // 
            // labelMessage
            // 
            this.labelMessage.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelMessage.Location = new System.Drawing.Point(8, 30);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(224, 80);
            // 
            // FormMenuDiscount
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnMenuItem1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnMenuItem2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnMenuItem3);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.panel1);
            this.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMenuDiscount";
            this.Load += new System.EventHandler(this.FormMenu_Load);
            this.Closed += new System.EventHandler(this.FormMenu_Closed);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormMenu_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMenu_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public FormMenuDiscount(string Message)
        {
            InitializeComponent();

            labelMessage.Text = Message;
            MenuOption = Defines.DiscountType.None;
        }

        /// <summary>
        /// Click, Enter and digit keys all arrive here. The sender button picks the discount type,
        /// and an unknown sender returns without closing, so the menu stays open.
        /// </summary>
        private void DoMenuItem(object sender)
        {
            if (sender == btnMenuItem1) MenuOption = Defines.DiscountType.DiscountAmount;
            else if (sender == btnMenuItem2) MenuOption = Defines.DiscountType.NewTotal;
            else if (sender == btnMenuItem3) MenuOption = Defines.DiscountType.DiscountPercent;
            else return;

            // DialogResult must be set before Close so that ShowDialog returns OK to the caller.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnMenuItem1_Click(object sender, System.EventArgs e)
        {
            DoMenuItem(sender);
        }

        /// <summary>
        /// Enter on a focused button acts like a click on it.
        /// </summary>
        private void btnMenuItem1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                DoMenuItem(sender);
            }
        }

        /// <summary>
        /// Digit keys choose by position: '2' gives index 1, which is btnMenuItem2 (New Total). Any
        /// other character, such as '0' (index -1) or '4' (index 3), falls outside the array and is
        /// ignored.
        /// </summary>
        private void FormMenu_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            Button[] MenuButtons = { btnMenuItem1, btnMenuItem2, btnMenuItem3 };
            int Index = e.KeyChar - '1';
            if (Index < 0 || Index >= MenuButtons.Length)
            {
                return;
            }
            // Moving focus and then pumping messages lets the chosen button repaint blue before
            // the dialog closes.
            MenuButtons[Index].Focus();
            Application.DoEvents();
            DoMenuItem(MenuButtons[Index]);
        }

        /// <summary>
        /// Escape cancels through KeyPreview, and MenuOption keeps its None value.
        /// </summary>
        private void FormMenu_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// All three buttons share this pair of handlers: the focused one shows blue text, and
        /// LostFocus restores the normal colour.
        /// </summary>
        private void btnMenuItem1_GotFocus(object sender, System.EventArgs e)
        {
            ((Button)sender).ForeColor = System.Drawing.Color.Blue;
        }

        private void btnMenuItem1_LostFocus(object sender, System.EventArgs e)
        {
            ((Button)sender).ForeColor = System.Drawing.SystemColors.ControlText;
        }

        /// <summary>
        /// Same indicator setup as the other dialogs: alpha mode off, then start polling until
        /// Closed stops it.
        /// </summary>
        private void FormMenu_Load(object sender, System.EventArgs e)
        {
            this.kbdStatusLabel1.AlphaModeOff();
            this.kbdStatusLabel1.Start();
        }

        private void FormMenu_Closed(object sender, System.EventArgs e)
        {
            this.kbdStatusLabel1.Stop();
        }
    }
}
