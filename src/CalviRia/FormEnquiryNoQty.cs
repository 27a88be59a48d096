/*
 * Implements a barcode enquiry screen that shows an item's details only if its barcode is both in
 * the user's scan file and in the PLU file. Barcodes arrive from the Return key in the text box or
 * from the laser scanner's GoodRead event, and both go through LookupBarcode, which picks the
 * display state through DoFormState. The arrow keys step through the user file's records and look
 * up each record's barcode the same way. The scanner is enabled only while the barcode box has
 * focus. The GoodRead handler is attached in Load and detached in Closed.
 */
using System;
using System.Windows.Forms;


using datalogic.device;

namespace CalviRia
{
	/// <summary>
	/// Summary description for FormEnquiryNoQty.
	/// </summary>
	public partial class FormEnquiryNoQty : System.Windows.Forms.Form
	{
		/// <summary>
		/// Display modes, numbered from 1; AskQuantity has no case in DoFormState, so passing it
		/// falls to default and changes nothing on screen.
		/// </summary>
		enum FormStates
		{
			ClearAll = 1, 
			ItemFoundAskBarcode,
			ItemNotFoundAskBarcode,
			AskQuantity
		}

		/// <summary>
		/// DisplayItemDetails reads its strings from this file, so it is called only after
		/// SearchForBarcode has returned true.
		/// </summary>
		private JointPLUFile EnqPLUFile;
		private UserFile EnqUserFile;
		LaserScanner BarcodeScanner;

		public FormEnquiryNoQty(JointPLUFile ThePLUFile, UserFile TheUserFile, LaserScanner TheScanner)
		{
			InitializeComponent();

			this.EnqPLUFile = ThePLUFile;
			this.EnqUserFile = TheUserFile;
			this.BarcodeScanner = TheScanner;
		}


		private void ClearItemDetails()
		{
			labelBarcode.Text = "";
			labelDesc.Text = "";
			labelCost.Text = "";
			labelSell.Text = "";
			labelSOH.Text = "";
			labelLaybyQty.Text = "";
			labelSalesOrderQty.Text = "";
			labelRecCount.Text = "";
		}

		private void DisplayItemDetails()
		{
			labelBarcode.Text = EnqPLUFile.GetBarcodeString();
			labelDesc.Text = EnqPLUFile.GetDescString();
			labelCost.Text = EnqPLUFile.GetCostPriceExString(true);
			labelSell.Text = EnqPLUFile.GetSalePriceIncString(true);
			labelSOH.Text = EnqPLUFile.GetSOHString();
			labelLaybyQty.Text = EnqPLUFile.GetLaybyQtyString();
			labelSalesOrderQty.Text = EnqPLUFile.GetSOQtyString();
			// Shows a 1-based position: with CurrRecordNb 0 and RecordCount 5 the label reads
			// "1/5".
			labelRecCount.Text = string.Format("{0:d}/{1:d}", this.EnqUserFile.CurrRecordNb+1, this.EnqUserFile.RecordCount);
		}

		private void DoFormState(FormStates State)
		{
			switch(State)
			{
				case FormStates.ClearAll:
					ClearItemDetails();
					textBoxBarcode.Enabled = true;
					textBoxBarcode.Text = "";
					textBoxBarcode.Focus();
					break;
				case FormStates.ItemFoundAskBarcode:
					DisplayItemDetails();
					textBoxBarcode.Enabled = true;
					textBoxBarcode.Text = "";
					textBoxBarcode.Focus();
					break;
				case FormStates.ItemNotFoundAskBarcode:
					ClearItemDetails();
					textBoxBarcode.Enabled = true;
					textBoxBarcode.Text = "";
					textBoxBarcode.Focus();
					break;
				default :
					return;
			}
		}

		private void FormEnquiryNoQty_Load(object sender, System.EventArgs e)
		{
            // The handler is removed again in FormEnquiryNoQty_Closed, so the scanner stops
            // calling into this form once it closes.
            BarcodeScanner.GoodRead += new GoodReadEventHandler(BarcodeScanner_GoodRead);
            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();

            // configure to suit options
            labelCostLabel.Visible = Defines.OptionsRec.ShowCostPrice;
            labelCost.Visible = Defines.OptionsRec.ShowCostPrice;
            labelSellLabel.Visible = Defines.OptionsRec.ShowSellPrice;
            labelSell.Visible = Defines.OptionsRec.ShowSellPrice;
            labelSOHLabel.Visible = Defines.OptionsRec.ShowSOH;
            labelSOH.Visible = Defines.OptionsRec.ShowSOH;
            labelLaybyQty.Visible = Defines.OptionsRec.ShowSOH;
            labelLaybyQtyLabel.Visible = Defines.OptionsRec.ShowSOH;
            labelSalesOrderQty.Visible = Defines.OptionsRec.ShowSOH;
            labelSalesOrderQtyLabel.Visible = Defines.OptionsRec.ShowSOH;
			// Starts blank, then shows the last record of the user file if one can be read and its
			// barcode is found in both files.
			DoFormState(FormStates.ClearAll);

			if (EnqUserFile.ReadLastRecord())
			{
				if (LookupBarcode(this.EnqUserFile.CurrUserRec.Barcode, "Unknown"))
					DoFormState(FormStates.ItemFoundAskBarcode);
			}

		}

