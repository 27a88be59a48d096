/*
 * Runs a modal search screen that scans a product file for records whose description contains the
 * typed text, ignoring case, and lists their stock ID, description and barcode. Enter in the text
 * box calls DoSearch, which walks the file record by record and calls Application.DoEvents so that
 * Esc, routed through DoEsc, can clear FSearchingInProgress and end the loop early. Enter or OK on
 * the list copies the selected row into the three result fields, sets DialogResult to OK and
 * closes, so the caller reads ItemStockID, ItemDescription and ItemBarcode after the dialog
 * returns. Esc steps back one level at a time: stop the search, then clear the text, then cancel
 * the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalviRia {
	/// <summary>
	/// Summary description for FormSearchForItem.
	/// </summary>
	public class FormSearchForItem : System.Windows.Forms.Form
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
		private System.Windows.Forms.ColumnHeader columnHeaderBarcode;
		/// <summary>
		/// Supplied by the constructor and read by DoSearch through ReadFirstRecord, ReadNextRecord
		/// and CurrJointPLURec.
		/// </summary>
		private JointPLUFile	ItemJointPLUFile;

		/// <summary>
		/// Set only by SelectItemAndReturn; they hold meaningful values only after the dialog
		/// closes with DialogResult.OK.
		/// </summary>
		private int				FItemStockID;
		private string			FItemBarcode;
		private string			FItemDescription;

		/// <summary>
		/// Shared by DoSearch and DoEsc: DoSearch sets it and checks it after each record, and
		/// DoEsc clears it from an event that runs inside the loop's DoEvents calls.
		/// </summary>
		private bool			FSearchingInProgress;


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
			this.labelTitle.Text = "Item Search by Name";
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
			// FormSearchForItem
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
			this.Name = "FormSearchForItem";
			this.Text = "Search";
			this.Load += new System.EventHandler(this.FormSearchForItem_Load);
			this.Closed += new System.EventHandler(this.FormSearchForItem_Closed);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormSearchForItem_KeyPress);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSearchForItem_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public int ItemStockID {
			get {return FItemStockID;}
			set {FItemStockID = value;}
		}

		public string ItemBarcode {
			get {return FItemBarcode;}
			set {FItemBarcode = value;}
		}

		public string ItemDescription {
			get {return FItemDescription;}
			set {FItemDescription = value;}
		}


		public FormSearchForItem(JointPLUFile TheItemJointPLUFile) {
			InitializeComponent();

			ItemJointPLUFile = TheItemJointPLUFile;
		}
		#region Form events and keystroke handlers
		private void FormSearchForItem_Load(object sender, System.EventArgs e) {
			ResetControls(true);
		}

		private void FormSearchForItem_Closed(object sender, System.EventArgs e) {
			HideSIP();
		}

		private void btnOK_Click(object sender, System.EventArgs e) {
			SelectItemAndReturn();
		}

		private void buttonClose_Click(object sender, System.EventArgs e) {
			Close();
		}

		/// <summary>
		/// Empties the result list and disables OK because nothing is left to select; with false
		/// the typed text is kept and the caret moves to its end.
		/// </summary>
		private void ResetControls(bool ClearTextBox) {
			listViewSearchResults.Items.Clear();
			if (ClearTextBox)
				textBoxSearch.Text = "";
			else {									//clear text selection
				textBoxSearch.SelectionStart = textBoxSearch.Text.Length;
				textBoxSearch.SelectionLength = 0;
			}
			textBoxSearch.Focus();
			btnOK.Enabled = false;
			buttonSIP.Enabled = true;
		}

		/// <summary>
		/// While a search runs, this only clears the flag, and DoSearch then shows the abort
		/// message on its next check.
		/// </summary>
		private void DoEsc() {
			if (FSearchingInProgress) {
				FSearchingInProgress = false;
				if (listViewSearchResults.Items.Count <= 0)
					ResetControls(false);
			}
			else if (textBoxSearch.Text.Length > 0) {
				ResetControls(true);
			}
			else {
				this.DialogResult = DialogResult.Cancel;
				Close();
			}
		}

		/// <summary>
		/// Returns false when the file is empty, no record matches, or the limit is passed; the
		/// Enter handler then calls ResetControls(false), which clears any rows already listed.
		/// </summary>
		private bool DoSearch(string SearchText) {
			try {
				FSearchingInProgress = true;
				listViewSearchResults.Focus();
				textBoxSearch.Enabled = false;
                Cursor.Current = Cursors.WaitCursor;
				btnOK.Enabled = false;
				buttonSIP.Enabled = false;
				listViewSearchResults.Items.Clear();
				HideSIP();
				// Lets the list focus and the cleared rows repaint before the scan starts.
				Application.DoEvents();


				if (ItemJointPLUFile.ReadFirstRecord() == false)		//can't find a record
					return false;

				int Index;
				int ItemCount = 0;

				// The file is read once from its first record; a record matches if the search text
				// appears anywhere in its description.
				do {
                    Application.DoEvents();
                    Index = ItemJointPLUFile.CurrJointPLURec.Description.IndexOf(SearchText, StringComparison.CurrentCultureIgnoreCase);
                    if (Index != -1) {
                        ListViewItem LVI = new ListViewItem();
                        // The stock ID goes in column 0, which has zero width, so it is hidden but
                        // still readable by SelectItemAndReturn.
                        LVI.Text = ItemJointPLUFile.CurrJointPLURec.StockID.ToString();
                        LVI.SubItems.Add(ItemJointPLUFile.CurrJointPLURec.Description.Trim());
                        LVI.SubItems.Add(ItemJointPLUFile.CurrJointPLURec.Barcode.Trim());
                        listViewSearchResults.Items.Add(LVI);
                        ItemCount++;
                    }

                    // The count is checked after each match, so the 51st match ends the search:
                    // for example, 51 matching records produce the message and a false return even
                    // if more of the file is left to read.
                    if (ItemCount > 50) {
                        MessageBox.Show("Too many results\nPlease refine your search", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                } while (ItemJointPLUFile.ReadNextRecord() && FSearchingInProgress == true);

				// The user abort message is shown even when matches were found, and those matches
				// are still offered.
				if (FSearchingInProgress == false)
					MessageBox.Show("User abort\nIncomplete search", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

				if (ItemCount <= 0) {
					MessageBox.Show("No items found", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
					return false;
				}
				else {
					listViewSearchResults.Focus();
					listViewSearchResults.Items[0].Selected = true;
					btnOK.Enabled = true;
					return true;
				}
			}
			finally {
				// Runs on every exit, including the early returns, so the text box, keyboard
				// button and cursor are always restored.
				FSearchingInProgress = false;
				Cursor.Current = Cursors.Default;
				buttonSIP.Enabled = true;
                textBoxSearch.Enabled = true;
            }
		}

		private void SelectItemAndReturn() {
			ListView.SelectedIndexCollection SelectedItems = listViewSearchResults.SelectedIndices;
			// If several rows are selected, the last one wins; with none selected the dialog stays
			// open.
			if (SelectedItems.Count == 0) return;
			foreach (int Index in SelectedItems) {
				FItemStockID = Convert.ToInt32(listViewSearchResults.Items[Index].SubItems[0].Text);
				FItemDescription = listViewSearchResults.Items[Index].SubItems[1].Text;
				FItemBarcode = listViewSearchResults.Items[Index].SubItems[2].Text;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void textBoxSearch_GotFocus(object sender, System.EventArgs e) {
		}

		private void btnCancel_Click(object sender, System.EventArgs e) {
			DoEsc();
		}

		private void ShowSIP() {
			inputPanel1.Enabled = true;
			buttonSIP.Text = "Hide Kbd";
		}

		private void HideSIP() {
			inputPanel1.Enabled = false;
			buttonSIP.Text = "Show Kbd";
		}

		private void ToggleSIP() {
			if (inputPanel1.Enabled) {
				HideSIP();
			}
			else {
				ShowSIP();
			}
		}

		private void buttonSIP_Click(object sender, System.EventArgs e) {
			ToggleSIP();
			// Clears the list and sends focus back to the text box, so showing or hiding the
			// keyboard discards any results.
			ResetControls(false);
		}

		private void FormSearchForItem_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if (sender == textBoxSearch) {
				if (e.KeyCode == System.Windows.Forms.Keys.Escape)
					DoEsc();
				else if (e.KeyCode == System.Windows.Forms.Keys.Enter) {
					// Searches need at least two characters; a single character would match far
					// too many descriptions.
					if (textBoxSearch.Text.Length < 2)
						MessageBox.Show("Not enough characters. Please type more", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					else {
						if (!DoSearch(textBoxSearch.Text))
							ResetControls(false);
					}
				}
			}
			else if (sender == listViewSearchResults) {
				HideSIP();
				if (e.KeyCode == System.Windows.Forms.Keys.Escape)
					DoEsc();
				else if (e.KeyCode == System.Windows.Forms.Keys.Enter) {
					SelectItemAndReturn();
				}
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.F1) {
				ToggleSIP();
			}
		}

		private void FormSearchForItem_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			// Carriage return and Esc (27) are marked handled so the controls do no default
			// processing of them; KeyDown has already acted on these keys.
			if (e.KeyChar == '\r')
				e.Handled = true;
			if (e.KeyChar == (char) 27)
				e.Handled = true;
		}
		#endregion
	}
}
