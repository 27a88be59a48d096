/*
 * Shows the device's current date and time and asks the user to confirm them. Return, OK or the X
 * button closes the form with an OK result. Escape or the "Esc - No" button starts re-entry:
 * numeric-only prompts ask for a DDMMYYYY date and then an HHMM time, and each prompt repeats
 * until the input is valid or cancelled. The clock is then set from whatever the two labels show,
 * and the display is refreshed from the system clock.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RenroVik
{
	public class FormDateTime : System.Windows.Forms.Form
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		internal System.Windows.Forms.Button btnCancel;
		internal System.Windows.Forms.Button BtnOk;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelDate;
		private System.Windows.Forms.Label labelTime;

		public FormDateTime()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelTitle = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.BtnOk = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.labelDate = new System.Windows.Forms.Label();
			this.labelTime = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Highlight;
			this.panel1.Controls.Add(this.buttonClose);
			this.panel1.Controls.Add(this.labelTitle);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 24);
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.buttonClose.Location = new System.Drawing.Point(218, 2);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(21, 20);
			this.buttonClose.TabIndex = 2;
			this.buttonClose.TabStop = false;
			this.buttonClose.Text = "X";
			// 
			// labelTitle
			// 
			this.labelTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.labelTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.labelTitle.Location = new System.Drawing.Point(4, 4);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(201, 16);
			this.labelTitle.Text = "Date and Time";
			// 
			// btnCancel
			// 
			this.btnCancel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.btnCancel.Location = new System.Drawing.Point(3, 285);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(109, 32);
			this.btnCancel.TabIndex = 20;
			this.btnCancel.TabStop = false;
			this.btnCancel.Text = "Esc - No";
			this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// BtnOk
			// 
			this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.BtnOk.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.BtnOk.Location = new System.Drawing.Point(128, 285);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(109, 32);
			this.BtnOk.TabIndex = 19;
			this.BtnOk.TabStop = false;
			this.BtnOk.Text = "Ent - Yes";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(16, 36);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(164, 20);
			this.label3.Text = "Date";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(16, 103);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(164, 20);
			this.label2.Text = "Time";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(67, 240);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(103, 32);
			this.label1.Text = "Correct?";
			// 
			// labelDate
			// 
			this.labelDate.BackColor = System.Drawing.Color.Bisque;
			this.labelDate.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.labelDate.Location = new System.Drawing.Point(16, 58);
			this.labelDate.Name = "labelDate";
			this.labelDate.Size = new System.Drawing.Size(209, 32);
			this.labelDate.Text = "Date";
			// 
			// labelTime
			// 
			this.labelTime.BackColor = System.Drawing.Color.Bisque;
			this.labelTime.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.labelTime.Location = new System.Drawing.Point(16, 126);
			this.labelTime.Name = "labelTime";
			this.labelTime.Size = new System.Drawing.Size(209, 32);
			this.labelTime.Text = "Time";
			// 
			// FormDateTime
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.SandyBrown;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.labelTime);
			this.Controls.Add(this.labelDate);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.BtnOk);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDateTime";
			this.Text = "Options";
			this.Load += new System.EventHandler(this.FormDateTime_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDateTime_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Reads the system clock and formats it with the DateTimeFuncs helpers.
		/// </summary>
		private void DisplayCurrentDateTime()
		{
			labelDate.Text = DateTimeFuncs.GetDateStr(System.DateTime.Now);
			labelTime.Text = DateTimeFuncs.GetTimeStr(System.DateTime.Now);
		}

		private void FormDateTime_Load(object sender, System.EventArgs e)
		{
			DisplayCurrentDateTime();
		}

		/// <summary>
		/// The order matters: each accepted entry is written into its label, and the labels are the
		/// source for setting the clock. A cancelled prompt therefore leaves the shown value, and
		/// that value is still written to the clock.
		/// </summary>
		private void DoGetDateTime()
		{
			bool OK;
			String NewDate;
			FormGetString FormGetStr = new FormGetString(null);

			FormGetStr.Title = "Date";
			FormGetStr.Message = "Enter new Date in DDMMYYYY format";
			FormGetStr.MaxLength = 8;
			FormGetStr.NumericOnly = true;
			FormGetStr.EnableScanner = false;
			FormGetStr.AllowSIP = false;
			
			OK = false;
			// Loops until the input passes validation or the user cancels the prompt. Invalid
			// input shows an error and prompts again.
			while(!OK)
			{
				if(FormGetStr.ShowDialog() == DialogResult.OK)
				{
					NewDate = FormGetStr.TheString;
					if(DateTimeFuncs.ValidateDDMMYYYYDateString(NewDate))
					{
						labelDate.Text = DateTimeFuncs.DDMMYYYYToDateStr(NewDate);
						OK = true;
					}
					else
						MessageBox.Show("Invalid Date (" + NewDate + ")", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				}
				else
					OK = true;
			}
			FormGetStr.Dispose();

			// A fresh dialog is used for the time prompt, because the first one was disposed.
			FormGetString FormGetStr1 = new FormGetString(null);

			FormGetStr1.Title = "Time";
			FormGetStr1.Message = "Enter new Time in HHMM format";
			FormGetStr1.MaxLength = 4;
			FormGetStr1.NumericOnly = true;
			FormGetStr1.EnableScanner = false;
			FormGetStr1.AllowSIP = false;
			
			OK = false;
			while(!OK)
			{
				if(FormGetStr1.ShowDialog() == DialogResult.OK)
				{
					NewDate = FormGetStr1.TheString;
					if(DateTimeFuncs.ValidateHHMMTimeString(NewDate))
					{
						labelTime.Text = DateTimeFuncs.HHMMToTimeStr(NewDate);
						OK = true;
					}
					else
						MessageBox.Show("Invalid Time (" + NewDate + ")", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				}
				else
					OK = true;
			}
			FormGetStr1.Dispose();

			// Set the local date & time
			DateTimeFuncs.SetLocalTimeFromStrings(labelDate.Text, labelTime.Text);
			// Rereads the clock so the labels show the time the device now holds.
			DisplayCurrentDateTime();

		}

		private void BtnCancel_Click(object sender, System.EventArgs e)
		{
			DoGetDateTime();
		}

		/// <summary>
		/// KeyPreview lets these keys reach the form even when a control has focus.
		/// </summary>
		private void FormDateTime_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				DoGetDateTime();

			if (e.KeyCode == Keys.Return)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}
	}
}