		private void textBoxBarcode_GotFocus(object sender, EventArgs e)
		{
			// Enabling the scanner only while this box has focus ties scans to this box.
			this.BarcodeScanner.Enable();
		}

		private void textBoxBarcode_LostFocus(object sender, EventArgs e)
		{
			this.BarcodeScanner.Disable();
		}


		private void textBoxBarcode_KeyDown(object sender, KeyEventArgs e)
		{

			// Escape closes the form. Left, Right, Up and Down jump to the first, last, previous
			// and next record of the user file.
			if (e.KeyCode == Keys.Escape)
			{
				Close();
				return;
			}
			else if (e.KeyCode == Keys.Left)
			{
				pictureBoxFirst_Click(sender, e);
				return;
			}
			else if (e.KeyCode == Keys.Right)
			{
				pictureBoxLast_Click(sender, e);
				return;
			}
			else if (e.KeyCode == Keys.Up)
			{
				pictureBoxPrev_Click(sender, e);
				return;
			}
			else if (e.KeyCode == Keys.Down)
			{
				pictureBoxNext_Click(sender, e);
				return;
			}


			if (e.KeyCode == Keys.Return)
			{
				// An empty entry is ignored, with no message and no change to the display.
				if (textBoxBarcode.Text.Length == 0)
				{
					return;
				}
				LookupBarcode(textBoxBarcode.Text, "Unknown");
			}


		}

		private bool LookupBarcode(string barcodestr, string symbology)
		{
			// The length is checked on the raw input, before ManipulateBarcode changes it.
			if (barcodestr.Length > Defines.BARCODELEN)
			{
				MessageBox.Show(
					"The barcode is too long. It must be a maximum of 15 characters)",
					"Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation,
					MessageBoxDefaultButton.Button1);
				DoFormState(FormStates.ItemNotFoundAskBarcode);
				return false;
			}

			// Typed and navigated barcodes pass "Unknown" as symbology; only scanner reads pass
			// the type the scanner reported.
			string tempStr = EnqPLUFile.ManipulateBarcode(barcodestr, symbology);

			// The barcode must be in the user file first and then in the PLU file. Each failure
			// shows the normalised barcode between bars, clears the details and returns false.
			if (EnqUserFile.SeqSearchForFirstBarcode(tempStr) == false)
			{
				MessageBox.Show(
					"Item has not been scanned\n\n|" + tempStr + '|',
					"Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation,
					MessageBoxDefaultButton.Button1);
				DoFormState(FormStates.ItemNotFoundAskBarcode);
				return false;
			}	

			if(  EnqPLUFile.SearchForBarcode(tempStr) == false)
			{
				MessageBox.Show(
					"Item not on PLU file\n\n|" + tempStr + '|',
					"Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation,
					MessageBoxDefaultButton.Button1);
				DoFormState(FormStates.ItemNotFoundAskBarcode);
				return false;
			}
			else
			{
				DoFormState(FormStates.ItemFoundAskBarcode);
			}
			return true;
		}

		private void pictureBoxFirst_Click(object sender, System.EventArgs e)
		{

			// If the read fails, for example when there are no records, the display is left as it
			// was.
			if (!this.EnqUserFile.ReadFirstRecord())
			{
				return;
			}
			if (LookupBarcode(this.EnqUserFile.CurrUserRec.Barcode, "Unknown"))
				DoFormState(FormStates.ItemFoundAskBarcode);
		}

		private void pictureBoxPrev_Click(object sender, System.EventArgs e)
		{
			
			if (!this.EnqUserFile.ReadPrevRecord())
			{
				return;
			}
			if (LookupBarcode(this.EnqUserFile.CurrUserRec.Barcode, "Unknown"))
				DoFormState(FormStates.ItemFoundAskBarcode);
		}

		private void pictureBoxNext_Click(object sender, System.EventArgs e)
		{
			if (!this.EnqUserFile.ReadNextRecord())
			{
				return;
			}
			if (LookupBarcode(this.EnqUserFile.CurrUserRec.Barcode, "Unknown"))
				DoFormState(FormStates.ItemFoundAskBarcode);
		}

		private void pictureBoxLast_Click(object sender, System.EventArgs e)
		{
			
			if (!this.EnqUserFile.ReadLastRecord())
			{
				return;
			}
			if (LookupBarcode(this.EnqUserFile.CurrUserRec.Barcode, "Unknown"))
				DoFormState(FormStates.ItemFoundAskBarcode);
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void textBoxBarcode_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == 13) // return
			{
				// Swallows the Return character so it is not typed into the box; KeyDown has
				// already run the lookup for that key.
				e.Handled = true;
			}		
		}

		private void textBoxQty_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == 13) // return
			{
				e.Handled = true;
			}
		}

		public void BarcodeScanner_GoodRead(object sender, GoodReadEventArgs e)
		{
			// The box shows the raw scanned text, while the lookup also receives the scanner's
			// symbology for normalising.
			textBoxBarcode.Text = e.TheScanner.BarcodeDataAsText;
			LookupBarcode(e.TheScanner.BarcodeDataAsText, e.TheScanner.BarcodeTypeAsText);
		}

		private void FormEnquiryNoQty_Closed(object sender, EventArgs e)
		{
			// Stops the status label's timer after unhooking the scanner, which was passed in and
			// not created by this form.
			BarcodeScanner.GoodRead -= BarcodeScanner_GoodRead;
			kbdStatusLabel1.Stop();	
		}



	}

}
