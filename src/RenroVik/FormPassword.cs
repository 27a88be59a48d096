/*
 * A full-screen modal dialog that asks for a password. It closes with DialogResult.OK only when
 * the typed text equals the password the caller passed in; a wrong password is refused with a
 * warning and closes with Cancel, as do Escape, Cancel and the X button. With HideInput the
 * typed characters show as '*'.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using KBDStatusLabelLib;

namespace RenroVik
{
public class FormPassword : System.Windows.Forms.Form
{
    private System.ComponentModel.IContainer components;
	private System.Windows.Forms.TextBox textBoxPassword;
	private System.Windows.Forms.Panel panel1;
	internal System.Windows.Forms.Button btnCancel;
	internal System.Windows.Forms.Button BtnOk;
	private System.Windows.Forms.Button buttonClose;
	private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.Label labelMessage;
    private KBDStatusLabel kbdStatusLabel1;

    private string ThePassword;

    public FormPassword(string Password, bool HideInput)
    {
        InitializeComponent();
        ThePassword = Password;
        if (HideInput) textBoxPassword.PasswordChar = '*';
	}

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
	private void InitializeComponent()
	{
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.labelMessage = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.textBoxPassword.Location = new System.Drawing.Point(5, 30);
            this.textBoxPassword.MaxLength = 30;
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(232, 29);
            this.textBoxPassword.TabIndex = 0;
            this.textBoxPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPassword_KeyPress);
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
            this.kbdStatusLabel1.Location = new System.Drawing.Point(177, 3);
            this.kbdStatusLabel1.Name = "kbdStatusLabel1";
            this.kbdStatusLabel1.Size = new System.Drawing.Size(36, 17);
            this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.ForDatalogic;
            this.kbdStatusLabel1.Text = " xxx";
            this.kbdStatusLabel1.TimerIntervalMS = 300;
            // 
            // buttonClose
            // 
            this.buttonClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.buttonClose.Location = new System.Drawing.Point(218, 2);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(21, 20);
            this.buttonClose.TabIndex = 2;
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
            this.labelTitle.Size = new System.Drawing.Size(170, 16);
            this.labelTitle.Text = "Password";
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnCancel.Location = new System.Drawing.Point(4, 285);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(109, 32);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Esc - Cancel";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnOk
            // 
            this.BtnOk.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.BtnOk.Location = new System.Drawing.Point(129, 285);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(109, 32);
            this.BtnOk.TabIndex = 19;
            this.BtnOk.TabStop = false;
            this.BtnOk.Text = "Ent - OK";
            this.BtnOk.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // labelMessage
            // 
            this.labelMessage.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelMessage.Location = new System.Drawing.Point(8, 103);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(227, 60);
            this.labelMessage.Text = "Enter the password";
            // 
            // FormPassword
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Khaki;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.textBoxPassword);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPassword";
            this.Text = "Password";
            this.Load += new System.EventHandler(this.FormPassword_Load);
            this.Closed += new System.EventHandler(this.FormPassword_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPassword_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

	}
	#endregion

    private void FormPassword_Load(object sender, System.EventArgs e)
    {
        kbdStatusLabel1.AlphaModeOn();
        kbdStatusLabel1.Start();
		textBoxPassword.Text = "";
		textBoxPassword.Focus();
    }

	private void DoOK()
	{
		if (textBoxPassword.Text == ThePassword)
		{
			DialogResult = DialogResult.OK;
		}
		else
		{
			MessageBox.Show("Incorrect Password", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			DialogResult = DialogResult.Cancel;
		}
        Close();
    }

	private void DoCancel()
	{
		DialogResult = DialogResult.Cancel;
        Close();
    }

	private void BtnOK_Click(object sender, System.EventArgs e)
	{
		DoOK();
	}

	private void BtnCancel_Click(object sender, System.EventArgs e)
	{
		DoCancel();
	}

    private void buttonClose_Click(object sender, System.EventArgs e)
    {
        DoCancel();
    }

	private void FormPassword_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Return)
		{
			DoOK();
		}
		else if (e.KeyCode == Keys.Escape)
		{
			DoCancel();
		}
	}

	private void textBoxPassword_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
	{
		if (e.KeyChar == (char)13)			// handled in KeyDown
		{
			e.Handled = true;
		}
	}

    private void FormPassword_Closed(object sender, System.EventArgs e)
    {
        kbdStatusLabel1.Stop();
    }
}
}
