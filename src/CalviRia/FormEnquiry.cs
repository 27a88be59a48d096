/*
 * Runs a handheld scanned-item enquiry screen: the operator types or scans a barcode, the item
 * must already be in the user file and also be found in the PLU file, and its details and scanned
 * quantity are then shown. Depending on the function mode and the option flags, the operator can
 * change the quantity, the cost price ex tax or the sell price inc tax. Load subscribes to the
 * scanner, applies the display options and shows the last user record. Barcode entry from either
 * source goes through LookupBarcode, and DoFormState acts as a small state machine that decides
 * which edit box, label and button are visible. Edits are committed on Enter by the Update
 * methods, which then return to ItemFoundAskBarcode, and Closed unsubscribes from the scanner.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalviRia
{
    /// <summary>
    /// The form keeps no item data of its own; every displayed value is read from the current
    /// record of the shared user file and PLU file objects passed to the constructor.
    /// </summary>
    public class FormEnquiry : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox textBoxBarcode;
        private System.Windows.Forms.Label labelDesc;
        private System.Windows.Forms.Label labelBarcode;
        private System.Windows.Forms.Label labelCost;
        private System.Windows.Forms.Label labelCostLabel;
        private System.Windows.Forms.Label labelSellLabel;
        private System.Windows.Forms.Label labelSell;
        private System.Windows.Forms.Label labelQty;
        private System.Windows.Forms.Label labelQtyLabel;
        private System.Windows.Forms.Label labelNewQtyLabel;
        private System.Windows.Forms.TextBox textBoxQty;
        private System.Windows.Forms.Label labelExtSellPriceLabel;
        private System.Windows.Forms.Label labelSellExt;
        private System.Windows.Forms.Label labelCostExt;
        private System.Windows.Forms.Label labelExtCostPriceLabel;
        private System.Windows.Forms.Button BtnChangeQty;
        private System.Windows.Forms.Label labelRecCount;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;
        private System.Windows.Forms.Label labelSalesOrderQty;
        private System.Windows.Forms.Label labelLaybyQty;
        private System.Windows.Forms.Label labelSOH;
        private System.Windows.Forms.Label labelSalesOrderQtyLabel;
        private System.Windows.Forms.Label labelLaybyQtyLabel;
        private System.Windows.Forms.Label labelSOHLabel;

        private System.Windows.Forms.TextBox textBoxCostPriceEx;
        private System.Windows.Forms.Label labelNewCostPriceEx;
        private System.Windows.Forms.Button btnChangeCostPriceEx;

        private System.Windows.Forms.Label labelNewSellPriceInc;
        private System.Windows.Forms.TextBox textBoxSellPriceInc;

        private System.Windows.Forms.Label labelGPPercent;
        private System.Windows.Forms.Label labelGPPercentLabel;

        /// <summary>
        /// These collaborators are owned by the caller and shared with it, so record positions
        /// moved here stay moved after the form closes.
        /// </summary>
        private JointPLUFile EnqJointPLUFile;
        private UserFile EnqUserFile;
        private LaserScanner BarcodeScanner;
        /// <summary>
        /// This is the function mode the screen was opened for. It decides which edit buttons are
        /// offered and which labels are hidden at load.
        /// </summary>
        private Defines.Func TheFunc;
        /// <summary>
        /// Set only by UpdateUserRecord and used there to compute the quantity difference.
        /// </summary>
        private double QtyEntered;

        /// <summary>
        /// The sell price button is internal while the other controls are private, so code
        /// elsewhere in the assembly can reach it.
        /// </summary>
        internal System.Windows.Forms.Button btnChangeSellPriceInc;

        //-----------------------------------------------------------//

        public FormEnquiry(Defines.Func FuncType, JointPLUFile ThePLUFile, UserFile TheUserFile, LaserScanner TheScanner)
		{
            //
            // Required for Win Form Designer support
            //
            InitializeComponent();

            // InitializeComponent must run first so that the controls exist. These references must
            // be stored before Load fires, because Load uses all of them.
            TheFunc = FuncType;
            EnqJointPLUFile = ThePLUFile;
            EnqUserFile = TheUserFile;
            BarcodeScanner = TheScanner;
		}

		//-----------------------------------------------------------//

        private enum FormStates
        {
             /// <summary>
             /// Numbering starts at 1. The values are only used as switch labels in DoFormState.
             /// </summary>
             ClearAll = 1, ItemFoundAskBarcode, ItemNotFoundAskBarcode, AskQuantity, AskCostPriceEx, AskSellPriceInc
        }

        //-----------------------------------------------------------//

        private void ClearItemDetails ()
        {
            // Blanks the detail labels only. Control visibility is left to DoFormState.
            labelBarcode.Text = "";
            labelDesc.Text = "";
            labelCost.Text = "";
            labelSell.Text = "";
            labelSOH.Text = "";
            labelLaybyQty.Text = "";
            labelSalesOrderQty.Text = "";
            labelQty.Text = "";
            labelCostExt.Text = "";
            labelSellExt.Text = "";
            labelRecCount.Text = "";
            labelGPPercent.Text = "";
        }

       //-----------------------------------------------------------//

        private void DisplayItemDetails ()
        {
            labelBarcode.Text = EnqJointPLUFile.GetBarcodeString();
            labelDesc.Text = EnqJointPLUFile.GetDescString();
            // A user record with quantity zero shows the PLU file's cost; otherwise it shows the
            // cost held in the user record.
            if (EnqUserFile.CurrUserRec.Quantity == 0.0)    // If scan entry, nothing scanned yet !
                labelCost.Text = EnqJointPLUFile.GetCostPriceExString(true);
            else
                labelCost.Text = EnqUserFile.GetCostPriceExString(true);
            labelSell.Text = EnqJointPLUFile.GetSalePriceIncString(true);
            labelSOH.Text = EnqJointPLUFile.GetSOHString();
            labelLaybyQty.Text = EnqJointPLUFile.GetLaybyQtyString();
            labelSalesOrderQty.Text = EnqJointPLUFile.GetSOQtyString();
            // The item's AllowFractions flag controls how the scanned quantity is formatted.
            labelQty.Text = EnqUserFile.GetQtyString(EnqJointPLUFile.CurrJointPLURec.AllowFractions);
            labelCostExt.Text = EnqUserFile.GetCostPriceExTotString();
            labelSellExt.Text = EnqUserFile.GetSalePriceIncTotString();
            // CurrRecordNb is zero-based, so 1 is added for display: record index 4 of 10 shows as
            // "5/10".
            labelRecCount.Text = String.Format("{0:d}/{1:d}", EnqUserFile.CurrRecordNb + 1, EnqUserFile.RecordCount);

            // Calc & display GP%
            double GPPercent = GenFuncs.CalcGPPercent (EnqJointPLUFile.CurrJointPLURec.SalePriceExTax, EnqJointPLUFile.CurrJointPLURec.CostPriceExTax);
            // GP% comes from the PLU record's ex-tax sell and cost prices, not from the user
            // record, and is shown to two decimals (12.5 shows as "12.50"). Zero or negative
            // margins are coloured red.
            labelGPPercent.Text = String.Format("{0:f2}", GPPercent);
            if (GPPercent <= 0)
                labelGPPercent.ForeColor = Color.Red;
            else
                labelGPPercent.ForeColor = Color.Black;
        }

        //-----------------------------------------------------------//

        private void DoFormState (FormStates State)
        {
            // Each case sets the visibility of every edit control it cares about, but only
            // ClearAll touches Prev and Next; the other states leave those buttons as the caller
            // set them. The edit states move focus to their text box before disabling the barcode
            // box. Moving focus raises the barcode box's LostFocus handler, which disables the
            // scanner until the barcode box regains focus.
            switch (State)
            {
                // This is the full reset: item details are blanked, all three edit boxes are
                // emptied and hidden, Prev/Next are hidden and the barcode box is made ready for
                // input.
                case FormStates.ClearAll :
                    ClearItemDetails();

                    labelNewQtyLabel.Visible = false;
                    textBoxQty.Visible = false;
                    textBoxQty.Text = "";
                    BtnChangeQty.Visible = false;

                    labelNewCostPriceEx.Visible = false;
                    textBoxCostPriceEx.Visible = false;
                    textBoxCostPriceEx.Text = "";
                    btnChangeCostPriceEx.Visible = false;

                    labelNewSellPriceInc.Visible = false;
                    textBoxSellPriceInc.Visible = false;
                    textBoxSellPriceInc.Text = "";
                    btnChangeSellPriceInc.Visible = false;

                    btnNext.Visible = false;
                    btnPrev.Visible = false;

                    textBoxBarcode.Enabled = true;
                    textBoxBarcode.Text = "";
                    textBoxBarcode.Focus();

                    labelGPPercent.Text = "";
                    break;

                // Redisplays the item from the current records and returns to barcode entry. Here
                // cost change is offered only in GoodsReceived or PurchaseOrder mode, and sell
                // change only in GoodsReceived, SalesOrder or Quote mode. Both also need their
                // Show option and AllowPriceChanges to be on.
                case FormStates.ItemFoundAskBarcode :
                    DisplayItemDetails();

                    textBoxBarcode.Enabled = true;
                    textBoxBarcode.Text = "";
                    textBoxBarcode.Focus();

                    // Quantity can't be changed in PriceChange mode.
                    BtnChangeQty.Visible = (TheFunc != Defines.Func.PriceChange);

                    labelNewQtyLabel.Visible = false;
                    textBoxQty.Visible = false;

                    // Cost price change allowed when in goods received
                    if (( (TheFunc == Defines.Func.GoodsReceived) || (TheFunc == Defines.Func.PurchaseOrder)) &&
                        (Defines.OptionsRec.ShowCostPrice) && (Defines.OptionsRec.AllowPriceChanges) )
                        btnChangeCostPriceEx.Visible = true;
                    else
                        btnChangeCostPriceEx.Visible = false;
                    textBoxCostPriceEx.Visible = false;
                    labelNewCostPriceEx.Visible = false;

                    // Sell price change allowed when in goods received and sales orders and quotes
                    if ( ( (TheFunc == Defines.Func.GoodsReceived)
                           || (TheFunc == Defines.Func.SalesOrder)
                           ||  (TheFunc == Defines.Func.Quote)
                         )
                         && (Defines.OptionsRec.ShowSellPrice) && (Defines.OptionsRec.AllowPriceChanges) )
                        btnChangeSellPriceInc.Visible = true;
                    else
                        btnChangeSellPriceInc.Visible = false;
                    textBoxSellPriceInc.Visible = false;
                    labelNewSellPriceInc.Visible = false;
                    break;

                // Blanks the details and hides all edit buttons, so F2 to F4 do nothing until a
                // valid item is shown.
                case FormStates.ItemNotFoundAskBarcode :
                    ClearItemDetails();
                    
                    textBoxBarcode.Enabled = true;
                    textBoxBarcode.Text = "";
                    textBoxBarcode.Focus();

                    BtnChangeQty.Visible = false;

                    labelNewQtyLabel.Visible = false;
                    textBoxQty.Visible = false;

                    btnChangeCostPriceEx.Visible = false;
                    labelNewCostPriceEx.Visible = false;
                    textBoxCostPriceEx.Visible = false;

                    btnChangeSellPriceInc.Visible = false;
                    textBoxSellPriceInc.Visible = false;
                    labelNewSellPriceInc.Visible = false;

                    break;

                // The quantity box starts empty, so the operator types the full new quantity, not
                // a difference.
                case FormStates.AskQuantity :
                    BtnChangeQty.Visible = false;
                    btnChangeCostPriceEx.Visible = false;
                    btnChangeSellPriceInc.Visible = false;

                    labelNewQtyLabel.Visible = true;
                    textBoxQty.Visible = true;
                    textBoxQty.Text = "";
                    textBoxQty.Focus();
                    
                    textBoxBarcode.Enabled = false;

                    break;

                case FormStates.AskCostPriceEx :
                    BtnChangeQty.Visible = false;
                    btnChangeCostPriceEx.Visible = false;
                    btnChangeSellPriceInc.Visible = false;

                    labelNewCostPriceEx.Visible = true;
                    textBoxCostPriceEx.Visible = true;
                    // Pre-filled with the PLU file's current cost and selected, so typing replaces
                    // it while Enter alone keeps the value.
                    textBoxCostPriceEx.Text = EnqJointPLUFile.GetCostPriceExString(false, true);
                    textBoxCostPriceEx.SelectAll();
                    textBoxCostPriceEx.Focus();
                    
                    textBoxBarcode.Enabled = false;
                    break;

                case FormStates.AskSellPriceInc :
                    BtnChangeQty.Visible = false;
                    btnChangeCostPriceEx.Visible = false;
                    btnChangeSellPriceInc.Visible = false;

                    labelNewSellPriceInc.Visible = true;
                    textBoxSellPriceInc.Visible = true;
                    // Pre-filled with the PLU file's current sell price and selected, the same way
                    // as the cost box.
                    textBoxSellPriceInc.Text = EnqJointPLUFile.GetSalePriceIncString(false, true);
                    textBoxSellPriceInc.SelectAll();
                    textBoxSellPriceInc.Focus();
                    
                    textBoxBarcode.Enabled = false;
                    break;
            }
        }
          
        //-----------------------------------------------------------//

        private void GetPLUDataAndDisplay(string CurrBarcode)
        {
            // Used by load and by the first/prev/next/last navigation, after the user file has
            // already moved to a record. Only the PLU lookup is checked here.
            if (!EnqJointPLUFile.SearchForBarcode(CurrBarcode))  // sequential search
            {
               // The barcode is shown between | marks, which makes leading or trailing spaces
               // visible.
               MessageBox.Show("Item not on PLU file\n\n|"+CurrBarcode+"|", "Error",
				   MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
		       DoFormState(FormStates.ItemNotFoundAskBarcode);
               return;
            }
            // ClearAll runs before the display so the edit boxes are hidden, Prev/Next are hidden
            // and the barcode box gets focus again.
            DoFormState(FormStates.ClearAll);
            DisplayItemDetails();

            // The button rules here differ from DoFormState's ItemFoundAskBarcode case:
            // PriceChange mode also offers both cost and sell changes. The option flags are then
            // applied as an override that can only hide the buttons.
            BtnChangeQty.Visible = (TheFunc != Defines.Func.PriceChange);
            btnChangeCostPriceEx.Visible = ((TheFunc == Defines.Func.GoodsReceived) || (TheFunc == Defines.Func.PurchaseOrder) ||
                (TheFunc == Defines.Func.PriceChange));    // Cost price change allowed when in goods received
            if (!Defines.OptionsRec.ShowCostPrice || !Defines.OptionsRec.AllowPriceChanges)
                btnChangeCostPriceEx.Visible = false;
            btnChangeSellPriceInc.Visible = ((TheFunc == Defines.Func.GoodsReceived) || (TheFunc == Defines.Func.SalesOrder) ||
                (TheFunc == Defines.Func.Quote) || (TheFunc == Defines.Func.PriceChange));  // Sell price change allowed when in goods received and sales orders and quotes
            if (!Defines.OptionsRec.ShowSellPrice || !Defines.OptionsRec.AllowPriceChanges)
                btnChangeSellPriceInc.Visible = false;
        }
          
        //-----------------------------------------------------------//

        private void FormEnquiry_Load(object sender, System.EventArgs e)
        {
            // Paired with the unsubscribe in FormEnquiry_Closed.
            BarcodeScanner.GoodRead += new GoodReadEventHandler(BarcodeScanner_GoodRead);
            // Paired with kbdStatusLabel1.Stop in FormEnquiry_Closed.
            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();
            
            // These option-driven visibilities are set once here; DoFormState never changes them,
            // so they hold for the whole session.
            labelCostLabel.Visible = Defines.OptionsRec.ShowCostPrice;             // Help secure item details by turning off display of sensitive item info if needed
            labelCost.Visible = Defines.OptionsRec.ShowCostPrice;
            labelExtCostPriceLabel.Visible = Defines.OptionsRec.ShowCostPrice;
            labelCostExt.Visible = Defines.OptionsRec.ShowCostPrice;

            labelSellLabel.Visible = Defines.OptionsRec.ShowSellPrice;
            labelSell.Visible = Defines.OptionsRec.ShowSellPrice;
            labelExtSellPriceLabel.Visible = Defines.OptionsRec.ShowSellPrice;
            labelSellExt.Visible = Defines.OptionsRec.ShowSellPrice;

            labelSOHLabel.Visible = Defines.OptionsRec.ShowSOH;
            labelSOH.Visible = Defines.OptionsRec.ShowSOH;
            labelLaybyQty.Visible = Defines.OptionsRec.ShowSOH;
            labelLaybyQtyLabel.Visible = Defines.OptionsRec.ShowSOH;
            labelSalesOrderQty.Visible = Defines.OptionsRec.ShowSOH;
            labelSalesOrderQtyLabel.Visible = Defines.OptionsRec.ShowSOH;

            labelGPPercent.Visible = Defines.OptionsRec.ShowGPPercent;
            labelGPPercentLabel.Visible = Defines.OptionsRec.ShowGPPercent;

            // Extended totals are hidden in PriceChange and Labels modes.
            if ((TheFunc == Defines.Func.PriceChange) || (TheFunc == Defines.Func.Labels))
            {
                labelExtCostPriceLabel.Visible = false;
                labelCostExt.Visible = false;

                labelExtSellPriceLabel.Visible = false;
                labelSellExt.Visible = false;
            }

            // In PriceChange mode the quantity display and the quantity edit box stay hidden.
            if (TheFunc == Defines.Func.PriceChange)
            {
                labelNewQtyLabel.Visible = false;
                textBoxQty.Visible = false;
                labelQtyLabel.Visible = false;
                labelQty.Visible = false;
            }

            // With an empty user file ReadLastRecord fails and the screen stays blank, waiting for
            // a barcode.
            DoFormState(FormStates.ClearAll);
 
            if (EnqUserFile.ReadLastRecord())
                GetPLUDataAndDisplay(EnqUserFile.CurrUserRec.Barcode);
        }

        //-----------------------------------------------------------//

        private void textBoxBarcode_GotFocus(object sender, System.EventArgs e)
        {
            // The scanner is live only while the barcode box has focus, so a scan can't arrive
            // while a quantity or price is being edited.
            BarcodeScanner.Enable();
        }

        //-----------------------------------------------------------//

        private void textBoxBarcode_LostFocus(object sender, System.EventArgs e)
        {
            BarcodeScanner.Disable();
        }

        //-----------------------------------------------------------//

        private void textBoxBarcode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The checks are separate ifs, but only one KeyCode can match per event. F2 to F4 act
            // only when the matching button is visible, so the keys follow the same mode and
            // option rules as the buttons.
            if (e.KeyCode == Keys.Escape) Close();
            if (e.KeyCode == Keys.F2)
                { if (BtnChangeQty.Visible) DoFormState(FormStates.AskQuantity); }
            if (e.KeyCode == Keys.F3)
                { if (btnChangeCostPriceEx.Visible) DoFormState(FormStates.AskCostPriceEx); }
            if (e.KeyCode == Keys.F4)
                { if (btnChangeSellPriceInc.Visible) DoFormState(FormStates.AskSellPriceInc); }
            if (e.KeyCode == Keys.Left) pictureBoxFirst_Click(sender, e);      // Read the first record
            if (e.KeyCode == Keys.Right) pictureBoxLast_Click(sender, e);      // Read the last record
            if (e.KeyCode == Keys.Up) pictureBoxPrev_Click(sender, e);       // Read the prev record
            if (e.KeyCode == Keys.Down) pictureBoxNext_Click(sender, e);       // Read the next record
            // Typed barcodes have no known symbology, so "Unknown" is passed to ManipulateBarcode.
            if (e.KeyCode == Keys.Enter)
                if (textBoxBarcode.Text.Length != 0) LookupBarcode(textBoxBarcode.Text, "Unknown");
        }

        //-----------------------------------------------------------//

        private void LookupBarcode(string barcodestr, string symbology)
        {
            // The length is checked on the raw input, before any manipulation. Text set by the
            // scanner handler is not limited by the text box's MaxLength, so scanned data can
            // reach this check at any length.
            if (barcodestr.Length > Defines.BARCODELEN)
            {
                MessageBox.Show("The barcode is too long. It must be a maximum of 15 characters)", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                DoFormState(FormStates.ItemNotFoundAskBarcode);
                return;
            }

            // The manipulated form is what both files are searched with and what error messages
            // show.
            string TheBarcodeStr = EnqJointPLUFile.ManipulateBarcode(barcodestr, symbology);  // Will manipulate the barcode if necessary, such as UPCEAN

            // The item must first be in the user file, meaning it has been scanned, and then be in
            // the PLU file. Failing either check ends in ItemNotFoundAskBarcode.
            if (EnqUserFile.SeqSearchForFirstBarcode(TheBarcodeStr))     // Is the barcode in user file - sequential search
            {
                if (!EnqJointPLUFile.SearchForBarcode(TheBarcodeStr))  // sequential search
                {
                    MessageBox.Show("Item not on PLU file\n\n|" + TheBarcodeStr + "|", "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    DoFormState(FormStates.ItemNotFoundAskBarcode);
                    return;
                }
           
                // Prev/Next are only ever turned on here, and only when the user file reports
                // another record with the same barcode in that direction.
                DoFormState(FormStates.ItemFoundAskBarcode);
                if (EnqUserFile.CheckForNextBarcode(TheBarcodeStr)) btnNext.Visible = true;
                if (EnqUserFile.CheckForPrevBarcode(TheBarcodeStr)) btnPrev.Visible = true;
            }
            else
            {   
                MessageBox.Show("Item has not been scanned\n\n|"+TheBarcodeStr+"|", "Error",
				    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                DoFormState(FormStates.ItemNotFoundAskBarcode);
            }
        }
         
        //-----------------------------------------------------------//

        private bool UpdateUserRecord()
        {
            try
            {   // Round to 3dp as database only records to 3dp and that is what we are calculating with
                // Formatting to three decimals and parsing back rounds the entry: "2.34567"
                // becomes "    2.346" and then 2.346. Empty or non-numeric text throws and is
                // caught below.
                string tempstr = String.Format("{0,9:f3}", Double.Parse (textBoxQty.Text));
                QtyEntered = Double.Parse(tempstr);
            }
            catch
            {
                MessageBox.Show("Invalid Quantity", "Error",
				    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                // Re-entering AskQuantity clears the box for a fresh entry.
                DoFormState(FormStates.AskQuantity);
                return false;
            }
            
            // Must be an integer value if fractional value not allowed for the item
            if (!EnqJointPLUFile.CurrJointPLURec.AllowFractions)
            {
                // Int32.Parse rejects any decimal point, so "3" passes but "3.0" and "2.5" fail.
                // The quantity is then taken from the raw text as a whole number.
                try
                 {
                    int entered = Int32.Parse(textBoxQty.Text);
                    QtyEntered = Double.Parse (textBoxQty.Text);
                 }
                catch
                {
                    MessageBox.Show("Invalid Quantity - Must be an integer value", "Error",
				        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    DoFormState(FormStates.AskQuantity);
                    return false;
                }
            }

            // Only the difference is added to the record. If it holds 5 and the operator enters 8,
            // 3 is added; entering 2 adds -3. The PLU record's current cost and sell prices are
            // passed along.
            EnqUserFile.AddToExistingRecord(EnqJointPLUFile.CurrJointPLURec.CostPriceExTax, EnqJointPLUFile.CurrJointPLURec.SalePriceIncTax,
                QtyEntered - EnqUserFile.CurrUserRec.Quantity);     // When changing qty, need to add/subtract difference in qty compared to qty currently in record

            return true;
        }
        
        //-----------------------------------------------------------//

        private void textBoxQty_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape abandons the entry without changing any record. Enter on an empty box is
            // ignored.
            if (e.KeyCode == Keys.Escape) DoFormState(FormStates.ItemFoundAskBarcode);
            if (e.KeyCode == Keys.Enter)
                if (textBoxQty.Text.Length != 0)
                {
                    // On failure UpdateUserRecord has already reset the form to AskQuantity, so
                    // this returns without leaving that state.
                    if (!UpdateUserRecord())
                        return;

                    DoFormState(FormStates.ItemFoundAskBarcode);
                }
        }

        //-----------------------------------------------------------//

        private void BtnChangeQty_Click(object sender, System.EventArgs e)
        {
            DoFormState(FormStates.AskQuantity);
        }

        //-----------------------------------------------------------//

        private void pictureBoxFirst_Click(object sender, System.EventArgs e)
        {
            // Each Read call returns false when there is no record to move to. In that case the
            // screen is left as it was.
            if (!EnqUserFile.ReadFirstRecord())    // Read the first record
                return;
            GetPLUDataAndDisplay(EnqUserFile.CurrUserRec.Barcode);
        }

        //-----------------------------------------------------------//

        private void pictureBoxPrev_Click(object sender, System.EventArgs e)
        {
            if (!EnqUserFile.ReadPrevRecord())       // Read the prev record
                return;
            GetPLUDataAndDisplay(EnqUserFile.CurrUserRec.Barcode);
        }

        //-----------------------------------------------------------//

        private void pictureBoxNext_Click(object sender, System.EventArgs e)
        {
            if (!EnqUserFile.ReadNextRecord())       // Read the next record
                return;
            GetPLUDataAndDisplay(EnqUserFile.CurrUserRec.Barcode);
        }

        //-----------------------------------------------------------//

        private void pictureBoxLast_Click(object sender, System.EventArgs e)
        {
            if (!EnqUserFile.ReadLastRecord())    // Read the last record
                return;
            GetPLUDataAndDisplay(EnqUserFile.CurrUserRec.Barcode);
        }

        //-----------------------------------------------------------//

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            // Closing raises FormEnquiry_Closed, which releases the scanner subscription.
            Close ();
        }

        //-----------------------------------------------------------//

        private void textBoxBarcode_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // After KeyDown has acted on Enter, this marks the Enter character handled so the text
            // box does no further processing of it.
            if (e.KeyChar == (char) Keys.Enter)
                e.Handled = true;
        }

        //-----------------------------------------------------------//

        private void textBoxQty_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // The cost and sell price boxes are wired to this handler as well.
            if (e.KeyChar == (char) Keys.Enter)
                e.Handled = true;
        }

        //-----------------------------------------------------------//

        public void BarcodeScanner_GoodRead (System.Object sender, GoodReadEventArgs e)
        {
            // The scanned text is copied into the box for display. The scanner's reported
            // symbology is passed on so ManipulateBarcode can use it instead of "Unknown".
            textBoxBarcode.Text = e.TheScanner.BarcodeDataAsText;
            LookupBarcode (e.TheScanner.BarcodeDataAsText, e.TheScanner.BarcodeTypeAsText);
        }
               
        //-----------------------------------------------------------//

        private void FormEnquiry_Closed(object sender, EventArgs e)
        {
            // Removing the handler stops the shared scanner from calling into this closed form. A
            // new delegate for the same target and method compares equal, so the removal matches
            // the one added in Load.
            BarcodeScanner.GoodRead -= new GoodReadEventHandler(BarcodeScanner_GoodRead);
            kbdStatusLabel1.Stop();
        }

        //-----------------------------------------------------------//

        private void btnNext_Click(object sender, System.EventArgs e)
        {
            // Moves to the next user record with the same barcode; the PLU record stays valid
            // because the barcode is unchanged. Next stays visible only if yet another match
            // follows, while Prev is always shown after moving forward.
            EnqUserFile.SeqSearchForNextBarcode (EnqUserFile.CurrUserRec.Barcode);
            DoFormState(FormStates.ItemFoundAskBarcode);
            if (EnqUserFile.CheckForNextBarcode(EnqUserFile.CurrUserRec.Barcode)) btnNext.Visible = true; else btnNext.Visible = false;
            btnPrev.Visible = true;
        }

        //-----------------------------------------------------------//

        private void btnPrev_Click(object sender, System.EventArgs e)
        {
            // This is the mirror of btnNext_Click: Prev depends on an earlier match still
            // existing, and Next is always shown after moving back.
            EnqUserFile.SeqSearchForPrevBarcode(EnqUserFile.CurrUserRec.Barcode);
            DoFormState(FormStates.ItemFoundAskBarcode);
            if (EnqUserFile.CheckForPrevBarcode(EnqUserFile.CurrUserRec.Barcode)) btnPrev.Visible = true; else btnPrev.Visible = false;
            btnNext.Visible = true;
        }

        //-----------------------------------------------------------//

        private bool UpdateCostPriceInPLUAndUserRecord()
        {
            // Re-reading the current record makes sure the user file's current record number is
            // set before the update.
            if (!EnqUserFile.ReadCurrentRecord ()) 
                 return false;

            double CostPriceEx;
            try
            {   // Round to 4dp
                // Rounds to four decimals by formatting and parsing back: "1.23456" becomes
                // 1.2346.
                string tempstr = String.Format("{0,12:f4}", Double.Parse(textBoxCostPriceEx.Text)); 
                CostPriceEx = Double.Parse(tempstr);
            }
            catch
            {
                MessageBox.Show("Invalid Price", "Error",
				    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                // Re-entering AskCostPriceEx refills the box with the PLU file's current cost.
                DoFormState(FormStates.AskCostPriceEx);
                return false;
            }

            // The user file is changed before the PLU file. If the user file change fails the PLU
            // file is left untouched, but a PLU failure comes after the user file has already
            // changed.
            if (!EnqUserFile.ChangeCostPriceByStockID (CostPriceEx))
                 return false;
            if (!EnqJointPLUFile.ChangeCostPriceInExistingRecord(CostPriceEx))
                 return false;

            return true;
        }

        //-----------------------------------------------------------//

        private void textBoxCostPrice_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape abandons the change. Enter on an empty box does nothing.
            if (e.KeyCode == Keys.Escape)
                DoFormState(FormStates.ItemFoundAskBarcode);
            if (e.KeyCode == Keys.Enter)
                if (textBoxCostPriceEx.Text.Length != 0)
                {
                    // On failure the form stays in AskCostPriceEx, or in whatever state the failed
                    // step left it.
                    if (!UpdateCostPriceInPLUAndUserRecord ())
                        return;

                    DoFormState(FormStates.ItemFoundAskBarcode);
                }
        }

        //-----------------------------------------------------------//

        private void btnChangeCostPrice_Click(object sender, System.EventArgs e)
        {
            DoFormState(FormStates.AskCostPriceEx);
        }

        //-----------------------------------------------------------//

        private bool UpdateSalePriceInPLUAndUserRecord()
        {
            // The sell price path follows the same steps and order as the cost price path, but
            // uses the sell price box and the sell price change calls.
            if (!EnqUserFile.ReadCurrentRecord())               // To make sure current recno is set
                 return false;

            double SalePriceInc;
            try
            {   // Round to 4dp
                // Rounds to four decimals: "9.99995" parses to a value that is formatted with four
                // places and then parsed back.
                string tempstr = String.Format("{0,12:f4}", Double.Parse(textBoxSellPriceInc.Text));
                SalePriceInc = Double.Parse(tempstr);
            }
            catch
            {
                MessageBox.Show("Invalid Price", "Error",
				    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                DoFormState(FormStates.AskSellPriceInc);
                return false;
            }

            // The user file is updated first, then the PLU file; a user file failure skips the PLU
            // change.
            if( EnqUserFile.ChangeSellPriceByStockID(SalePriceInc) == false )
                 return false;
            if( EnqJointPLUFile.ChangeSellPriceInExistingRecord(SalePriceInc) == false )
                 return false;

            return true;
        }

        //-----------------------------------------------------------//

        private void textBoxSellPriceInc_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape abandons the sell price change; Enter commits it only when the box isn't
            // empty.
            if (e.KeyCode == Keys.Escape)
                DoFormState(FormStates.ItemFoundAskBarcode);
            if (e.KeyCode == Keys.Enter)
                if (textBoxSellPriceInc.Text.Length != 0)
                {
                    if (UpdateSalePriceInPLUAndUserRecord() == false )
                        return;

                    DoFormState(FormStates.ItemFoundAskBarcode);
                }
        }

        //-----------------------------------------------------------//

        private void btnChangeSellPriceInc_Click(object sender, System.EventArgs e)
        {
            DoFormState(FormStates.AskSellPriceInc);
        }

        //-----------------------------------------------------------//
        // Dispose
        
        protected override void Dispose( bool disposing )
        {
            // Only managed components are released when disposing is true; base disposal always
            // runs.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        
        #region Windows Form Designer generated code
        //-----------------------------------------------------------//

        private System.ComponentModel.IContainer components;

        //-----------------------------------------------------------//
		
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxBarcode = new System.Windows.Forms.TextBox();
            this.labelDesc = new System.Windows.Forms.Label();
            this.labelBarcode = new System.Windows.Forms.Label();
            this.labelCost = new System.Windows.Forms.Label();
            this.labelCostLabel = new System.Windows.Forms.Label();
            this.labelSellLabel = new System.Windows.Forms.Label();
            this.labelSell = new System.Windows.Forms.Label();
            this.labelQty = new System.Windows.Forms.Label();
            this.labelQtyLabel = new System.Windows.Forms.Label();
            this.labelNewQtyLabel = new System.Windows.Forms.Label();
            this.textBoxQty = new System.Windows.Forms.TextBox();
            this.labelExtSellPriceLabel = new System.Windows.Forms.Label();
            this.labelSellExt = new System.Windows.Forms.Label();
            this.labelCostExt = new System.Windows.Forms.Label();
            this.labelExtCostPriceLabel = new System.Windows.Forms.Label();
            this.BtnChangeQty = new System.Windows.Forms.Button();
            this.labelRecCount = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.labelSalesOrderQty = new System.Windows.Forms.Label();
            this.labelLaybyQty = new System.Windows.Forms.Label();
            this.labelSOH = new System.Windows.Forms.Label();
            this.labelSalesOrderQtyLabel = new System.Windows.Forms.Label();
            this.labelLaybyQtyLabel = new System.Windows.Forms.Label();
            this.labelSOHLabel = new System.Windows.Forms.Label();
            this.textBoxCostPriceEx = new System.Windows.Forms.TextBox();
            this.labelNewCostPriceEx = new System.Windows.Forms.Label();
            this.btnChangeCostPriceEx = new System.Windows.Forms.Button();
            this.btnChangeSellPriceInc = new System.Windows.Forms.Button();
            this.labelNewSellPriceInc = new System.Windows.Forms.Label();
            this.textBoxSellPriceInc = new System.Windows.Forms.TextBox();
            this.labelGPPercent = new System.Windows.Forms.Label();
            this.labelGPPercentLabel = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxBarcode
            // 
            this.textBoxBarcode.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.textBoxBarcode.Location = new System.Drawing.Point(3, 27);
            this.textBoxBarcode.MaxLength = 15;
            this.textBoxBarcode.Name = "textBoxBarcode";
            this.textBoxBarcode.Size = new System.Drawing.Size(234, 29);
            this.textBoxBarcode.TabIndex = 2;
            this.textBoxBarcode.Text = "textBoxBarcode";
            this.textBoxBarcode.GotFocus += new System.EventHandler(this.textBoxBarcode_GotFocus);
            this.textBoxBarcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxBarcode_KeyDown);
            this.textBoxBarcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxBarcode_KeyPress);
            this.textBoxBarcode.LostFocus += new System.EventHandler(this.textBoxBarcode_LostFocus);
            // 
            // labelDesc
            // 
            this.labelDesc.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelDesc.Location = new System.Drawing.Point(3, 113);
            this.labelDesc.Name = "labelDesc";
            this.labelDesc.Size = new System.Drawing.Size(234, 41);
            this.labelDesc.Text = "labelDesc";
            // 
            // labelBarcode
            // 
            this.labelBarcode.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelBarcode.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelBarcode.Location = new System.Drawing.Point(3, 91);
            this.labelBarcode.Name = "labelBarcode";
            this.labelBarcode.Size = new System.Drawing.Size(234, 20);
            this.labelBarcode.Text = "labelBarcode";
            // 
            // labelCost
            // 
            this.labelCost.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelCost.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelCost.Location = new System.Drawing.Point(140, 200);
            this.labelCost.Name = "labelCost";
            this.labelCost.Size = new System.Drawing.Size(97, 20);
            this.labelCost.Text = "labelCost";
            this.labelCost.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelCostLabel
            // 
            this.labelCostLabel.Location = new System.Drawing.Point(90, 202);
            this.labelCostLabel.Name = "labelCostLabel";
            this.labelCostLabel.Size = new System.Drawing.Size(50, 20);
            this.labelCostLabel.Text = "Cost Ex";
            this.labelCostLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSellLabel
            // 
            this.labelSellLabel.Location = new System.Drawing.Point(90, 180);
            this.labelSellLabel.Name = "labelSellLabel";
            this.labelSellLabel.Size = new System.Drawing.Size(50, 20);
            this.labelSellLabel.Text = "Sell Inc";
            this.labelSellLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSell
            // 
            this.labelSell.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSell.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelSell.Location = new System.Drawing.Point(140, 178);
            this.labelSell.Name = "labelSell";
            this.labelSell.Size = new System.Drawing.Size(97, 20);
            this.labelSell.Text = "labelSell";
            this.labelSell.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelQty
            // 
            this.labelQty.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelQty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelQty.Location = new System.Drawing.Point(140, 156);
            this.labelQty.Name = "labelQty";
            this.labelQty.Size = new System.Drawing.Size(97, 20);
            this.labelQty.Text = "labelQty";
            this.labelQty.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelQtyLabel
            // 
            this.labelQtyLabel.Location = new System.Drawing.Point(109, 156);
            this.labelQtyLabel.Name = "labelQtyLabel";
            this.labelQtyLabel.Size = new System.Drawing.Size(31, 20);
            this.labelQtyLabel.Text = "Qty";
            this.labelQtyLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelNewQtyLabel
            // 
            this.labelNewQtyLabel.Location = new System.Drawing.Point(62, 64);
            this.labelNewQtyLabel.Name = "labelNewQtyLabel";
            this.labelNewQtyLabel.Size = new System.Drawing.Size(66, 20);
            this.labelNewQtyLabel.Text = "New Qty";
            this.labelNewQtyLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxQty
            // 
            this.textBoxQty.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.textBoxQty.Location = new System.Drawing.Point(128, 59);
            this.textBoxQty.MaxLength = 15;
            this.textBoxQty.Name = "textBoxQty";
            this.textBoxQty.Size = new System.Drawing.Size(109, 29);
            this.textBoxQty.TabIndex = 12;
            this.textBoxQty.Text = "textBoxQty";
            this.textBoxQty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxQty_KeyDown);
            this.textBoxQty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxQty_KeyPress);
            // 
            // labelExtSellPriceLabel
            // 
            this.labelExtSellPriceLabel.Location = new System.Drawing.Point(90, 247);
            this.labelExtSellPriceLabel.Name = "labelExtSellPriceLabel";
            this.labelExtSellPriceLabel.Size = new System.Drawing.Size(50, 20);
            this.labelExtSellPriceLabel.Text = "Ext Sell";
            this.labelExtSellPriceLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSellExt
            // 
            this.labelSellExt.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSellExt.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelSellExt.Location = new System.Drawing.Point(140, 245);
            this.labelSellExt.Name = "labelSellExt";
            this.labelSellExt.Size = new System.Drawing.Size(97, 20);
            this.labelSellExt.Text = "labelSellExt";
            this.labelSellExt.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelCostExt
            // 
            this.labelCostExt.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelCostExt.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelCostExt.Location = new System.Drawing.Point(140, 267);
            this.labelCostExt.Name = "labelCostExt";
            this.labelCostExt.Size = new System.Drawing.Size(97, 20);
            this.labelCostExt.Text = "labelCostExt";
            this.labelCostExt.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelExtCostPriceLabel
            // 
            this.labelExtCostPriceLabel.Location = new System.Drawing.Point(74, 269);
            this.labelExtCostPriceLabel.Name = "labelExtCostPriceLabel";
            this.labelExtCostPriceLabel.Size = new System.Drawing.Size(66, 20);
            this.labelExtCostPriceLabel.Text = "Ext Cost";
            this.labelExtCostPriceLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // BtnChangeQty
            // 
            this.BtnChangeQty.Location = new System.Drawing.Point(61, 290);
            this.BtnChangeQty.Name = "BtnChangeQty";
            this.BtnChangeQty.Size = new System.Drawing.Size(58, 27);
            this.BtnChangeQty.TabIndex = 23;
            this.BtnChangeQty.TabStop = false;
            this.BtnChangeQty.Text = "F2  Qty";
            this.BtnChangeQty.Click += new System.EventHandler(this.BtnChangeQty_Click);
            // 
            // labelRecCount
            // 
            this.labelRecCount.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelRecCount.Location = new System.Drawing.Point(4, 269);
            this.labelRecCount.Name = "labelRecCount";
            this.labelRecCount.Size = new System.Drawing.Size(86, 18);
            this.labelRecCount.Text = "9999/9999";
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
            this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.Intermec;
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
            this.labelTitle.Size = new System.Drawing.Size(201, 16);
            this.labelTitle.Text = "Scanned Item Enquiry";
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(128, 134);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(55, 20);
            this.btnPrev.TabIndex = 42;
            this.btnPrev.TabStop = false;
            this.btnPrev.Text = "Prev";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(182, 134);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(55, 20);
            this.btnNext.TabIndex = 41;
            this.btnNext.TabStop = false;
            this.btnNext.Text = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // labelSalesOrderQty
            // 
            this.labelSalesOrderQty.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSalesOrderQty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelSalesOrderQty.Location = new System.Drawing.Point(3, 245);
            this.labelSalesOrderQty.Name = "labelSalesOrderQty";
            this.labelSalesOrderQty.Size = new System.Drawing.Size(87, 19);
            this.labelSalesOrderQty.Text = "labelSalesOrderQty";
            this.labelSalesOrderQty.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelLaybyQty
            // 
            this.labelLaybyQty.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelLaybyQty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelLaybyQty.Location = new System.Drawing.Point(3, 212);
            this.labelLaybyQty.Name = "labelLaybyQty";
            this.labelLaybyQty.Size = new System.Drawing.Size(87, 19);
            this.labelLaybyQty.Text = "labelLaybyQty";
            this.labelLaybyQty.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSOH
            // 
            this.labelSOH.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSOH.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelSOH.Location = new System.Drawing.Point(3, 179);
            this.labelSOH.Name = "labelSOH";
            this.labelSOH.Size = new System.Drawing.Size(87, 19);
            this.labelSOH.Text = "labelSOH";
            this.labelSOH.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSalesOrderQtyLabel
            // 
            this.labelSalesOrderQtyLabel.Location = new System.Drawing.Point(3, 230);
            this.labelSalesOrderQtyLabel.Name = "labelSalesOrderQtyLabel";
            this.labelSalesOrderQtyLabel.Size = new System.Drawing.Size(75, 19);
            this.labelSalesOrderQtyLabel.Text = "Sales Ord";
            // 
            // labelLaybyQtyLabel
            // 
            this.labelLaybyQtyLabel.Location = new System.Drawing.Point(3, 197);
            this.labelLaybyQtyLabel.Name = "labelLaybyQtyLabel";
            this.labelLaybyQtyLabel.Size = new System.Drawing.Size(40, 19);
            this.labelLaybyQtyLabel.Text = "Layby";
            // 
            // labelSOHLabel
            // 
            this.labelSOHLabel.Location = new System.Drawing.Point(3, 163);
            this.labelSOHLabel.Name = "labelSOHLabel";
            this.labelSOHLabel.Size = new System.Drawing.Size(66, 19);
            this.labelSOHLabel.Text = "In Stock";
            // 
            // textBoxCostPriceEx
            // 
            this.textBoxCostPriceEx.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.textBoxCostPriceEx.Location = new System.Drawing.Point(128, 59);
            this.textBoxCostPriceEx.MaxLength = 15;
            this.textBoxCostPriceEx.Name = "textBoxCostPriceEx";
            this.textBoxCostPriceEx.Size = new System.Drawing.Size(109, 29);
            this.textBoxCostPriceEx.TabIndex = 58;
            this.textBoxCostPriceEx.Text = "textBoxCostPrice";
            this.textBoxCostPriceEx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxCostPrice_KeyDown);
            this.textBoxCostPriceEx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxQty_KeyPress);
            // 
            // labelNewCostPriceEx
            // 
            this.labelNewCostPriceEx.Location = new System.Drawing.Point(4, 64);
            this.labelNewCostPriceEx.Name = "labelNewCostPriceEx";
            this.labelNewCostPriceEx.Size = new System.Drawing.Size(122, 20);
            this.labelNewCostPriceEx.Text = "New Cost Price Ex";
            this.labelNewCostPriceEx.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnChangeCostPriceEx
            // 
            this.btnChangeCostPriceEx.Location = new System.Drawing.Point(120, 290);
            this.btnChangeCostPriceEx.Name = "btnChangeCostPriceEx";
            this.btnChangeCostPriceEx.Size = new System.Drawing.Size(58, 27);
            this.btnChangeCostPriceEx.TabIndex = 82;
            this.btnChangeCostPriceEx.TabStop = false;
            this.btnChangeCostPriceEx.Text = "F3  Cost";
            this.btnChangeCostPriceEx.Click += new System.EventHandler(this.btnChangeCostPrice_Click);
            // 
            // btnChangeSellPriceInc
            // 
            this.btnChangeSellPriceInc.Location = new System.Drawing.Point(179, 290);
            this.btnChangeSellPriceInc.Name = "btnChangeSellPriceInc";
            this.btnChangeSellPriceInc.Size = new System.Drawing.Size(58, 27);
            this.btnChangeSellPriceInc.TabIndex = 105;
            this.btnChangeSellPriceInc.TabStop = false;
            this.btnChangeSellPriceInc.Text = "F4 Sell";
            this.btnChangeSellPriceInc.Click += new System.EventHandler(this.btnChangeSellPriceInc_Click);
            // 
            // labelNewSellPriceInc
            // 
            this.labelNewSellPriceInc.Location = new System.Drawing.Point(8, 64);
            this.labelNewSellPriceInc.Name = "labelNewSellPriceInc";
            this.labelNewSellPriceInc.Size = new System.Drawing.Size(118, 20);
            this.labelNewSellPriceInc.Text = "New Sell Price Inc";
            this.labelNewSellPriceInc.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxSellPriceInc
            // 
            this.textBoxSellPriceInc.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.textBoxSellPriceInc.Location = new System.Drawing.Point(128, 59);
            this.textBoxSellPriceInc.MaxLength = 15;
            this.textBoxSellPriceInc.Name = "textBoxSellPriceInc";
            this.textBoxSellPriceInc.Size = new System.Drawing.Size(109, 29);
            this.textBoxSellPriceInc.TabIndex = 107;
            this.textBoxSellPriceInc.Text = "textBoxSellPriceInc";
            this.textBoxSellPriceInc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSellPriceInc_KeyDown);
            this.textBoxSellPriceInc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxQty_KeyPress);
            // 
            // labelGPPercent
            // 
            this.labelGPPercent.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelGPPercent.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelGPPercent.Location = new System.Drawing.Point(179, 222);
            this.labelGPPercent.Name = "labelGPPercent";
            this.labelGPPercent.Size = new System.Drawing.Size(58, 20);
            this.labelGPPercent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelGPPercentLabel
            // 
            this.labelGPPercentLabel.Location = new System.Drawing.Point(135, 224);
            this.labelGPPercentLabel.Name = "labelGPPercentLabel";
            this.labelGPPercentLabel.Size = new System.Drawing.Size(43, 18);
            this.labelGPPercentLabel.Text = "GP%";
            this.labelGPPercentLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FormEnquiry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.labelGPPercent);
            this.Controls.Add(this.labelGPPercentLabel);
            this.Controls.Add(this.labelNewSellPriceInc);
            this.Controls.Add(this.textBoxSellPriceInc);
            this.Controls.Add(this.btnChangeSellPriceInc);
            this.Controls.Add(this.btnChangeCostPriceEx);
            this.Controls.Add(this.labelNewCostPriceEx);
            this.Controls.Add(this.labelSalesOrderQty);
            this.Controls.Add(this.labelLaybyQty);
            this.Controls.Add(this.labelSOH);
            this.Controls.Add(this.labelSalesOrderQtyLabel);
            this.Controls.Add(this.labelLaybyQtyLabel);
            this.Controls.Add(this.labelSOHLabel);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelRecCount);
            this.Controls.Add(this.BtnChangeQty);
            this.Controls.Add(this.labelSellExt);
            this.Controls.Add(this.labelCostExt);
            this.Controls.Add(this.labelNewQtyLabel);
            this.Controls.Add(this.textBoxQty);
            this.Controls.Add(this.labelQty);
            this.Controls.Add(this.labelSell);
            this.Controls.Add(this.labelCost);
            this.Controls.Add(this.labelBarcode);
            this.Controls.Add(this.labelDesc);
            this.Controls.Add(this.textBoxBarcode);
            this.Controls.Add(this.labelExtSellPriceLabel);
            this.Controls.Add(this.labelExtCostPriceLabel);
            this.Controls.Add(this.labelQtyLabel);
            this.Controls.Add(this.labelSellLabel);
            this.Controls.Add(this.labelCostLabel);
            this.Controls.Add(this.textBoxCostPriceEx);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEnquiry";
            this.Text = "Scanned Item Enquiry";
            this.Load += new System.EventHandler(this.FormEnquiry_Load);
            this.Closed += new System.EventHandler(this.FormEnquiry_Closed);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
  }
}
