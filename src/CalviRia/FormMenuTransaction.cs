/*
 * Shows a five-item transaction menu in which each item opens a modal FormStocktake. Each form
 * gets its function code, the shared scanner, a heading and a background colour. All five buttons
 * share one set of Click, KeyDown, GotFocus and LostFocus handlers that dispatch on the sender. A
 * form-level KeyPress lets the digits 1 to 5 pick an item directly. Every item first runs
 * CheckDate, then pauses the keyboard status label while the child form is open and restarts it
 * with alpha mode off afterwards. Closing the menu stops the label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using RMStockMobileCE.Globals;
using RenroVik;

namespace CalviRia {
    public class FormMenuTransaction : System.Windows.Forms.Form {
        private Button btnMenuItem1;
        private Panel panel1;
        private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;
        private Label labelTitle;
        private Button buttonClose;
        private Button btnMenuItem2;
        private Button btnMenuItem3;
        private Button btnMenuItem4;
        private Label label2;
        private Label label1;
        private Label label3;
        private Label label4;
        private Button btnMenuItem5;
        private Label label5;

        /// <summary>
        /// Received in the constructor and handed unchanged to every FormStocktake; this form
        /// neither creates nor disposes it.
        /// </summary>
        LaserScanner BarcodeScanner;

        private System.ComponentModel.IContainer components;

        protected override void Dispose( bool disposing ) {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Every menu button is wired to the btnMenuItem1_* handlers, and KeyPreview is on so the
        /// form's KeyPress and KeyDown see keys before the focused button does.
        /// </summary>
        private void InitializeComponent() {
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
this.label4 = new System.Windows.Forms.Label();
this.btnMenuItem4 = new System.Windows.Forms.Button();
this.label5 = new System.Windows.Forms.Label();
this.btnMenuItem5 = new System.Windows.Forms.Button();
this.panel1.SuspendLayout();
this.SuspendLayout();
// 
// Button1
// 
this.btnMenuItem1.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Regular );
this.btnMenuItem1.Location = new System.Drawing.Point( 39, 39 );
this.btnMenuItem1.Name = "btnMenuItem1";
this.btnMenuItem1.Size = new System.Drawing.Size( 188, 44 );
this.btnMenuItem1.TabIndex = 0;
this.btnMenuItem1.Text = "Purchase Orders";
this.btnMenuItem1.Click += new System.EventHandler( this.btnMenuItem1_Click );
this.btnMenuItem1.GotFocus += new System.EventHandler( this.btnMenuItem1_GotFocus );
this.btnMenuItem1.LostFocus += new System.EventHandler( this.btnMenuItem1_LostFocus );
this.btnMenuItem1.KeyDown += new System.Windows.Forms.KeyEventHandler( this.btnMenuItem1_KeyDown );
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
this.buttonClose.TabIndex = 1;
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
this.labelTitle.Size = new System.Drawing.Size( 148, 16 );
this.labelTitle.Text = "Transaction Menu";
// 
// btnMenuItem2
// 
this.btnMenuItem2.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Regular );
this.btnMenuItem2.Location = new System.Drawing.Point( 39, 89 );
this.btnMenuItem2.Name = "btnMenuItem2";
this.btnMenuItem2.Size = new System.Drawing.Size( 188, 44 );
this.btnMenuItem2.TabIndex = 1;
this.btnMenuItem2.Text = "Goods Received";
this.btnMenuItem2.Click += new System.EventHandler( this.btnMenuItem1_Click );
this.btnMenuItem2.GotFocus += new System.EventHandler( this.btnMenuItem1_GotFocus );
this.btnMenuItem2.LostFocus += new System.EventHandler( this.btnMenuItem1_LostFocus );
this.btnMenuItem2.KeyDown += new System.Windows.Forms.KeyEventHandler( this.btnMenuItem1_KeyDown );
// 
// label2
// 
this.label2.Font = new System.Drawing.Font( "Tahoma", 18F, System.Drawing.FontStyle.Regular );
this.label2.Location = new System.Drawing.Point( 18, 97 );
this.label2.Name = "label2";
this.label2.Size = new System.Drawing.Size( 17, 28 );
this.label2.Text = "2";
// 
// label1
// 
this.label1.Font = new System.Drawing.Font( "Tahoma", 18F, System.Drawing.FontStyle.Regular );
this.label1.Location = new System.Drawing.Point( 18, 47 );
this.label1.Name = "label1";
this.label1.Size = new System.Drawing.Size( 17, 28 );
this.label1.Text = "1";
// 
// label3
// 
this.label3.Font = new System.Drawing.Font( "Tahoma", 18F, System.Drawing.FontStyle.Regular );
this.label3.Location = new System.Drawing.Point( 18, 147 );
this.label3.Name = "label3";
this.label3.Size = new System.Drawing.Size( 17, 28 );
this.label3.Text = "3";
// 
// btnMenuItem3
// 
this.btnMenuItem3.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Regular );
this.btnMenuItem3.Location = new System.Drawing.Point( 39, 139 );
this.btnMenuItem3.Name = "btnMenuItem3";
this.btnMenuItem3.Size = new System.Drawing.Size( 188, 44 );
this.btnMenuItem3.TabIndex = 4;
this.btnMenuItem3.Text = "Returned Goods";
this.btnMenuItem3.Click += new System.EventHandler( this.btnMenuItem1_Click );
this.btnMenuItem3.GotFocus += new System.EventHandler( this.btnMenuItem1_GotFocus );
this.btnMenuItem3.LostFocus += new System.EventHandler( this.btnMenuItem1_LostFocus );
this.btnMenuItem3.KeyDown += new System.Windows.Forms.KeyEventHandler( this.btnMenuItem1_KeyDown );
// 
// label4
// 
this.label4.Font = new System.Drawing.Font( "Tahoma", 18F, System.Drawing.FontStyle.Regular );
this.label4.Location = new System.Drawing.Point( 18, 197 );
this.label4.Name = "label4";
this.label4.Size = new System.Drawing.Size( 17, 28 );
this.label4.Text = "4";
// 
// btnMenuItem4
// 
this.btnMenuItem4.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Regular );
this.btnMenuItem4.Location = new System.Drawing.Point( 39, 189 );
this.btnMenuItem4.Name = "btnMenuItem4";
this.btnMenuItem4.Size = new System.Drawing.Size( 188, 44 );
this.btnMenuItem4.TabIndex = 7;
this.btnMenuItem4.Text = "Sales Orders";
this.btnMenuItem4.Click += new System.EventHandler( this.btnMenuItem1_Click );
this.btnMenuItem4.GotFocus += new System.EventHandler( this.btnMenuItem1_GotFocus );
this.btnMenuItem4.LostFocus += new System.EventHandler( this.btnMenuItem1_LostFocus );
this.btnMenuItem4.KeyDown += new System.Windows.Forms.KeyEventHandler( this.btnMenuItem1_KeyDown );
// 
// label5
// 
this.label5.Font = new System.Drawing.Font( "Tahoma", 18F, System.Drawing.FontStyle.Regular );
this.label5.Location = new System.Drawing.Point( 18, 247 );
this.label5.Name = "label5";
this.label5.Size = new System.Drawing.Size( 17, 28 );
this.label5.Text = "5";
// 
// btnMenuItem5
// 
this.btnMenuItem5.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Regular );
this.btnMenuItem5.Location = new System.Drawing.Point( 39, 239 );
this.btnMenuItem5.Name = "btnMenuItem5";
this.btnMenuItem5.Size = new System.Drawing.Size( 188, 44 );
this.btnMenuItem5.TabIndex = 10;
this.btnMenuItem5.Text = "Quotes";
this.btnMenuItem5.Click += new System.EventHandler( this.btnMenuItem1_Click );
this.btnMenuItem5.GotFocus += new System.EventHandler( this.btnMenuItem1_GotFocus );
this.btnMenuItem5.LostFocus += new System.EventHandler( this.btnMenuItem1_LostFocus );
this.btnMenuItem5.KeyDown += new System.Windows.Forms.KeyEventHandler( this.btnMenuItem1_KeyDown );
// 
// FormMenuTransaction
// 
this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
this.AutoScaleMode = AutoScaleMode.Dpi;
this.BackColor = System.Drawing.Color.DarkGray;
this.ClientSize = new System.Drawing.Size( 240, 320 );
this.ControlBox = false;
this.Controls.Add( this.label5 );
this.Controls.Add( this.btnMenuItem5 );
this.Controls.Add( this.label4 );
this.Controls.Add( this.btnMenuItem4 );
this.Controls.Add( this.label3 );
this.Controls.Add( this.btnMenuItem3 );
this.Controls.Add( this.label2 );
this.Controls.Add( this.label1 );
this.Controls.Add( this.btnMenuItem2 );
this.Controls.Add( this.panel1 );
this.Controls.Add( this.btnMenuItem1 );
this.ForeColor = System.Drawing.SystemColors.ControlLight;
this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
this.KeyPreview = true;
this.MaximizeBox = false;
this.MinimizeBox = false;
this.Name = "FormMenuTransaction";
this.Load += new System.EventHandler( this.FormMenu_Load );
this.Closed += new System.EventHandler( this.FormMenu_Closed );
this.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.FormMenu_KeyPress );
this.KeyDown += new System.Windows.Forms.KeyEventHandler( this.FormMenu_KeyDown );
this.panel1.ResumeLayout( false );
this.ResumeLayout( false );

        }

        public FormMenuTransaction( LaserScanner TheScanner ) {

            InitializeComponent();

            BarcodeScanner = TheScanner;
        }


        /// <summary>
        /// Loops for as long as the clock's year is before 2010, so it returns only once the clock
        /// has been set. Each pass warns the user, pauses the status label, runs the date/time
        /// dialog modally and then re-tests. For example, a clock reading 2003 shows the warning;
        /// if it is set to 2015 in the dialog, the loop ends.
        /// </summary>
        void CheckDate() {
            while( DateTime.Now.Year < 2010 ) {
                MessageBox.Show( "The System Clock is Incorrect. Press ENTER to correct it", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
                kbdStatusLabel1.Stop();
                RenroVik.FormDateTime FormDateTime = new RenroVik.FormDateTime();
                FormDateTime.ShowDialog();
                FormDateTime.Dispose();

                kbdStatusLabel1.AlphaModeOff();
                kbdStatusLabel1.Start();
            }
        }

        /// <summary>
        /// The same pattern as the other four items: check the clock, pause the label, run the
        /// stocktake form modally, dispose it, then restart the label. Only the function code,
        /// heading and colour differ.
        /// </summary>
        private void DoMenuItem1() {
            CheckDate();

            kbdStatusLabel1.Stop();

            FormStocktake FormStocktake = new FormStocktake(Defines.Func.PurchaseOrder, BarcodeScanner, "Purchase Orders", Color.PeachPuff);
            // ShowDialog blocks until the stocktake form closes, so Dispose and the label restart
            // run only after the user leaves it.
            FormStocktake.ShowDialog();
            FormStocktake.Dispose();

            // Alpha mode is forced off on return, so the menu's digit shortcuts work whatever mode
            // the child form left the keyboard in.
            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();
        }

        private void DoMenuItem2() {
            CheckDate();

            kbdStatusLabel1.Stop();

            FormStocktake FormStocktake = new FormStocktake( Defines.Func.GoodsReceived, BarcodeScanner, "Goods Received", Color.Aquamarine );
            FormStocktake.ShowDialog();
            FormStocktake.Dispose();

            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();
        }

        private void DoMenuItem3() {
            CheckDate();

            kbdStatusLabel1.Stop();

            FormStocktake FormStocktake = new FormStocktake( Defines.Func.ReturnedGoods, BarcodeScanner, "Returned Goods", Color.MistyRose );
            FormStocktake.ShowDialog();
            FormStocktake.Dispose();

            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();
        }

        private void DoMenuItem4() {
            CheckDate();

            kbdStatusLabel1.Stop();

            FormStocktake FormStocktake = new FormStocktake(Defines.Func.SalesOrder, BarcodeScanner, "Sales Orders", Color.LightCyan);
            FormStocktake.ShowDialog();
            FormStocktake.Dispose();

            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();
        }

        private void DoMenuItem5() {
            CheckDate();

            kbdStatusLabel1.Stop();

            FormStocktake FormStocktake = new FormStocktake(Defines.Func.Quote, BarcodeScanner, "Quotes", Color.LavenderBlush);
            FormStocktake.ShowDialog();
            FormStocktake.Dispose();

            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();
        }

        /// <summary>
        /// Shared Click handler for all five buttons; picks the item by reference equality with
        /// sender, and any other sender does nothing.
        /// </summary>
        private void btnMenuItem1_Click( object sender, EventArgs e ) {

            if( sender == btnMenuItem1 ) {
                DoMenuItem1();
                return;
            }

            if( sender == btnMenuItem2 ) {
                DoMenuItem2();
                return;
            }

            if ( sender == btnMenuItem3 ) {
                DoMenuItem3();
                return;
            }

            if( sender == btnMenuItem4 ) {
                DoMenuItem4();
                return;
            }

            if( sender == btnMenuItem5 ) {
                DoMenuItem5();
                return;
            }


        }

        /// <summary>
        /// Only Enter runs the focused button's item; every other key returns at once and is left
        /// to the form-level handlers.
        /// </summary>
        private void btnMenuItem1_KeyDown( object sender, KeyEventArgs e ) {
            if( e.KeyCode != Keys.Enter ) {
                return;
            }

            if( sender == btnMenuItem1 ) {
                DoMenuItem1();
                return;
            }

            if( sender == btnMenuItem2 ) {
                DoMenuItem2();
                return;
            }

            if( sender == btnMenuItem3 ) {
                DoMenuItem3();
                return;
            }

            if( sender == btnMenuItem4 ) {
                DoMenuItem4();
                return;
            }

            if( sender == btnMenuItem5 ) {
                DoMenuItem5();
                return;
            }
        }

        /// <summary>
        /// Reached through KeyPreview whichever control has focus. Digits 1 to 5 move focus to the
        /// matching button, which turns its text blue through GotFocus, and then run that item; any
        /// other character is ignored.
        /// </summary>
        private void FormMenu_KeyPress( object sender, KeyPressEventArgs e ) {

            if( e.KeyChar == '1' ) {
                btnMenuItem1.Focus();
                // Lets the focus change and repaint be processed before the modal stocktake form
                // blocks this form's message handling.
                Application.DoEvents();
                DoMenuItem1();
                return;
            }

            if( e.KeyChar == '2' ) {
                btnMenuItem2.Focus();
                Application.DoEvents();
                DoMenuItem2();
                return;
            }

            if( e.KeyChar == '3' ) {
                btnMenuItem3.Focus();
                Application.DoEvents();
                DoMenuItem3();
                return;
            }

            if( e.KeyChar == '4' ) {
                btnMenuItem4.Focus();
                Application.DoEvents();
                DoMenuItem4();
                return;
            }

            if( e.KeyChar == '5' ) {
                btnMenuItem5.Focus();
                Application.DoEvents();
                DoMenuItem5();
                return;
            }
        }

        /// <summary>
        /// Escape closes the menu from anywhere on the form.
        /// </summary>
        private void FormMenu_KeyDown( object sender, KeyEventArgs e ) {
            if( e.KeyCode == Keys.Escape ) {
                Close();
                return;
            }
        }

        private void buttonClose_Click( object sender, EventArgs e ) {
            Close();
            return;
        }

        /// <summary>
        /// Wired only to the five menu buttons, so the cast to Button holds; highlights the focused
        /// item in blue.
        /// </summary>
        private void btnMenuItem1_GotFocus( object sender, EventArgs e ) {
            ((Button)sender).ForeColor = Color.Blue;
        }

        private void btnMenuItem1_LostFocus( object sender, EventArgs e ) {
            ((Button)sender).ForeColor = SystemColors.ControlText;
        }

        /// <summary>
        /// Starts the status label once the form loads; the DoMenuItem methods stop and restart it
        /// around each child form.
        /// </summary>
        private void FormMenu_Load( object sender, EventArgs e ) {
            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();
        }

        /// <summary>
        /// Stops the status label's timer so it does not keep running after the menu closes.
        /// </summary>
        private void FormMenu_Closed( object sender, EventArgs e ) {
            kbdStatusLabel1.Stop();
        }

    }
}
