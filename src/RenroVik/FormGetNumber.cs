/*
 * Modal dialog that asks for a number. Before showing it, the caller sets TheDoubleValue,
 * MaxLength, NumDecimalPlaces, ClearEdit, AllowNegative and Message, and Load applies them to the
 * controls. Keystrokes are filtered in the text box. Enter, Escape and F2 are handled at form
 * level through KeyPreview. OK validates the text, as an integer when there are no decimal places
 * and as a double otherwise, rounds it into TheDoubleValue and returns DialogResult.OK. The cancel
 * paths return Cancel without reading the text.
 */
using System;
using System.Windows.Forms;

using RMStockMobileCE.Globals;

namespace RenroVik {
    public class FormGetNumber : Form {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBoxNew;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;
        private System.Windows.Forms.Button buttonClose;
        internal System.Windows.Forms.Button btnCancel;
        internal System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.Label labelTogglePlusMinus;

        public FormGetNumber() {
            InitializeComponent();
        }

        /// <summary>
        /// Copied into the text box's MaxLength at Load, replacing the designer's 20, so callers
        /// must set it.
        /// </summary>
        private int FMaxStringLength;
        /// <summary>
        /// Drives three things: whether validation parses an integer or a double, the rounding
        /// precision, and the "F" format used for display.
        /// </summary>
        private int FNumDecimalPlaces;
        
        /// <summary>
        /// Serves as both the input shown at Load and the result read back after OK.
        /// </summary>
        private double FTheDoubleValue;
        public double TheDoubleValue {
            get {
                return FTheDoubleValue;
            }
            set {
                FTheDoubleValue = value;
            }
        }

        public int MaxLength {
            set {
                FMaxStringLength = value;
            }
            get {
                return FMaxStringLength;
            }
        }

        public int NumDecimalPlaces {
            set {
                FNumDecimalPlaces = value;
            }
            get {
                return FNumDecimalPlaces;
            }
        }

        /// <summary>
        /// When true, Load leaves the text box empty instead of showing the formatted starting
        /// value.
        /// </summary>
        private bool FClearEdit;
        public bool ClearEdit {
            get {
                return FClearEdit;
            }
            set {
                FClearEdit = value;
            }
        }
        /// <summary>
        /// Controls three things: the visibility of the F2 hint, whether F2 toggles the sign, and
        /// whether the key filter lets '-' through.
        /// </summary>
        private bool FAllowNegative;
        public bool AllowNegative {
            get {
                return FAllowNegative;
            }
            set {
                FAllowNegative = value;
            }
        }

        public string Message {
            get {
                return labelMessage.Text;
            }
            set {
                labelMessage.Text = value;
            }
        }

        /// <summary>
        /// Rounds before formatting, so the box shows exactly the stored value. For example, with 2
        /// decimal places 3.14159 becomes 3.14 and shows "3.14". With 0 places, 2.5 rounds to even
        /// and gives 2, shown as "2".
        /// </summary>
        private void FormGetString_Load( object sender, EventArgs e ) {
            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();

            labelTogglePlusMinus.Visible = FAllowNegative;

            textBoxNew.MaxLength = FMaxStringLength;

            // Rounding happens even when ClearEdit empties the box, so a cancelled dialog still
            // leaves the rounded starting value.
            FTheDoubleValue = Math.Round( FTheDoubleValue, FNumDecimalPlaces );
            if( FClearEdit ) {
                textBoxNew.Text = "";
            }
            else {
                textBoxNew.Text = String.Format( "{0:F" + FNumDecimalPlaces.ToString() + "}", FTheDoubleValue );
            }

            // Selecting all the text means the first typed digit replaces the shown value rather
            // than appending to it.
            textBoxNew.Focus();
            textBoxNew.SelectAll();
        }

