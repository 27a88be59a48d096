/*
 * Searches the customer file for a name fragment, lists the matching customers and hands the
 * chosen one's ID, name and barcode back to the caller through properties, with DialogResult.OK.
 * Keys drive the form: Enter in the text box runs DoSearch, Enter in the list returns the selected
 * row, and Esc goes through DoEsc, which steps back one level at a time. DoSearch and DoEsc share
 * FSearchingInProgress. Because the scan loop pumps messages with Application.DoEvents, an Esc
 * pressed during a scan is handled mid-loop, clears the flag and ends the scan early. The caller's
 * Customer2File is walked from its first record on every search.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalviRia
{
	public class FormSearchForCustomer : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView listViewSearchResults;
		private System.Windows.Forms.ColumnHeader columnHeaderStockID;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.TextBox textBoxSearch;
		private System.Windows.Forms.Button btnCancel;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.Button buttonSIP;
		private System.Windows.Forms.ColumnHeader columnHeaderDescription;

		/// <summary>
		/// Supplied by the constructor. Every search starts with ReadFirstRecord, so this form
		/// moves the file's current record.
		/// </summary>
		private Customer2File TheCustomerFile;

		/// <summary>
		/// These three fields are filled only by SelectItemAndReturn from the chosen row. A
		/// cancelled dialog leaves them as they were.
		/// </summary>
		private int FCustomerID;
		private string FCustomerBarcode;
		private string FCustomerName;
		private System.Windows.Forms.ColumnHeader columnHeaderBarcode;
		/// <summary>
		/// True only while DoSearch is scanning. DoEsc clears it to stop the loop, and DoSearch's
		/// finally block clears it on every exit.
		/// </summary>
		private bool FSearchingInProgress;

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
			this.components = new System.ComponentModel.Container();
			this.listViewSearchResults = new System.Windows.Forms.ListView();
			this.columnHeaderStockID = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderBarcode = new System.Windows.Forms.ColumnHeader();
			this.btnOK = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelTitle = new System.Windows.Forms.Label();
			this.textBoxSearch = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.buttonSIP = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listViewSearchResults
			// 
			this.listViewSearchResults.Columns.Add(this.columnHeaderStockID);
			this.listViewSearchResults.Columns.Add(this.columnHeaderDescription);
			this.listViewSearchResults.Columns.Add(this.columnHeaderBarcode);
			this.listViewSearchResults.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.listViewSearchResults.FullRowSelect = true;
			this.listViewSearchResults.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewSearchResults.Location = new System.Drawing.Point(3, 66);
			this.listViewSearchResults.Name = "listViewSearchResults";
			this.listViewSearchResults.Size = new System.Drawing.Size(234, 222);
			this.listViewSearchResults.TabIndex = 0;
			this.listViewSearchResults.View = System.Windows.Forms.View.Details;
			this.listViewSearchResults.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormSearchForItem_KeyPress);
			this.listViewSearchResults.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSearchForItem_KeyDown);
			// 
			// columnHeaderStockID
			// 
			this.columnHeaderStockID.Text = "Stock ID";
			this.columnHeaderStockID.Width = 0;
			// 
			// columnHeaderDescription
			// 
			this.columnHeaderDescription.Text = "Description";
			this.columnHeaderDescription.Width = 234;
			// 
			// columnHeaderBarcode
			// 
			this.columnHeaderBarcode.Text = "Barcode";
			this.columnHeaderBarcode.Width = 150;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(164, 290);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(73, 27);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "Ent OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.buttonClose.Location = new System.Drawing.Point(219, 2);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(21, 20);
			this.buttonClose.TabIndex = 1;
			this.buttonClose.Text = "X";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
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
			// labelTitle
			// 
			this.labelTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.labelTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.labelTitle.Location = new System.Drawing.Point(4, 4);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(201, 16);
			this.labelTitle.Text = "Customer Search by Name";
			// 
			// textBoxSearch
			// 
			this.textBoxSearch.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.textBoxSearch.Location = new System.Drawing.Point(3, 28);
			this.textBoxSearch.MaxLength = 20;
			this.textBoxSearch.Name = "textBoxSearch";
			this.textBoxSearch.Size = new System.Drawing.Size(234, 35);
			this.textBoxSearch.TabIndex = 4;
			this.textBoxSearch.GotFocus += new System.EventHandler(this.textBoxSearch_GotFocus);
			this.textBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSearchForItem_KeyDown);
			this.textBoxSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormSearchForItem_KeyPress);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(3, 290);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(73, 27);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Esc Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// buttonSIP
			// 
			this.buttonSIP.Location = new System.Drawing.Point(77, 290);
			this.buttonSIP.Name = "buttonSIP";
			this.buttonSIP.Size = new System.Drawing.Size(86, 27);
			this.buttonSIP.TabIndex = 31;
			this.buttonSIP.TabStop = false;
			this.buttonSIP.Text = "Show Kbd";
			this.buttonSIP.Click += new System.EventHandler(this.buttonSIP_Click);
			// 
			// FormSearchForCustomer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.buttonSIP);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.textBoxSearch);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.listViewSearchResults);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSearchForCustomer";
			this.Text = "Search";
			this.Load += new System.EventHandler(this.FormSearchForItem_Load);
			this.Closed += new System.EventHandler(this.FormSearchForItem_Closed);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormSearchForItem_KeyPress);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSearchForItem_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public int CustomerID
		{
			get { return(FCustomerID); }
			set { FCustomerID = value; }
		}
		public string CustomerBarcode
		{
			get { return(FCustomerBarcode); }
			set { FCustomerBarcode = value; }
		}
		public string CustomerName
		{
			get { return(FCustomerName); }
			set { FCustomerName= value; }
		}

		public FormSearchForCustomer(Customer2File CustomerFile)
		{
			InitializeComponent();

			TheCustomerFile = CustomerFile;
		}

		private void FormSearchForItem_Load(object sender, System.EventArgs e)
		{
			ResetControls(true);
		}

		private void FormSearchForItem_Closed(object sender, System.EventArgs e)
		{
			HideSIP();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			SelectItemAndReturn();
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Always empties the results and disables OK until a later search succeeds. Passing false
		/// keeps the typed text and puts the caret at its end, so the user can refine the search.
		/// </summary>
		private void ResetControls(bool ClearTextBox)
		{
			listViewSearchResults.Items.Clear();

			if (ClearTextBox == true)
			{
				textBoxSearch.Text = "";
			}
			else
			{
				textBoxSearch.SelectionStart = textBoxSearch.Text.Length;
				textBoxSearch.SelectionLength = 0;
			}
			textBoxSearch.Focus();

			btnOK.Enabled = false;
			buttonSIP.Enabled = true;	
		}

		/// <summary>
		/// Esc backs out in three stages: it stops a running search, then clears typed text, then
		/// cancels and closes the form. For example, after typing "smi", a first Esc clears the box
		/// and a second Esc closes the dialog.
		/// </summary>
		private void DoEsc()
		{
			if (FSearchingInProgress == true)
			{
				FSearchingInProgress = false;
				if (listViewSearchResults.Items.Count <= 0)
				{
					// A stopped search with no rows restores the text box for editing. A stopped
					// search with rows keeps them for selection.
					ResetControls(false);
				}
				return;
			}

			// If there's text to delete
			if (textBoxSearch.Text.Length > 0)
			{
				ResetControls(true);
				return;
			}

			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Returns true only when at least one record matched and the scan did not overflow. On
		/// false the caller calls ResetControls(false), which clears any partial rows.
		/// </summary>
		private bool DoSearch(string SearchText)
		{
			int FoundAt;
			int NumItemsFound = 0;
			string CustomerName;
			ListViewItem Item;

			try
			{
				FSearchingInProgress = true;
				// Focus moves to the list before the text box is disabled, so an Esc pressed
				// during the scan reaches the list's KeyDown handler and then DoEsc.
				listViewSearchResults.Focus();
                textBoxSearch.Enabled = false;
				Cursor.Current = Cursors.WaitCursor;
				btnOK.Enabled = false;
				buttonSIP.Enabled = false;
				listViewSearchResults.Items.Clear();
				this.HideSIP();	

                // Lets the disabled controls and the wait cursor repaint before the scan starts.
                Application.DoEvents();

				if (TheCustomerFile.ReadFirstRecord() == false)
				{
					return false;
				}

				do
				{
                    // Pumps messages once per record, which is what lets a user abort show up as
                    // FSearchingInProgress == false.
                    Application.DoEvents();
					// The text searched is given names, surname and company joined by spaces, so a
					// fragment can match any of the three.
					CustomerName = TheCustomerFile.CurrCustomerRec.GivenNames.Trim()+ " " + TheCustomerFile.CurrCustomerRec.Surname.Trim() + " " + TheCustomerFile.CurrCustomerRec.Company.Trim();
					CustomerName = CustomerName.Trim();

					// Find requested pattern, ignoring case
					FoundAt = CustomerName.IndexOf(SearchText, StringComparison.CurrentCultureIgnoreCase);
					// Only whether the fragment is present matters. Its position is ignored.
					if (FoundAt != -1)
					{
						Item = new ListViewItem();
						Item.Text = TheCustomerFile.CurrCustomerRec.ID.ToString();
						Item.SubItems.Add(CustomerName);
						Item.SubItems.Add(TheCustomerFile.CurrCustomerRec.Barcode);
						listViewSearchResults.Items.Add(Item);

						NumItemsFound++;
					}

					// The check runs after the row is added, so the 51st match ends the search
					// with false.
					if (NumItemsFound > 50)
					{
						MessageBox.Show("Too many results\nPlease refine your search", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return false;
					}

				}while(TheCustomerFile.ReadNextRecord() == true && FSearchingInProgress == true);

				// An aborted search that found rows still falls through and offers those partial
				// results.
				if (FSearchingInProgress == false)
				{
					MessageBox.Show("User abort\nIncomplete search", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				}

				if (NumItemsFound <= 0)
				{
					MessageBox.Show("No items found", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
					return false;
				}

				listViewSearchResults.Focus();
				// The first row is preselected, so Enter returns it at once.
				listViewSearchResults.Items[0].Selected = true;
				btnOK.Enabled = true;
				return true;
			}

			finally
			{
				// Runs on every return, including the early ones, so input is always re-enabled.
				FSearchingInProgress = false;
				Cursor.Current = Cursors.Default;	
				buttonSIP.Enabled = true;
                textBoxSearch.Enabled = true;
			}
		}

		/// <summary>
		/// Column 0 holds the ID as text and is parsed back to int. Column 1 is the combined name
		/// and column 2 is the barcode. If several indices are selected, the last one wins.
		/// </summary>
		private void SelectItemAndReturn()
		{
			ListView.SelectedIndexCollection SelectedItems = listViewSearchResults.SelectedIndices;
			if (SelectedItems.Count == 0) return;
			foreach(int Index in SelectedItems)
			{
				FCustomerID = Convert.ToInt32(listViewSearchResults.Items[Index].SubItems[0].Text);
				FCustomerName = listViewSearchResults.Items[Index].SubItems[1].Text;
				FCustomerBarcode = listViewSearchResults.Items[Index].SubItems[2].Text;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void textBoxSearch_GotFocus(object sender, System.EventArgs e)
		{
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DoEsc();
		}

		/// <summary>
		/// Enabling the InputPanel shows the soft keyboard. The button caption always shows the
		/// action the next press will take.
		/// </summary>
		private void ShowSIP()
		{
			inputPanel1.Enabled = true;
			buttonSIP.Text = "Hide Kbd";
		}

		private void HideSIP()
		{
			inputPanel1.Enabled = false;
			buttonSIP.Text = "Show Kbd";
		}

		private void ToggleSIP()
		{
			if(inputPanel1.Enabled == true)
			{
				this.HideSIP();
			}
			else
			{
				this.ShowSIP();
			}
		}

		private void buttonSIP_Click(object sender, System.EventArgs e)
		{
			this.ToggleSIP();	
			// Puts focus back in the text box without losing its text.
			this.ResetControls(false);	
		}

		/// <summary>
		/// One handler serves the form, the text box and the list, and it routes by sender. F1
		/// toggles the keyboard only when the form itself raises the event.
		/// </summary>
		private void FormSearchForItem_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (sender == textBoxSearch)
			{
				if (e.KeyCode == Keys.Escape)
				{
					this.DoEsc();
				}
				else if (e.KeyCode == Keys.Enter)
				{
					// Fewer than two characters never starts a scan.
					if (textBoxSearch.Text.Length < 2)
					{
						MessageBox.Show("Not enough characters. Please type more", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					}
					else
					{
						if (this.DoSearch(textBoxSearch.Text) == false)
						{
							this.ResetControls(false);
						}
					}
				}
			}
			else if (sender == listViewSearchResults)
			{
				// Any key in the list hides the soft keyboard before the key is acted on.
				this.HideSIP();	

				if (e.KeyCode == Keys.Escape)
				{
					this.DoEsc();
				}
				else if (e.KeyCode == Keys.Enter)
				{
					SelectItemAndReturn();
				}
			}
			else
			{
				// Toggle SIP if required
				if (e.KeyCode == Keys.F1)
				{
					this.ToggleSIP();
				}
			}
		}

		private void FormSearchForItem_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Stop unhandled Beep()s
			if (e.KeyChar == (char) Keys.Enter)
			{
				// Enter and Esc are already acted on in KeyDown.
				e.Handled = true;
			}

			if (e.KeyChar == (char) Keys.Escape)
			{
				e.Handled = true;
			}
		}
	}
}
