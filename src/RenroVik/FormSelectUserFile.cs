/*
 * Chooses the data file for one job type in \Backup\BLData\. Each file there is named path + job
 * prefix + user identifier + ".txt". GetUserFilename finds that job's existing files. With none it
 * asks for a new identifier, and with one it asks whether to add to it. With several it either
 * asks for a new identifier or fills the list and shows this form modally, returning the row
 * picked through DoOK. A new name is asked for again while it equals an existing file's path. The
 * scanner passed in is only handed on to FormGetString for entering the identifier. A cancelled
 * choice returns an empty string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RenroVik;
using CalviRia;

namespace RenroVik
{
	public class FormSelectUserFile : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set by GetUserFilename. Its order matches the rows of listViewFiles, which DoOK relies
		/// on to map a row index back to a full path.
		/// </summary>
		private string[] FileList;
		/// <summary>
		/// The result returned after the modal list closes. DoCancel sets it to an empty string.
		/// </summary>
		private string SelectedFilename;

		private CalviRia.LaserScanner BarcodeScanner;

		private System.Windows.Forms.ListView listViewFiles;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		internal System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ColumnHeader columnHeader1;

		private datalogic.device.Beeper beeper1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public FormSelectUserFile(CalviRia.LaserScanner TheScanner)
		{
			InitializeComponent();

			BarcodeScanner = TheScanner;
		}


		/// <summary>
		/// Maps the selected row's index to the FileList entry at the same position. If several
		/// rows are selected, the last one wins.
		/// </summary>
		private void DoOK()
		{
			SelectedFilename = "";
			for (int i=0 ; i < listViewFiles.Items.Count; i++)
			{
				if (listViewFiles.Items[i].Selected == true)
				{
					SelectedFilename = FileList[i];
				}
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void DoCancel()
		{
			SelectedFilename = "";
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			DoOK();
		}

		/// <summary>
		/// KeyPreview is on, so Enter and Esc reach this handler even while the list has focus.
		/// </summary>
		private void FormSelectUserFile_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				DoOK();
			}
			else if (e.KeyCode == Keys.Escape)
			{
				DoCancel();
			}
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
			this.listViewFiles = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.btnOK = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelTitle = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.beeper1 = new datalogic.device.Beeper();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listViewFiles
			// 
			this.listViewFiles.Columns.Add(this.columnHeader1);
			this.listViewFiles.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.listViewFiles.FullRowSelect = true;
			this.listViewFiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewFiles.Location = new System.Drawing.Point(5, 29);
			this.listViewFiles.Name = "listViewFiles";
			this.listViewFiles.Size = new System.Drawing.Size(230, 248);
			this.listViewFiles.TabIndex = 0;
			this.listViewFiles.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Description";
			this.columnHeader1.Width = 224;
			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.btnOK.Location = new System.Drawing.Point(126, 281);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(109, 32);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "Ent - OK";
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
			this.labelTitle.Text = "Select File";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.btnCancel.Location = new System.Drawing.Point(4, 281);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(109, 32);
			this.btnCancel.TabIndex = 21;
			this.btnCancel.TabStop = false;
			this.btnCancel.Text = "Esc - Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click_1);
			// 
			// beeper1
			// 
			this.beeper1.Frequency = 440;
			this.beeper1.Time = 1000;
			// 
			// FormSelectUserFile
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.listViewFiles);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSelectUserFile";
			this.Text = "Select File";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSelectUserFile_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			DoCancel ();
		}

		/// <summary>
		/// Removes the first occurrence of the path, then of the prefix, then of the suffix. For
		/// example, \Backup\BLData\ + prefix + "Aisle3.txt" gives "Aisle3". An empty prefix is
		/// found at index 0 and removes nothing.
		/// </summary>
		private string GetIdentifierStringFromFname(string Path, string Prefix, string Suffix, string Filename)
		{
			int FoundAt;
			string Identifier = Filename;
			
			FoundAt = Identifier.IndexOf(Path);
			if (FoundAt >= 0)
			{
				Identifier = Identifier.Remove(FoundAt, Path.Length);
			}

			FoundAt = Identifier.IndexOf(Prefix);
			if (FoundAt >= 0)
			{
				Identifier = Identifier.Remove(FoundAt, Prefix.Length);
			}

			FoundAt = Identifier.IndexOf(Suffix);
			if (FoundAt >= 0)
			{
				Identifier = Identifier.Remove(FoundAt, Suffix.Length);
			}
			return Identifier;
		}


		/// <summary>
		/// Applies the same folder, prefix and suffix rules as GetUserFilename, so the identifier
		/// matches what the list shows.
		/// </summary>
		public string GetIdentifierFromFilename(string Filename, Defines.Func TheFunc)
		{
			string Path = @"\Backup\BLData\";
			string Prefix = GetPrefixByFunc(TheFunc);
			string Suffix = ".txt";
			return GetIdentifierStringFromFname(Path, Prefix, Suffix, Filename);
		}


		/// <summary>
		/// Returns an empty string if the identifier prompt is cancelled. A blank entry becomes "No
		/// Identifier". For example, entering "A1" gives path + prefix + "A1.txt".
		/// </summary>
		private string GetNewUserFilename(string Path, string Prefix, string Suffix, Defines.Func TheFunc)
		{
			string NewStocktakeIdentifierString;

			FormGetString TheForm = new FormGetString(BarcodeScanner);
			TheForm.Title = "Enter Identifier";
			TheForm.Message = "Enter or scan a number or some text to help you identify this " + GetFuncNameByFunc(TheFunc) + " file";
			if (TheForm.ShowDialog() == DialogResult.Cancel)
			{
				TheForm.Dispose();
				return "";
			}
			NewStocktakeIdentifierString = TheForm.TheString;
			if (NewStocktakeIdentifierString.Length == 0)
			{
				NewStocktakeIdentifierString = "No Identifier";
			}
			TheForm.Dispose();

			return (Path + Prefix + NewStocktakeIdentifierString + Suffix);
		}

		/// <summary>
		/// Supplies the job name used in every prompt. An unknown job yields an error text instead
		/// of throwing.
		/// </summary>
		private string GetFuncNameByFunc(Defines.Func TheFunc)
		{
			switch(TheFunc)
			{
				case Defines.Func.Stocktake:
					return ("Stocktake");
				case Defines.Func.PurchaseOrder:
					return ("Purchase Order");
				case Defines.Func.GoodsReceived:
					return ("Goods Received");
				case Defines.Func.ReturnedGoods:
					return ("Returned Goods");
				case Defines.Func.SalesOrder:
					return ("Sales Orders");

				case Defines.Func.Quote:
					return ("Quotes");
				
				case Defines.Func.Promotion:
					return ("Promotions");
				
				case Defines.Func.Labels:
					return ("Labels");

				case Defines.Func.PriceChange:
					return ("Price Change");

				default:
					return ("Error - unknown function");
			}
		}

		/// <summary>
		/// The prefix is both part of new filenames and the search pattern. The empty default makes
		/// the pattern "*.txt", which matches every text file in the folder.
		/// </summary>
		private string GetPrefixByFunc(Defines.Func TheFunc)
		{
			switch(TheFunc)
			{
				case Defines.Func.Stocktake:
					return ("V11_Stocktake_");
				case Defines.Func.PurchaseOrder:
					return ("V11_PurchaseOrder_");
				case Defines.Func.GoodsReceived:
					return ("V11_GoodsReceived_");
				case Defines.Func.ReturnedGoods:
					return ("V11_ReturnedGoods_");
				case Defines.Func.SalesOrder:
					return ("V11_SalesOrder_");
				case Defines.Func.Quote:
					return ("V11_Quote_");
				
				case Defines.Func.Promotion:
					return ("V11_Promotion_");

				case Defines.Func.Labels:
					return ("V11_Labels_");

				case Defines.Func.PriceChange:
					return ("V11_PriceChange_");
				default:
					return ("");
			}
		}


		public string GetUserFilename(Defines.Func TheFunc)
		{
			string Path = @"\Backup\BLData\";
			string Prefix;
			string Suffix = ".txt";
			ListViewItem Item;
			string NewStocktakeFilenameString;
			string FileIdentifierString;
			long FListIndex, FListIndex2;

			Prefix = GetPrefixByFunc (TheFunc);

			// GetFiles returns full paths, rebuilt as Path + file name so that they can be compared
			// directly with names built as Path + Prefix + identifier + Suffix.
			FileList	= Array.ConvertAll(System.IO.Directory.GetFiles(@"\Backup\BLData\", (Prefix + "*.txt")), f => Path + System.IO.Path.GetFileName(f));

			// If we don't have any files
			if (FileList.Length == 0)
			{
				return(this.GetNewUserFilename(Path, Prefix, Suffix, TheFunc));
			}
			// If we have just 1 ask if they want to add to it
			else if (FileList.Length == 1)
			{
				FileIdentifierString = GetIdentifierStringFromFname(Path, Prefix, Suffix, FileList[0]);

				// Only a No answer starts a new file. Any other result reuses the single existing
				// file.
				if (new FormQuestion("A " + GetFuncNameByFunc(TheFunc) + " file exists.\r\n\r\n" + FileIdentifierString + "\r\n\r\nAdd to this file?\r\n\r\n(Select No to start a new one)").ShowDialog() == DialogResult.No)
				{
					// Start new - have to check they don't use an existing name
					bool FilenameIsOK;
					do
					{
						FilenameIsOK = true;
						NewStocktakeFilenameString = this.GetNewUserFilename(Path, Prefix, Suffix, TheFunc);

						// The check ignores letter case, as the file system does, and the prompt
						// repeats until no path matches. A cancelled prompt yields an empty
						// string, which matches no path, so the loop ends and returns it.
						for (FListIndex = 0 ; FListIndex < FileList.Length; FListIndex++)
						{
							if (String.Compare(FileList[FListIndex], NewStocktakeFilenameString, StringComparison.OrdinalIgnoreCase) == 0)
							{
								beeper1.Beep(700, 400);
								MessageBox.Show("A file with this identifier already exists\r\nPlease enter a different one", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
								FilenameIsOK = false;
							}
						}
					}while(FilenameIsOK == false);				
					return (NewStocktakeFilenameString);
				}
				else
				{
					// Use First One
					return (FileList[0]);
				}
			}
			else
			{
                // The same No-means-new rule applies when several files exist.
                if (new FormQuestion(GetFuncNameByFunc(TheFunc) + " files already exist.\r\n\r\nAdd to an existing file?\r\n\r\n(Select No to start a new one)").ShowDialog() == DialogResult.No)
				{
					// Start new - have to check they don't use an existing name
					bool FilenameIsOK;
					do
					{
						FilenameIsOK = true;
						NewStocktakeFilenameString = this.GetNewUserFilename(Path, Prefix, Suffix, TheFunc);

						for (FListIndex = 0 ; FListIndex < FileList.Length; FListIndex++)
						{
							if (String.Compare(FileList[FListIndex], NewStocktakeFilenameString, StringComparison.OrdinalIgnoreCase) == 0)
							{
								beeper1.Beep(700, 400);
								MessageBox.Show("A file with this identifier already exists\r\nPlease enter a different one", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
								FilenameIsOK = false;
							}
						}
					}while(FilenameIsOK == false);				
					return (NewStocktakeFilenameString);
				}
				else
				{
					// Show a list
					for (FListIndex2 = 0 ; FListIndex2 < FileList.Length; FListIndex2++)
					{
						// Rows show only the identifier part of each name, in FileList order.
						Item = new ListViewItem(GetIdentifierStringFromFname(Path, Prefix, Suffix, FileList[FListIndex2]));
						listViewFiles.Items.Add ( Item );
					}

					listViewFiles.Focus();
					// The first row is preselected, so Enter picks it immediately.
					listViewFiles.Items[0].Selected = true;
					// Blocks until DoOK or DoCancel closes the form. SelectedFilename then holds
					// the chosen path or an empty string.
					ShowDialog();
					return(SelectedFilename);
				}
			}
		}

		private void btnCancel_Click_1(object sender, System.EventArgs e)
		{
			DoCancel();
		}
	}
}