        /// <summary>
        /// Returns true only if the text parses in the current culture. An empty box fails both
        /// branches, and so does out-of-range input, because Convert throws. On failure the user is
        /// warned and the text is reselected for retyping.
        /// </summary>
        private bool ValidateNumber() {
            
            if( FNumDecimalPlaces == 0 ) {
                try {
                    // With 0 decimal places, "12.0" throws FormatException here, so an
                    // integer-only entry cannot contain a decimal point.
                    Convert.ToInt32( textBoxNew.Text );
                    return true;
                }
                catch {
                    MessageBox.Show( "Invalid Value - Must be an integer", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
                    textBoxNew.Focus();
                    textBoxNew.SelectAll();
                    return false;
                }
            }
            else {
                try {
                    Convert.ToDouble( textBoxNew.Text );
                    return true;
                }
                catch {
                    MessageBox.Show( "Invalid Value - Must be a number", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
                    textBoxNew.Focus();
                    textBoxNew.SelectAll();
                    return false;
                }
            }
            
        }

        /// <summary>
        /// Does nothing unless validation passes. Otherwise it stores the parsed text rounded to
        /// the configured places, for example "3.456" with 2 places gives 3.46, and closes with OK.
        /// </summary>
        private void DoOK() {
            if( ! ValidateNumber() ) {
                return;   
            }

            FTheDoubleValue = Math.Round( Convert.ToDouble( textBoxNew.Text ), FNumDecimalPlaces);
            DialogResult = DialogResult.OK;
            Close(); 
        }

        /// <summary>
        /// Leaves FTheDoubleValue as Load (or a sign toggle) last set it.
        /// </summary>
        private void DoCancel() {

            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void BtnOK_Click( object sender, EventArgs e ) {
            DoOK();
        }

        private void BtnCancel_Click( object sender, EventArgs e ) {
            DoCancel();
        }

        /// <summary>
        /// Validates, rounds and negates the current text, then writes it back formatted. For
        /// example, "12.5" with 2 places becomes -12.5 and is shown as "-12.50". The negated value
        /// is also stored in FTheDoubleValue before any OK or Cancel.
        /// </summary>
        private void TogglePosNeg() {
            if( !ValidateNumber() ) {
                return;
            }

            FTheDoubleValue = Math.Round( Convert.ToDouble( textBoxNew.Text ), FNumDecimalPlaces );
            FTheDoubleValue = FTheDoubleValue * -1;
            textBoxNew.Text = String.Format( "{0:F" + FNumDecimalPlaces.ToString() + "}", FTheDoubleValue );
            // Puts the caret after the last character so further typing appends.
            textBoxNew.SelectionStart = textBoxNew.Text.Length;
        }

        /// <summary>
        /// Enter confirms, Escape cancels, and F2 toggles the sign only when negatives are allowed.
        /// KeyMapper.CheckAndChangeKey is called for every key after that, including keys that have
        /// just closed the dialog.
        /// </summary>
        private void FormOptions_KeyDown( object sender, KeyEventArgs e ) {
            if( e.KeyCode == Keys.Enter ) {
                DoOK();
            }
            else if( e.KeyCode == Keys.Escape ) {
                DoCancel();
            }
            else if( e.KeyCode == Keys.F2 ) {
                if( FAllowNegative ) {
                    TogglePosNeg();
                }
            }

            // Change Key to Special Key if Under RD
            KeyMapper.CheckAndChangeKey( e.KeyCode );
        }

        /// <summary>
        /// Limits keys to digits, control characters, '.' and '-' (and drops '-' when negatives are
        /// off). The filter does not check how many points there are or where the minus sits, so
        /// "1.2.3" gets through and is rejected later by ValidateNumber.
        /// </summary>
        private void textBoxNew_KeyPress( object sender, KeyPressEventArgs e ) {
            if( !(Char.IsDigit( e.KeyChar ) || Char.IsControl( e.KeyChar ) || (e.KeyChar == '.') || (e.KeyChar == '-') )) {
                e.Handled = true;   // Not Allow Non-Control & Non-Numbers
            }

            if( ! FAllowNegative ) {
                if( e.KeyChar == '-' ) {
                    e.Handled = true;   // Not Allow '-'
                }
            }
            if( e.KeyChar == (char) 13 ) {
                e.Handled = true;   // Not Allow Carriage Return - Handled Elsewhere
            }
        }

        private void buttonClose_Click( object sender, EventArgs e ) {
            DoCancel();
        }

        /// <summary>
        /// Stops the status label started at Load once the dialog closes.
        /// </summary>
        private void FormGetNumber_Closed( object sender, EventArgs e ) {
            kbdStatusLabel1.Stop();
        }

        protected override void Dispose( bool disposing ) {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
            this.textBoxNew = new System.Windows.Forms.TextBox();
            this.labelMessage = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.labelTogglePlusMinus = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxNew
            // 
            this.textBoxNew.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Regular );
            this.textBoxNew.Location = new System.Drawing.Point( 14, 151 );
            this.textBoxNew.MaxLength = 20;
            this.textBoxNew.Name = "textBoxNew";
            this.textBoxNew.Size = new System.Drawing.Size( 209, 29 );
            this.textBoxNew.TabIndex = 0;
            this.textBoxNew.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.textBoxNew_KeyPress );
            // 
            // labelMessage
            // 
            this.labelMessage.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Regular );
            this.labelMessage.Location = new System.Drawing.Point( 14, 32 );
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size( 211, 117 );
            this.labelMessage.Text = "labelMessage khbjkbj  jihbuibjib uhbu u bu bu b uibhbjhbjbokb hbjohbojk bohbojkhb kjhbjkhbjkb j";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point( 13, 183 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 153, 20 );
            this.label1.Text = "F1 = . (Decimal Point)";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Highlight;
            this.panel1.Controls.Add( this.kbdStatusLabel1 );
            this.panel1.Controls.Add( this.buttonClose );
            this.panel1.Location = new System.Drawing.Point( 0, 0 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size( 240, 24 );
            // 
            // kbdStatusLabel1
            // 
            this.kbdStatusLabel1.BackColor = System.Drawing.Color.White;
            this.kbdStatusLabel1.Location = new System.Drawing.Point( 178, 3 );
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
            this.buttonClose.TabIndex = 2;
            this.buttonClose.TabStop = false;
            this.buttonClose.Text = "X";
            this.buttonClose.Click += new System.EventHandler( this.buttonClose_Click );
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnCancel.Font = new System.Drawing.Font( "Tahoma", 12F, System.Drawing.FontStyle.Bold );
            this.btnCancel.Location = new System.Drawing.Point( 3, 285 );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size( 109, 32 );
            this.btnCancel.TabIndex = 22;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Esc - Cancel";
            this.btnCancel.Click += new System.EventHandler( this.BtnCancel_Click );
            // 
            // BtnOk
            // 
            this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.BtnOk.Font = new System.Drawing.Font( "Tahoma", 12F, System.Drawing.FontStyle.Bold );
            this.BtnOk.Location = new System.Drawing.Point( 128, 285 );
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size( 109, 32 );
            this.BtnOk.TabIndex = 21;
            this.BtnOk.TabStop = false;
            this.BtnOk.Text = "Ent - OK";
            this.BtnOk.Click += new System.EventHandler( this.BtnOK_Click );
            // 
            // labelTogglePlusMinus
            // 
            this.labelTogglePlusMinus.Location = new System.Drawing.Point( 14, 203 );
            this.labelTogglePlusMinus.Name = "labelTogglePlusMinus";
            this.labelTogglePlusMinus.Size = new System.Drawing.Size( 153, 20 );
            this.labelTogglePlusMinus.Text = "F2 = Toggle +/-";
            // 
            // FormGetNumber
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.PowderBlue;
            this.ClientSize = new System.Drawing.Size( 240, 320 );
            this.ControlBox = false;
            this.Controls.Add( this.labelTogglePlusMinus );
            this.Controls.Add( this.btnCancel );
            this.Controls.Add( this.BtnOk );
            this.Controls.Add( this.panel1 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.labelMessage );
            this.Controls.Add( this.textBoxNew );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormGetNumber";
            this.Text = "Options";
            this.Load += new System.EventHandler( this.FormGetString_Load );
            this.Closed += new System.EventHandler( this.FormGetNumber_Closed );
            this.KeyDown += new System.Windows.Forms.KeyEventHandler( this.FormOptions_KeyDown );
            this.panel1.ResumeLayout( false );
            this.ResumeLayout( false );
        }
    }
}
