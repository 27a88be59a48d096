/*
 * A full-screen modal dialog that collects one line of text, either typed or read by a barcode
 * scanner that the caller passes in and keeps owning. Callers set Title, Message, MaxLength,
 * NumericOnly, DefaultNumeric, EnableScanner and AllowSIP before showing it, because Load and
 * Closed read these flags. The scanner is enabled only while the text box has focus. Enter, the OK
 * button or a good scan close the dialog with OK and leave the text in the box; Escape, Cancel or
 * the X button clear the text and close with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using KBDStatusLabelLib;

namespace RenroVik
{
/// <summary>
/// Summary description for FormGetString.
/// </summary>
public class FormGetString : System.Windows.Forms.Form
{
    private System.ComponentModel.IContainer components;
	private System.Windows.Forms.TextBox textBoxNew;

    /// <summary>
    /// Checked on every KeyPress, and takes precedence over FDefaultNumeric when Load sets the
    /// keyboard mode.
    /// </summary>
    private bool FNumericOnly = false;
    private bool FDefaultNumeric = true;
    /// <summary>
    /// Read by Load, the focus handlers and Closed, so it must stay unchanged while the form is
    /// shown; that way the handler hooked in Load is the one unhooked in Closed.
    /// </summary>
    private bool FEnableScanner = true;

	private System.Windows.Forms.Panel panel1;
	internal System.Windows.Forms.Button btnCancel;
	internal System.Windows.Forms.Button BtnOk;
	private System.Windows.Forms.Button buttonClose;
	private System.Windows.Forms.Label labelTitle;
    private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
    private System.Windows.Forms.Button buttonSIP;
    private System.Windows.Forms.Label labelMessage;
    private KBDStatusLabel kbdStatusLabel1;
    
    /// <summary>
    /// Supplied by the caller and not disposed here; the form only enables it, disables it and
    /// subscribes to it.
    /// </summary>
    private CalviRia.LaserScanner BarcodeScanner;

    public FormGetString(CalviRia.LaserScanner TheScanner)
    {
        InitializeComponent();
        BarcodeScanner = TheScanner;
	}
    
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
            this.textBoxNew = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.buttonSIP = new System.Windows.Forms.Button();
            this.labelMessage = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxNew
            // 
            this.textBoxNew.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.textBoxNew.Location = new System.Drawing.Point(5, 30);
            this.textBoxNew.MaxLength = 20;
            this.textBoxNew.Name = "textBoxNew";
            this.textBoxNew.Size = new System.Drawing.Size(232, 29);
            this.textBoxNew.TabIndex = 0;
            this.textBoxNew.GotFocus += new System.EventHandler(this.textBoxNew_GotFocus);
            this.textBoxNew.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxNew_KeyDown);
            this.textBoxNew.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxNew_KeyPress);
            this.textBoxNew.LostFocus += new System.EventHandler(this.textBoxNew_LostFocus);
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
            this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.Norand600;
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
            this.labelTitle.Size = new System.Drawing.Size(208, 16);
            this.labelTitle.Text = "Title";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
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
            this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnOk.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.BtnOk.Location = new System.Drawing.Point(129, 285);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(109, 32);
            this.BtnOk.TabIndex = 19;
            this.BtnOk.TabStop = false;
            this.BtnOk.Text = "Ent - OK";
            this.BtnOk.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // buttonSIP
            // 
            this.buttonSIP.Location = new System.Drawing.Point(128, 64);
            this.buttonSIP.Name = "buttonSIP";
            this.buttonSIP.Size = new System.Drawing.Size(109, 32);
            this.buttonSIP.TabIndex = 22;
            this.buttonSIP.TabStop = false;
            this.buttonSIP.Text = "Show Keyboard";
            this.buttonSIP.Click += new System.EventHandler(this.buttonSIP_Click);
            // 
            // labelMessage
            // 
            this.labelMessage.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelMessage.Location = new System.Drawing.Point(8, 103);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(227, 174);
            this.labelMessage.Text = "label1";
            // 
            // FormGetString
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Khaki;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.buttonSIP);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.textBoxNew);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormGetString";
            this.Text = "Options";
            this.Load += new System.EventHandler(this.FormGetString_Load);
            this.Closed += new System.EventHandler(this.FormGetString_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormOptions_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

	}
	#endregion
		
	// Properties

	public String TheString
	{
        get { return textBoxNew.Text; }
        set { textBoxNew.Text = value; }
	}

	public Int32 MaxLength
	{
        get { return textBoxNew.MaxLength; }
        // Defaults to 20, as set in InitializeComponent.
        set { textBoxNew.MaxLength = value; }
	}

	public String Title
	{
        get { return labelTitle.Text; }
        set { labelTitle.Text = value; }
	}

    public string Message
    {
        get { return labelMessage.Text; }
        set { labelMessage.Text = value; }
    }

    public bool NumericOnly
    {
        get { return FNumericOnly; }
        set { FNumericOnly = value; }
    }

    public bool EnableScanner
    {
        get { return FEnableScanner; }
        set { FEnableScanner = value; }
    }

    public bool DefaultNumeric
    {
        get { return FDefaultNumeric; }
        set { FDefaultNumeric = value; }
    }

    public bool AllowSIP
    {
        get { return buttonSIP.Visible; }
        // Shows or hides only the toggle button; the input panel itself keeps whatever state it
        // has.
        set { buttonSIP.Visible = value; }
    }


    private void FormGetString_Load(object sender, System.EventArgs e)
    {
        // Setup Scanner data handling
        if (FEnableScanner)
        {
            BarcodeScanner.GoodRead += new CalviRia.GoodReadEventHandler(BarcodeScanner_GoodRead);
        }

        // With both flags false, alpha mode ends on. NumericOnly forces it off whatever
        // DefaultNumeric says; for example, DefaultNumeric false with NumericOnly true ends with
        // alpha mode off.
        if (FDefaultNumeric)
        {
            kbdStatusLabel1.AlphaModeOff();
        }
        else
        {
            kbdStatusLabel1.AlphaModeOn();
        }

        if (FNumericOnly)		// if NumericOnly then turn off AlphaMode
        {
            kbdStatusLabel1.AlphaModeOff();
        }

        // Stopped again in FormGetString_Closed.
        kbdStatusLabel1.Start();

		// Any text set through TheString before showing is cleared here, so the box always opens
		// empty. Focusing the box also enables the scanner through GotFocus.
		textBoxNew.Text = "";
		textBoxNew.Focus();

    }

	private void DoOK()
	{
		DialogResult = DialogResult.OK;
        Close();
    }

	private void DoCancel()
	{
		// Cleared so that callers reading TheString after a cancel get an empty string.
		textBoxNew.Text = "";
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

	private void FormOptions_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		// KeyPreview is on, so this handler sees keys first wherever the focus is; for example,
		// Escape cancels even while a button has focus.
		if (e.KeyCode == Keys.Return)
		{
			DoOK();
		}
		else if (e.KeyCode == Keys.Escape)
		{
			DoCancel();
		}
	}

	private void textBoxNew_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Return)
		{
			DoOK();
		}
	}

	private void textBoxNew_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
	{
		// Control characters such as Backspace still pass, so a digit-only box can still be
		// edited. For example, '5' is accepted while '.' or '-' is dropped, so decimals and
		// negatives cannot be typed.
		if (FNumericOnly && !Char.IsDigit(e.KeyChar) && !(Char.IsControl(e.KeyChar)))
		{
			e.Handled = true;
		}		

		if (e.KeyChar == (char)13)			// trap and surpress CR in textbox (so that it can be handled by the scanner).
		{
			e.Handled = true;
		}

	}

    private void buttonClose_Click(object sender, System.EventArgs e)
    {
        DoCancel();
    }

    private void buttonSIP_Click(object sender, System.EventArgs e)
    {

        // The text box is refocused afterwards so typing continues. With scanning on, GotFocus
        // then re-enables the scanner that LostFocus may have turned off.
        if (inputPanel1.Enabled == true)
        {
            inputPanel1.Enabled = false;
            buttonSIP.Text = "Show Keyb";
        }
        else
        {
            inputPanel1.Enabled = true;	
            buttonSIP.Text = "Hide Keyb";
        }
        textBoxNew.Focus();
    }

    private void FormGetString_Closed(object sender, System.EventArgs e)
    {
        // Hides the on-screen keyboard so it does not stay up over the next form.
        inputPanel1.Enabled = false;
        kbdStatusLabel1.Stop();
        if (FEnableScanner)
        {
            BarcodeScanner.Disable();
            // A new delegate still removes the one added in Load, because delegates compare equal
            // by target and method. Without this line, the shared scanner would keep calling into
            // the closed form.
            BarcodeScanner.GoodRead -= new CalviRia.GoodReadEventHandler(BarcodeScanner_GoodRead);
        }
    }


    private void textBoxNew_GotFocus(object sender, System.EventArgs e)
    {
        if (FEnableScanner)
        {
            BarcodeScanner.Enable();
        }
    }

    private void textBoxNew_LostFocus(object sender, System.EventArgs e)
    {
        if (FEnableScanner)
        {
            BarcodeScanner.Disable();
        }
    }


    // Runs in context of ScannerReadThread
    public void BarcodeScanner_GoodRead(Object sender, CalviRia.GoodReadEventArgs e)
    {
        // Overwrites anything typed and closes with OK at once, so one scan is the whole answer.
        textBoxNew.Text = e.TheScanner.BarcodeDataAsText;
        DoOK();
    }
}
}
