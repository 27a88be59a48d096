/*
 * Shows a full-screen system menu where four visible buttons open a password-protected options
 * dialog, a clock dialog, a data-wipe sequence and an about box. A fifth slot is hidden. Each
 * entry can be chosen by clicking it, pressing Return on it, or typing its digit, and all three
 * routes call the same DoMenuItemN methods. The keyboard status label starts when the form loads
 * and stops when it closes. Each entry that opens a dialog stops the label while the dialog runs,
 * then turns alpha mode off and restarts it. Escape or the X button closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalviRia;

namespace RenroVik
{
	public class FormMenuSystem : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnMenuItem4;
		private System.Windows.Forms.Panel panel1;

		/// <summary>
		/// InitializeComponent never assigns this container, so it stays null and the null check in
		/// Dispose is what keeps Dispose from throwing.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label labelTitle;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnMenuItem2;

		#region Windows Form Designer generated code

		/// <summary>
		/// This method is required for Windows Forms designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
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
			// btnMenuItem1
			// 
			this.btnMenuItem1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.btnMenuItem1.Location = new System.Drawing.Point(39, 39);
			this.btnMenuItem1.Name = "btnMenuItem1";
			this.btnMenuItem1.Size = new System.Drawing.Size(188, 44);
			this.btnMenuItem1.TabIndex = 0;
			this.btnMenuItem1.Text = "Options";
			this.btnMenuItem1.Click += new System.EventHandler(this.btnMenuItem1_Click);
			this.btnMenuItem1.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
			this.btnMenuItem1.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
			this.btnMenuItem1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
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
			this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.ProConnect;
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
			this.labelTitle.Size = new System.Drawing.Size(148, 16);
			this.labelTitle.Text = "System Menu";
			// 
			// btnMenuItem2
			// 
			this.btnMenuItem2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.btnMenuItem2.Location = new System.Drawing.Point(39, 89);
			this.btnMenuItem2.Name = "btnMenuItem2";
			this.btnMenuItem2.Size = new System.Drawing.Size(188, 44);
			this.btnMenuItem2.TabIndex = 1;
			this.btnMenuItem2.Text = "Set Clock";
			this.btnMenuItem2.Click += new System.EventHandler(this.btnMenuItem1_Click);
			this.btnMenuItem2.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
			this.btnMenuItem2.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
			this.btnMenuItem2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(18, 97);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(17, 28);
			this.label2.Text = "2";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(18, 47);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(17, 28);
			this.label1.Text = "1";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(18, 147);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(17, 28);
			this.label3.Text = "3";
			// 
			// btnMenuItem3
			// 
			this.btnMenuItem3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.btnMenuItem3.Location = new System.Drawing.Point(39, 139);
			this.btnMenuItem3.Name = "btnMenuItem3";
			this.btnMenuItem3.Size = new System.Drawing.Size(188, 44);
			this.btnMenuItem3.TabIndex = 4;
			this.btnMenuItem3.Text = "Delete All Data";
			this.btnMenuItem3.Click += new System.EventHandler(this.btnMenuItem1_Click);
			this.btnMenuItem3.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
			this.btnMenuItem3.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
			this.btnMenuItem3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.label4.Location = new System.Drawing.Point(18, 197);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(17, 28);
			this.label4.Text = "4";
			// 
			// btnMenuItem4
			// 
			this.btnMenuItem4.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.btnMenuItem4.Location = new System.Drawing.Point(39, 189);
			this.btnMenuItem4.Name = "btnMenuItem4";
			this.btnMenuItem4.Size = new System.Drawing.Size(188, 44);
			this.btnMenuItem4.TabIndex = 7;
			this.btnMenuItem4.Text = "About";
			this.btnMenuItem4.Click += new System.EventHandler(this.btnMenuItem1_Click);
			this.btnMenuItem4.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
			this.btnMenuItem4.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
			this.btnMenuItem4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.label5.Location = new System.Drawing.Point(18, 247);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(17, 28);
			this.label5.Text = "5";
			this.label5.Visible = false;
			// 
			// btnMenuItem5
			// 
			this.btnMenuItem5.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.btnMenuItem5.Location = new System.Drawing.Point(39, 239);
			this.btnMenuItem5.Name = "btnMenuItem5";
			this.btnMenuItem5.Size = new System.Drawing.Size(188, 44);
			this.btnMenuItem5.TabIndex = 10;
			this.btnMenuItem5.Text = "MenuItem5";
			this.btnMenuItem5.Visible = false;
			this.btnMenuItem5.Click += new System.EventHandler(this.btnMenuItem1_Click);
			this.btnMenuItem5.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
			this.btnMenuItem5.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
			this.btnMenuItem5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
			// 
			// FormMenuSystem
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.DarkGray;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.label5);
			this.Controls.Add(this.btnMenuItem5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.btnMenuItem4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnMenuItem3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnMenuItem2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnMenuItem1);
			this.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMenuSystem";
			this.Load += new System.EventHandler(this.FormMenu_Load);
			this.Closed += new System.EventHandler(this.FormMenu_Closed);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormSystem_KeyPress);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSystem_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Button btnMenuItem1;
		private System.Windows.Forms.Button btnMenuItem3;

		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnMenuItem5;
		private System.Windows.Forms.Button buttonClose;

		private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;

		/// <summary>
		/// The scanner supplied by the caller, kept for the form's lifetime.
		/// </summary>
		private CalviRia.LaserScanner BarcodeScanner;

		public FormMenuSystem(CalviRia.LaserScanner TheScanner)
		{
			InitializeComponent();

			BarcodeScanner = TheScanner;
		}

		private void DoMenuItem1()
		{
			// Pause the status label for the whole password-and-options sequence; it is restarted
			// below whatever the password dialog returns.
			kbdStatusLabel1.Stop();
			FormPassword frmPassword = new FormPassword("<password>",true);
			if (frmPassword.ShowDialog() == DialogResult.OK)
			{
				FormOptions frmOptions = new FormOptions("CalviRia");
				frmOptions.ShowDialog();
				frmOptions.Dispose();
				// Runs only after the password dialog returned OK and the options dialog closed,
				// so saved settings are reloaded before the menu is used again.
				Defines.ReadOptions();
			}
			frmPassword.Dispose();
			// Alpha mode is forced off before each restart, the same as in the other dialog
			// entries.
			kbdStatusLabel1.AlphaModeOff();
			kbdStatusLabel1.Start();
		}

		private void DoMenuItem2()
		{
			kbdStatusLabel1.Stop();
			FormDateTime frmDateTime = new FormDateTime();
			frmDateTime.ShowDialog();
			frmDateTime.Dispose();
			kbdStatusLabel1.AlphaModeOff();
			kbdStatusLabel1.Start();
		}

		/// <summary>
		/// Uses only message boxes, so the status label is not stopped here. Each prompt defaults
		/// to No (Button2), so pressing Return without choosing declines.
		/// </summary>
		void DoMenuItem3()
		{
			if (MessageBox.Show("This will delete all the data files on the scanner. Are you sure?","Question",
				MessageBoxButtons.YesNo,MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				if (MessageBox.Show("If there is something you have not uploaded, it will be lost. Are you Really sure?",
					"Question",
					MessageBoxButtons.YesNo,MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					// Reached only after both confirmations are answered Yes.
					GenFuncs.DeleteFiles(Defines.DataPath + "Download.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "Upload.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "PurchaseOrder.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "GoodsReceived.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "ReturnedGoods.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "SalesOrder.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "Quote.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "Promotion.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "Stocktake.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "V11_Download.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "V11-NewItems.txt",false,false);
					// A third Yes is needed for the lookup files. Answering No skips only this
					// block, and the deletions below still run.
					if (MessageBox.Show("Delete Item List and other lookup files too?","Question",
						MessageBoxButtons.YesNo,MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						GenFuncs.DeleteOneFile(Defines.PLUFilename,false,false);
						GenFuncs.DeleteOneFile(Defines.StaffFilename,false,false);
						GenFuncs.DeleteOneFile(Defines.CustomerFilename,false,false);
						GenFuncs.DeleteOneFile(Defines.Customer2Filename,false,false);
						GenFuncs.DeleteOneFile(Defines.MOPFilename,false,false);
					}
					// These two files are removed whichever way the third question was answered.
					GenFuncs.DeleteOneFile(Defines.NewItemsFilename,false,false);
					GenFuncs.DeleteOneFile(Defines.SalesFilename,false,false);

					// Wildcard patterns go through DeleteFiles, while single paths taken from
					// Defines use DeleteOneFile.
					GenFuncs.DeleteFiles(Defines.DataPath + "V11_Stocktake_*.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "V11_PurchaseOrder_*.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "V11_GoodsReceived_*.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "V11_ReturnedGoods_*.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "V11_SalesOrder_*.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "V11_Quote_*.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "V11_Promotion_*.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "V11_Labels_*.txt",false,false);
					GenFuncs.DeleteFiles(Defines.DataPath + "V11_PriceChange_*.txt",false,false);
				}
			}
		}

		void DoMenuItem4()
		{
			kbdStatusLabel1.Stop();
			FormAbout frmAbout = new FormAbout();
			frmAbout.ShowDialog();
			frmAbout.Dispose();
			kbdStatusLabel1.AlphaModeOff();
			kbdStatusLabel1.Start();
		}

		/// <summary>
		/// Empty. Its button is hidden, and neither the click, Return nor digit handlers dispatch
		/// to it.
		/// </summary>
		void DoMenuItem5()
		{
		}

		/// <summary>
		/// Shared Click handler for all five menu buttons, dispatching by sender identity. A click
		/// from btnMenuItem5 matches no branch and does nothing.
		/// </summary>
		private void btnMenuItem1_Click(object sender, System.EventArgs e)
		{
			if (sender == btnMenuItem1)
			{
				DoMenuItem1();
			}
			else if (sender == btnMenuItem2)
			{
				DoMenuItem2();
			}
			else if (sender == btnMenuItem3)
			{
				DoMenuItem3();
			}
			else if (sender == btnMenuItem4)
			{
				DoMenuItem4();
			}
		}

		/// <summary>
		/// Shared KeyDown handler. Only Return triggers an entry, using the same sender mapping as
		/// the click handler.
		/// </summary>
		private void btnMenuItem1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				if (sender == btnMenuItem1)
				{
					DoMenuItem1();
				}
				else if (sender == btnMenuItem2)
				{
					DoMenuItem2();
				}
				else if (sender == btnMenuItem3)
				{
					DoMenuItem3();
				}
				else if (sender == btnMenuItem4)
				{
					DoMenuItem4();
				}
			}
 		}

		/// <summary>
		/// Because KeyPreview is on, the form sees digits whichever button has focus. Focusing
		/// first turns the chosen button blue, and DoEvents lets that repaint happen before a modal
		/// dialog blocks. Any other character, including '5', is ignored.
		/// </summary>
		private void FormSystem_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '1')
			{
				btnMenuItem1.Focus();
				System.Windows.Forms.Application.DoEvents();
				DoMenuItem1();
			}
			else if (e.KeyChar == '2')
			{
				btnMenuItem2.Focus();
				System.Windows.Forms.Application.DoEvents();
				DoMenuItem2();
			}
			else if (e.KeyChar == '3')
			{
				btnMenuItem3.Focus();
				System.Windows.Forms.Application.DoEvents();
				DoMenuItem3();
			}
			else if (e.KeyChar == '4')
			{
				btnMenuItem4.Focus();
				System.Windows.Forms.Application.DoEvents();
				DoMenuItem4();
			}
		}

		/// <summary>
		/// Because of KeyPreview, Escape closes the menu from any focused control.
		/// </summary>
		private void FormSystem_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Shared by all five buttons, this marks the focused entry in blue. The LostFocus handler
		/// below restores the default text colour.
		/// </summary>
		private void btnMenuItem1_GotFocus(object sender, System.EventArgs e)
		{
			((Button)sender).ForeColor = Color.Blue;
		}

		private void btnMenuItem1_LostFocus(object sender, System.EventArgs e)
		{
			((Button)sender).ForeColor = SystemColors.ControlText;
		}

		/// <summary>
		/// Starts the status label when the form loads; the Closed handler stops it again.
		/// </summary>
		private void FormMenu_Load(object sender, System.EventArgs e)
		{
			kbdStatusLabel1.AlphaModeOff();
			kbdStatusLabel1.Start();
		}

		private void FormMenu_Closed(object sender, System.EventArgs e)
		{
			kbdStatusLabel1.Stop();
		}
	}
}
