/*
 * Runs the handheld's main menu: a click, Enter on a button and the digits 1 to 7 all lead to
 * DoMenuItem, which checks the clock and then opens that function's form through RunChildForm. The
 * LaserScanner made in the constructor is handed to each child form and is disposed when this form
 * closes. Escape and the title-bar X both go through AskExit. The file also declares
 * FullScreenFlags, a set of combinable bit values for the taskbar, the SIP button and the start
 * icon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using KBDStatusLabelLib;
using Microsoft.WindowsCE.Forms;
using datalogic.datacapture;


using datalogic.bluetooth;
namespace CalviRia
{
    /// <summary>
    /// The main window: a numbered menu of the program's functions. It refuses to run twice,
    /// creates the one barcode scanner that every menu and form receives, checks the clock before
    /// each function, pauses the status label while a child form is open, and closes only when
    /// the exit password is given.
    /// </summary>
    public class FormMain : System.Windows.Forms.Form
    {
        private Button btnMenuItem1;
        private Label label1;
        private Button btnMenuItem2;
        private Label label2;
        private Button btnMenuItem3;
        private Label label3;
        private Button btnMenuItem4;
        private Label label4;
        private Button btnMenuItem5;
        private Label label5;
        private Button btnMenuItem6;
        private Label label6;
        private Button btnMenuItem7;
        private Label label7;
        private Panel panel1;
        private KBDStatusLabel kbdStatusLabel1;
        private Label labelTitle;
        private Button buttonClose;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Holds the mutex file open for as long as the program runs.
        /// </summary>
        CheckIfSecondInstance SecondInstance;

        /// <summary>
        /// Disposed only in FormMain_Closed and never recreated, so a child form that disposed it
        /// would leave later menu items without a working scanner.
        /// </summary>
        LaserScanner BarcodeScanner;

        protected override void Dispose( bool disposing ) {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
this.btnMenuItem1 = new System.Windows.Forms.Button();
this.label1 = new System.Windows.Forms.Label();
this.btnMenuItem2 = new System.Windows.Forms.Button();
this.label2 = new System.Windows.Forms.Label();
this.btnMenuItem3 = new System.Windows.Forms.Button();
this.label3 = new System.Windows.Forms.Label();
this.btnMenuItem4 = new System.Windows.Forms.Button();
this.label4 = new System.Windows.Forms.Label();
this.btnMenuItem5 = new System.Windows.Forms.Button();
this.label5 = new System.Windows.Forms.Label();
this.btnMenuItem6 = new System.Windows.Forms.Button();
this.label6 = new System.Windows.Forms.Label();
this.btnMenuItem7 = new System.Windows.Forms.Button();
this.label7 = new System.Windows.Forms.Label();
this.panel1 = new System.Windows.Forms.Panel();
this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
this.buttonClose = new System.Windows.Forms.Button();
this.labelTitle = new System.Windows.Forms.Label();
this.panel1.SuspendLayout();
this.SuspendLayout();
// 
// btnMenuItem1
// 
this.btnMenuItem1.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Regular );
this.btnMenuItem1.Location = new System.Drawing.Point( 39, 30 );
this.btnMenuItem1.Name = "btnMenuItem1";
this.btnMenuItem1.Size = new System.Drawing.Size( 188, 36 );
this.btnMenuItem1.TabIndex = 0;
this.btnMenuItem1.Text = "Stocktake";
this.btnMenuItem1.Click += new System.EventHandler( this.btnMenuItem1_Click );
this.btnMenuItem1.GotFocus += new System.EventHandler( this.btnMenuItem1_GotFocus );
this.btnMenuItem1.LostFocus += new System.EventHandler( this.btnMenuItem1_LostFocus );
this.btnMenuItem1.KeyDown += new System.Windows.Forms.KeyEventHandler( this.btnMenuItem1_KeyDown );
// 
// label1
// 
this.label1.Font = new System.Drawing.Font( "Tahoma", 18F, System.Drawing.FontStyle.Regular );
this.label1.Location = new System.Drawing.Point( 18, 34 );
this.label1.Name = "label1";
this.label1.Size = new System.Drawing.Size( 17, 28 );
this.label1.Text = "1";
// 
// btnMenuItem2
// 
this.btnMenuItem2.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Regular );
this.btnMenuItem2.Location = new System.Drawing.Point( 39, 70 );
this.btnMenuItem2.Name = "btnMenuItem2";
this.btnMenuItem2.Size = new System.Drawing.Size( 188, 36 );
this.btnMenuItem2.TabIndex = 1;
this.btnMenuItem2.Text = "Transactions";
this.btnMenuItem2.Click += new System.EventHandler( this.btnMenuItem1_Click );
this.btnMenuItem2.GotFocus += new System.EventHandler( this.btnMenuItem1_GotFocus );
this.btnMenuItem2.LostFocus += new System.EventHandler( this.btnMenuItem1_LostFocus );
this.btnMenuItem2.KeyDown += new System.Windows.Forms.KeyEventHandler( this.btnMenuItem1_KeyDown );
// 
// label2
// 
this.label2.Font = new System.Drawing.Font( "Tahoma", 18F, System.Drawing.FontStyle.Regular );
this.label2.Location = new System.Drawing.Point( 18, 74 );
this.label2.Name = "label2";
this.label2.Size = new System.Drawing.Size( 17, 28 );
this.label2.Text = "2";
// 
// btnMenuItem3
// 
this.btnMenuItem3.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Regular );
this.btnMenuItem3.Location = new System.Drawing.Point( 39, 110 );
this.btnMenuItem3.Name = "btnMenuItem3";
this.btnMenuItem3.Size = new System.Drawing.Size( 188, 36 );
this.btnMenuItem3.TabIndex = 2;
this.btnMenuItem3.Text = "Promotions";
this.btnMenuItem3.Click += new System.EventHandler( this.btnMenuItem1_Click );
this.btnMenuItem3.GotFocus += new System.EventHandler( this.btnMenuItem1_GotFocus );
this.btnMenuItem3.LostFocus += new System.EventHandler( this.btnMenuItem1_LostFocus );
this.btnMenuItem3.KeyDown += new System.Windows.Forms.KeyEventHandler( this.btnMenuItem1_KeyDown );
// 
// label3
// 
this.label3.Font = new System.Drawing.Font( "Tahoma", 18F, System.Drawing.FontStyle.Regular );
this.label3.Location = new System.Drawing.Point( 18, 114 );
this.label3.Name = "label3";
this.label3.Size = new System.Drawing.Size( 17, 28 );
this.label3.Text = "3";
// 
// btnMenuItem4
// 
this.btnMenuItem4.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Regular );
this.btnMenuItem4.Location = new System.Drawing.Point( 39, 150 );
this.btnMenuItem4.Name = "btnMenuItem4";
this.btnMenuItem4.Size = new System.Drawing.Size( 188, 36 );
this.btnMenuItem4.TabIndex = 3;
this.btnMenuItem4.Text = "Labels";
this.btnMenuItem4.Click += new System.EventHandler( this.btnMenuItem1_Click );
this.btnMenuItem4.GotFocus += new System.EventHandler( this.btnMenuItem1_GotFocus );
this.btnMenuItem4.LostFocus += new System.EventHandler( this.btnMenuItem1_LostFocus );
this.btnMenuItem4.KeyDown += new System.Windows.Forms.KeyEventHandler( this.btnMenuItem1_KeyDown );
// 
// label4
// 
this.label4.Font = new System.Drawing.Font( "Tahoma", 18F, System.Drawing.FontStyle.Regular );
this.label4.Location = new System.Drawing.Point( 18, 154 );
this.label4.Name = "label4";
this.label4.Size = new System.Drawing.Size( 17, 28 );
this.label4.Text = "4";
// 
// btnMenuItem5
// 
this.btnMenuItem5.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Regular );
this.btnMenuItem5.Location = new System.Drawing.Point( 39, 190 );
this.btnMenuItem5.Name = "btnMenuItem5";
this.btnMenuItem5.Size = new System.Drawing.Size( 188, 36 );
this.btnMenuItem5.TabIndex = 4;
this.btnMenuItem5.Text = "Price Change";
this.btnMenuItem5.Click += new System.EventHandler( this.btnMenuItem1_Click );
this.btnMenuItem5.GotFocus += new System.EventHandler( this.btnMenuItem1_GotFocus );
this.btnMenuItem5.LostFocus += new System.EventHandler( this.btnMenuItem1_LostFocus );
this.btnMenuItem5.KeyDown += new System.Windows.Forms.KeyEventHandler( this.btnMenuItem1_KeyDown );
// 
// label5
// 
this.label5.Font = new System.Drawing.Font( "Tahoma", 18F, System.Drawing.FontStyle.Regular );
this.label5.Location = new System.Drawing.Point( 18, 194 );
this.label5.Name = "label5";
this.label5.Size = new System.Drawing.Size( 17, 28 );
this.label5.Text = "5";
// 
// btnMenuItem6
// 
this.btnMenuItem6.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Regular );
this.btnMenuItem6.Location = new System.Drawing.Point( 39, 230 );
this.btnMenuItem6.Name = "btnMenuItem6";
this.btnMenuItem6.Size = new System.Drawing.Size( 188, 36 );
this.btnMenuItem6.TabIndex = 5;
this.btnMenuItem6.Text = "Sales";
this.btnMenuItem6.Click += new System.EventHandler( this.btnMenuItem1_Click );
this.btnMenuItem6.GotFocus += new System.EventHandler( this.btnMenuItem1_GotFocus );
this.btnMenuItem6.LostFocus += new System.EventHandler( this.btnMenuItem1_LostFocus );
this.btnMenuItem6.KeyDown += new System.Windows.Forms.KeyEventHandler( this.btnMenuItem1_KeyDown );
// 
// label6
// 
this.label6.Font = new System.Drawing.Font( "Tahoma", 18F, System.Drawing.FontStyle.Regular );
this.label6.Location = new System.Drawing.Point( 18, 234 );
this.label6.Name = "label6";
this.label6.Size = new System.Drawing.Size( 17, 28 );
this.label6.Text = "6";
// 
// btnMenuItem7
// 
this.btnMenuItem7.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Regular );
this.btnMenuItem7.Location = new System.Drawing.Point( 39, 270 );
this.btnMenuItem7.Name = "btnMenuItem7";
this.btnMenuItem7.Size = new System.Drawing.Size( 188, 36 );
this.btnMenuItem7.TabIndex = 6;
this.btnMenuItem7.Text = "System";
this.btnMenuItem7.Click += new System.EventHandler( this.btnMenuItem1_Click );
this.btnMenuItem7.GotFocus += new System.EventHandler( this.btnMenuItem1_GotFocus );
this.btnMenuItem7.LostFocus += new System.EventHandler( this.btnMenuItem1_LostFocus );
this.btnMenuItem7.KeyDown += new System.Windows.Forms.KeyEventHandler( this.btnMenuItem1_KeyDown );
// 
// label7
// 
this.label7.Font = new System.Drawing.Font( "Tahoma", 18F, System.Drawing.FontStyle.Regular );
this.label7.Location = new System.Drawing.Point( 18, 274 );
this.label7.Name = "label7";
this.label7.Size = new System.Drawing.Size( 17, 28 );
this.label7.Text = "7";
// 
// panel1
// 
this.panel1.BackColor = System.Drawing.SystemColors.Highlight;
this.panel1.Controls.Add( this.kbdStatusLabel1 );
this.panel1.Controls.Add( this.buttonClose );
this.panel1.Controls.Add( this.labelTitle );
this.panel1.Location = new System.Drawing.Point( 0, 0 );
this.panel1.Name = "panel1";
this.panel1.Size = new System.Drawing.Size( 240, 24 );
// 
// kbdStatusLabel1
// 
this.kbdStatusLabel1.BackColor = System.Drawing.Color.White;
this.kbdStatusLabel1.Location = new System.Drawing.Point( 179, 3 );
this.kbdStatusLabel1.Name = "kbdStatusLabel1";
this.kbdStatusLabel1.Size = new System.Drawing.Size( 36, 17 );
this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.ForDatalogic;
this.kbdStatusLabel1.Text = " xxx";
this.kbdStatusLabel1.TimerIntervalMS = 300;
// 
// buttonClose
// 
this.buttonClose.Font = new System.Drawing.Font( "Tahoma", 10F, System.Drawing.FontStyle.Bold );
this.buttonClose.Location = new System.Drawing.Point( 217, 2 );
this.buttonClose.Name = "buttonClose";
this.buttonClose.Size = new System.Drawing.Size( 21, 20 );
this.buttonClose.TabIndex = 10;
this.buttonClose.TabStop = false;
this.buttonClose.Text = "X";
this.buttonClose.Click += new System.EventHandler( this.buttonClose_Click );
// 
// labelTitle
// 
this.labelTitle.Font = new System.Drawing.Font( "Arial", 10F, System.Drawing.FontStyle.Bold );
this.labelTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
this.labelTitle.Location = new System.Drawing.Point( 4, 4 );
this.labelTitle.Name = "labelTitle";
this.labelTitle.Size = new System.Drawing.Size( 170, 16 );
this.labelTitle.Text = Defines.AppName + " " + Defines.AppVer;
// 
// FormMain
// 
this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
this.AutoScaleMode = AutoScaleMode.Dpi;
this.BackColor = System.Drawing.Color.DarkGray;
this.ClientSize = new System.Drawing.Size( 240, 320 );
this.ControlBox = false;
this.Controls.Add( this.label1 );
this.Controls.Add( this.btnMenuItem1 );
this.Controls.Add( this.label2 );
this.Controls.Add( this.btnMenuItem2 );
this.Controls.Add( this.label3 );
this.Controls.Add( this.btnMenuItem3 );
this.Controls.Add( this.label4 );
this.Controls.Add( this.btnMenuItem4 );
this.Controls.Add( this.label5 );
this.Controls.Add( this.btnMenuItem5 );
this.Controls.Add( this.label6 );
this.Controls.Add( this.btnMenuItem6 );
this.Controls.Add( this.label7 );
this.Controls.Add( this.btnMenuItem7 );
this.Controls.Add( this.panel1 );
this.ForeColor = System.Drawing.SystemColors.ControlLight;
this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
this.KeyPreview = true;
this.MaximizeBox = false;
this.MinimizeBox = false;
this.Name = "FormMain";
this.Text = Defines.ApplicationName;
this.Load += new System.EventHandler( this.FormMain_Load );
this.Closed += new System.EventHandler( this.FormMain_Closed );
this.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.FormMain_KeyPress );
this.KeyDown += new System.Windows.Forms.KeyEventHandler( this.FormMain_KeyDown );
this.panel1.ResumeLayout( false );
this.ResumeLayout( false );

        }

        /// <summary>
        /// The scanner exists before Load runs, so when Load finds a second instance and closes,
        /// FormMain_Closed still has a scanner to dispose.
        /// </summary>
        public FormMain() {

            InitializeComponent();

            BarcodeScanner = new LaserScanner();
        }

        /// <summary>
        /// Loops until the clock's year is 2010 or later, as the transaction menu does.
        /// </summary>
        void CheckDate() {
            // Each round shows the warning and opens the date form. Cancelling that form just
            // repeats the loop, so no menu item starts while the year reads, say, 2003.
            while( DateTime.Now.Year < 2010 ) {
                MessageBox.Show( "The System Clock is Incorrect. Press ENTER to correct it", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
                RunChildForm( new RenroVik.FormDateTime() );
            }
        }

        /// <summary>
        /// Pauses the status label, runs the child form modally, disposes it and restarts the
        /// label with alpha mode off. Returns the form's dialog result.
        /// </summary>
        private DialogResult RunChildForm( Form ChildForm ) {
            kbdStatusLabel1.Stop();

            // The child is disposed as soon as ShowDialog returns, so its result is kept in Result
            // rather than read from the form afterwards.
            DialogResult Result = ChildForm.ShowDialog();
            ChildForm.Dispose();

            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();
            return Result;
        }

        /// <summary>
        /// Buttons are matched by reference, and a sender that matches none still gets the clock
        /// check but opens nothing. Items 1, 4 and 5 share FormStocktake and differ only in
        /// function, title and colour.
        /// </summary>
        private void DoMenuItem( object sender ) {
            CheckDate();

            if( sender == btnMenuItem1 ) {
                RunChildForm( new FormStocktake( Defines.Func.Stocktake, BarcodeScanner, "Stocktake", Color.LightYellow ) );
            }
            else if( sender == btnMenuItem2 ) {
                RunChildForm( new FormMenuTransaction( BarcodeScanner ) );
            }
            else if( sender == btnMenuItem3 ) {
                RunChildForm( new FormCreateItemList( Defines.Func.Promotion, BarcodeScanner, "Promotions", Color.PaleGreen ) );
            }
            else if( sender == btnMenuItem4 ) {
                RunChildForm( new FormStocktake( Defines.Func.Labels, BarcodeScanner, "Labels", Color.Honeydew ) );
            }
            else if( sender == btnMenuItem5 ) {
                RunChildForm( new FormStocktake( Defines.Func.PriceChange, BarcodeScanner, "Price Change", Color.Lavender ) );
            }
            else if( sender == btnMenuItem6 ) {
                RunChildForm( new FormMenuSales( BarcodeScanner ) );
            }
            else if( sender == btnMenuItem7 ) {
                RunChildForm( new RenroVik.FormMenuSystem( BarcodeScanner ) );
            }
        }

        private void btnMenuItem1_Click( object sender, EventArgs e ) {
            DoMenuItem( sender );
        }

        private void btnMenuItem1_KeyDown( object sender, KeyEventArgs e ) {
            if( e.KeyCode == Keys.Enter ) {
                DoMenuItem( sender );
            }
        }

        /// <summary>
        /// The digits pick the matching button: focus moves to it, then its item runs.
        /// </summary>
        private void FormMain_KeyPress( object sender, KeyPressEventArgs e ) {
            Button[] MenuButtons = { btnMenuItem1, btnMenuItem2, btnMenuItem3, btnMenuItem4, btnMenuItem5, btnMenuItem6, btnMenuItem7 };
            // Worked example: '3' minus '1' is 2, which selects btnMenuItem3. '0' gives -1 and '8'
            // gives 7, so both are ignored, as are letters.
            int Index = e.KeyChar - '1';
            if( Index < 0 || Index >= MenuButtons.Length ) {
                return;
            }
            MenuButtons[Index].Focus();
            // DoEvents lets the blue focus colour paint before the modal child takes over the
            // screen.
            Application.DoEvents();
            DoMenuItem( MenuButtons[Index] );
        }

        /// <summary>
        /// Closes the program only when the exit password is given.
        /// </summary>
        private void AskExit() {
            // Any result other than OK, such as cancelling the password form, leaves the menu
            // open.
            if( RunChildForm( new RenroVik.FormPassword( Defines.ExitPassword, true ) ) == DialogResult.OK ) {
                Close();
            }
        }

        private void FormMain_KeyDown( object sender, KeyEventArgs e ) {
            if( e.KeyCode == Keys.Escape ) {
                AskExit();
            }
        }

        private void buttonClose_Click( object sender, EventArgs e ) {
            AskExit();
        }

        private void btnMenuItem1_GotFocus( object sender, EventArgs e ) {
            ((Button)sender).ForeColor = Color.Blue;
        }

        private void btnMenuItem1_LostFocus( object sender, EventArgs e ) {
            ((Button)sender).ForeColor = SystemColors.ControlText;
        }

        private void FormMain_Load( object sender, EventArgs e ) {
            // The instance check comes before the registry write and before the status label
            // starts, so a second copy closes without touching either.
            SecondInstance = new CheckIfSecondInstance( Defines.MutexFilename );
            if( SecondInstance.IsAlreadyRunning() ) {
                MessageBox.Show( Defines.ApplicationName + " is already running", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1 );
                Close();
                return;
            }
            GenFuncs.WriteAppNameAndVerToRegistry( Defines.AppName, Defines.AppVer );

            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();
        }

        private void FormMain_Closed( object sender, EventArgs e ) {
            kbdStatusLabel1.Stop();
            BarcodeScanner.Dispose();
        }
    }
}


    /// <summary>
    /// Flags lets these values combine with bitwise OR. SwHide is zero and adds no bits to a
    /// combination, and SwRestore's 0x9 has the same bits as ShowTaskbar | HideSipButton (0x1 |
    /// 0x8).
    /// </summary>
    [Flags]
    public enum FullScreenFlags
    {
        SwHide = 0x0,	// Hides the Taskbar.
        ShowTaskbar = 0x1,	// Shows the Taskbar.
        HideTaskbar = 0x2,	// Hides the Taskbar.
        ShowSipButton = 0x4,	// Shows the SIP flyout button.
        HideSipButton = 0x8,	// Hides the SIP flyout button.
        SwRestore = 0x9,	// Shows the Taskbar.
        ShowStartIcon = 0x10,	// Shows start icon.
        HideStartIcon = 0x20	// Hides start icon.
    }
