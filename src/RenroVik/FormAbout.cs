/*
 * A full-screen modal dialog that shows the application name and version from Defines. Enter,
 * Escape, OK or the X button close it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using KBDStatusLabelLib;

namespace RenroVik
{
public class FormAbout : System.Windows.Forms.Form
{
    private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Panel panel1;
	internal System.Windows.Forms.Button BtnOk;
	private System.Windows.Forms.Button buttonClose;
	private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.Label labelAppName;
    private System.Windows.Forms.Label labelVersion;
    /// <summary>
    /// Keyboard-mode indicator in the title bar; it polls every 300 ms between Start on Load and
    /// Stop on Closed.
    /// </summary>
    private KBDStatusLabel kbdStatusLabel1;

    public FormAbout()
    {
        InitializeComponent();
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.BtnOk = new System.Windows.Forms.Button();
            this.labelAppName = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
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
            this.labelTitle.Text = "About";
            // 
            // BtnOk
            // 
            this.BtnOk.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.BtnOk.Location = new System.Drawing.Point(129, 285);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(109, 32);
            this.BtnOk.TabIndex = 0;
            this.BtnOk.Text = "Ent - OK";
            this.BtnOk.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // labelAppName
            // 
            this.labelAppName.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.labelAppName.Location = new System.Drawing.Point(8, 80);
            this.labelAppName.Name = "labelAppName";
            this.labelAppName.Size = new System.Drawing.Size(227, 36);
            this.labelAppName.Text = Defines.AppName;
            this.labelAppName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelVersion
            // 
            this.labelVersion.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelVersion.Location = new System.Drawing.Point(8, 130);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(227, 28);
            this.labelVersion.Text = "Version " + Defines.AppVer;
            this.labelVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FormAbout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Khaki;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelAppName);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.Text = "About";
            this.Load += new System.EventHandler(this.FormAbout_Load);
            this.Closed += new System.EventHandler(this.FormAbout_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormAbout_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

	}
	#endregion

    /// <summary>
    /// Turns alpha entry off each time the dialog opens, then starts the indicator's polling.
    /// </summary>
    private void FormAbout_Load(object sender, System.EventArgs e)
    {
        kbdStatusLabel1.AlphaModeOff();
        kbdStatusLabel1.Start();
    }

	private void BtnOK_Click(object sender, System.EventArgs e)
	{
		Close();
	}

    private void buttonClose_Click(object sender, System.EventArgs e)
    {
        Close();
    }

	/// <summary>
	/// KeyPreview is true, so the form sees Enter and Escape before the focused button does, and
	/// either key just closes the dialog.
	/// </summary>
	private void FormAbout_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Escape))
		{
			Close();
		}
	}

    /// <summary>
    /// Runs however the dialog closes, whether by OK, X or a key, so the indicator's timer always
    /// stops.
    /// </summary>
    private void FormAbout_Closed(object sender, System.EventArgs e)
    {
        kbdStatusLabel1.Stop();
    }
}
}
