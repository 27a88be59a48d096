/*
 * Runs the point-of-sale screen for one sale at a time. Barcodes arrive from the laser scanner's
 * GoodRead event, from typing plus Enter, or from the search dialog, and all go through
 * LookupBarcode, which finds the item in the joint PLU file and adds it to CurrSalesTxn with
 * quantity 1. The form's key handler maps F1 to the item menu, F2 to payment, F3 and F4 to
 * quantity change and removal of the selected row, and Escape to clearing, refocusing or leaving.
 * Around modal dialogs the scan handler is detached and the keyboard status label stopped, then
 * both restored. A paid sale is finalised, appended to the sales file and optionally printed to a
 * Bluetooth or cabled printer.
 */
using System;
using System.Windows.Forms;
using datalogic.device;
using RenroVik;

namespace CalviRia
{
    public partial class FormSales : Form
    {
        private enum FormStates
        {
            ClearAll,
            ItemFoundAskBarcode,
            ItemNotFoundAskBarcode,
            AskQuantity,
            AskSellPriceInc,
            PriceChanged
        }

        //Constructor -------------------------------------------------------------------------------------------------------

        public FormSales(Defines.Func FuncType, LaserScanner TheScanner, string Title, System.Drawing.Color BackgroundColor,
                            long StaffID, string StaffBarcode, long CustomerID, string CustomerBarcode, bool CustomerHasAccount,
                            BLBTPrinter TheBTPrinter, SerialPrinter TheCablePrinter,
                            bool UseNoPrinter, bool UseBluetoothPrinter, bool UseCabledPrinter)
		{
			// InitializeComponent must run first, since the lines below write to labelTitle and
			// other designer-created controls.
			InitializeComponent();

            labelTitle.Text = Title;
			TheFunc = FuncType;
            this.BackColor = BackgroundColor;
			// The scanner is shared with the caller and with the dialogs opened here; this form
			// only enables, disables and attaches its GoodRead handler, and never disposes it.
			BarcodeScanner = TheScanner;

            CurrStaffID = StaffID;
            CurrStaffBarcode = StaffBarcode;
            CurrCustomerID = CustomerID;
            CurrCustomerBarcode = CustomerBarcode;
    
            CurrCustomerHasAccount = CustomerHasAccount;

            BTPrinter = TheBTPrinter;
            CablePrinter = TheCablePrinter;
            // FUseNoPrinter is checked first by BtnPayment_Click, CreateReceipt and PrintReceipt
            // and skips all printing; the other two flags choose the printer inside PrintReceipt.
            FUseNoPrinter = UseNoPrinter;
            FUseBluetoothPrinter = UseBluetoothPrinter;
            FUseCabledPrinter = UseCabledPrinter;

            // Receipt header text and whether to close after each paid sale are read once here, so
            // a changed setting takes effect only for a newly created form.
            BLXMLIniFile Settings = new BLXMLIniFile("\\Backup\\BLData", "CalviRia");
            FReceiptHeaderText = Settings.GetSetting("Sales", "ReceiptHeaderText", "Receipt Header Text");
            FPromptCustomerEachSale = Settings.GetSetting("Sales", "PromptCustomerEachSale", false);


		}

        //End Constructor ---------------------------------------------------------------------------------------------------

        private void FormSale_Load(object sender, EventArgs e)
        {
            // The handler is attached here and detached in FormSale_Closed; dialogs opened from
            // this form detach and reattach it the same way, so a scan is not processed by this
            // form while a dialog is up.
            BarcodeScanner.GoodRead += new GoodReadEventHandler(BarcodeScanner_GoodRead);
            BarcodeScanner.Enable();

            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();

            // The same AllowCreateItemsNOF option is checked in LookupBarcode, where it decides
            // between an error and offering to add an unknown item.
            ItemJointPLUFile = new JointPLUFile(Defines.OptionsRec.AllowCreateItemsNOF);

            // If either file cannot be opened the form closes itself before any transaction
            // exists; FormSale_Closed then closes whatever was opened.
            if (!ItemJointPLUFile.Open())
            {
                this.Close();
                return;
            }

            // Paid sales are appended to this fixed file by BtnPayment_Click; FormSale_Closed
            // deletes it again if it still holds no records.
            ItemSalesFile = new SalesFile("\\Backup\\BLData\\V11-Sales.txt");

            if (!ItemSalesFile.Open())
            {
                ItemJointPLUFile.Close();
                this.Close();
                return;
            }

            // Looked up once per form, so every receipt printed from it carries the same docket
            // name, or an empty string if the staff file or barcode is not found.
            FStaffDocketName = GetStaffDocketName(CurrStaffBarcode);

            // CurrSalesTxn must exist before DoFormState, whose ClearAll branch calls Clear and
            // StartNewTransaction on it.
            CurrSalesTxn = new SalesTransaction();

            DoFormState(FormStates.ClearAll);
        }

        /// <summary>
        /// Runs however the form closes, including the early Close calls in FormSale_Load, so the
        /// file fields are null-checked: if the PLU file failed to open, ItemSalesFile was never
        /// created.
        /// </summary>
        private void FormSale_Closed(object sender, EventArgs e)
        {
            if (ItemJointPLUFile != null)
            {
                ItemJointPLUFile.Close();
            }
            if (ItemSalesFile != null)
            {
                // A session that saved no sale leaves no empty sales file behind; the record count
                // is read before Close.
                if (ItemSalesFile.RecordCount == 0) ItemSalesFile.Delete();
            }
            if (ItemSalesFile != null)
            {
                ItemSalesFile.Close();
            }

            BarcodeScanner.Disable();
            // Removing a freshly created delegate works because delegates compare equal when they
            // wrap the same method on the same object.
            BarcodeScanner.GoodRead -= new GoodReadEventHandler(BarcodeScanner_GoodRead);
            kbdStatusLabel1.Stop();
        }

        //Custom Methods ----------------------------------------------------------------------------------------------------

        public static string GetStaffDocketName(string StaffBarcode)
        {
            // Static, so it needs no form instance: it opens the staff file, searches it by
            // barcode and returns the docket name, giving an empty string when the file cannot be
            // opened or the barcode is not found.
            StaffFile staff = new StaffFile("\\Backup\\BLData\\V11_DownloadStaff.txt");
            string DocketName = "";

            if (!staff.Open())
            {
                return DocketName;
            }

            if (staff.BinSearchForBarcode(StaffBarcode))
            {
                DocketName = staff.CurrStaffRec.DocketName;
            }

            // The file is closed on both the found and not-found paths; only a failed Open returns
            // earlier.
            staff.Close();
            return DocketName;
        }

        //Display -----------------------------------------------------------------------------------------------------------

        private void ClearTxnItemDisplay()
        {
            // ListView.Clear removes the column headers as well as the rows.
            listViewSaleItems.Clear();
        }

        private void DisplayTxnItems()
        {
            // The transaction fills the list itself; the list is passed by ref, so the method may
            // replace the ListView reference held in the field.
            CurrSalesTxn.FillItemListViewWithTxnItems(ref listViewSaleItems);

            // Selecting and focusing the last row makes the item just added the default target for
            // F3, F4 and the F1 menu, which all act on the first selected index. With an empty
            // list nothing is selected and those keys do nothing.
            if (listViewSaleItems.Items.Count > 0)
            {
                listViewSaleItems.Items[listViewSaleItems.Items.Count - 1].Selected = true;
                listViewSaleItems.Items[listViewSaleItems.Items.Count - 1].Focused = true;
                listViewSaleItems.EnsureVisible(listViewSaleItems.Items.Count - 1);
            }
        }

        private void DisplayTotals()
        {
            if (CurrSalesTxn != null)
            {
                // The null check covers any call made before FormSale_Load creates the
                // transaction.
                labelSellGT.Text = CurrSalesTxn.GetSubTotalStr(true);
            }
        }

        //Form State  -------------------------------------------------------------------------------------------------------

        private void DoFormState(FormStates State)
        {
            // Each branch re-enables the barcode box and search button, clears the box and puts
            // focus back on it, ready for the next barcode. Menu and payment buttons are enabled
            // only while the transaction holds at least one item record.
            switch (State)
            {
                case FormStates.ClearAll:
                    // ClearAll discards every item and starts a fresh Sale with the staff and
                    // customer given to the constructor, so after it both buttons end up disabled.
                    CurrSalesTxn.Clear();
                    CurrSalesTxn.StartNewTransaction("Sale", CurrStaffID, CurrStaffBarcode, CurrCustomerID, CurrCustomerBarcode);

                    BtnMenu.Enabled = (CurrSalesTxn.GetNbItemRecordsInTxn() > 0);
                    BtnPayment.Enabled = (CurrSalesTxn.GetNbItemRecordsInTxn() > 0);

                    textBoxBarcode.Enabled = true;
                    btnSearch.Enabled = true;
                    textBoxBarcode.Text = "";
                    textBoxBarcode.Focus();

                    DisplayTxnItems();
                    DisplayTotals();

                    break;

                case FormStates.ItemFoundAskBarcode:
                    BtnMenu.Enabled = (CurrSalesTxn.GetNbItemRecordsInTxn() > 0);
                    BtnPayment.Enabled = (CurrSalesTxn.GetNbItemRecordsInTxn() > 0);

                    textBoxBarcode.Enabled = true;
                    btnSearch.Enabled = true;
                    textBoxBarcode.Text = "";
                    textBoxBarcode.Focus();

                    DisplayTxnItems();
                    DisplayTotals();

                    break;

                // The not-found branch leaves the item list as it was and only refreshes the
                // total, since no item was added.
                case FormStates.ItemNotFoundAskBarcode:
                    BtnMenu.Enabled = (CurrSalesTxn.GetNbItemRecordsInTxn() > 0);
                    BtnPayment.Enabled = (CurrSalesTxn.GetNbItemRecordsInTxn() > 0);

                    textBoxBarcode.Enabled = true;
                    btnSearch.Enabled = true;
                    textBoxBarcode.Text = "";
                    textBoxBarcode.Focus();

                    DisplayTotals();
                    break;
            }
        }

        //Barcode Lookups----------------------------------------------------------------------------------------------------

        private void LookupBarcode(string barcodestr, string symbology)
        {
            string searchstr;

            // Typed input is already capped by the barcode box's MaxLength; this check matters
            // mainly for scanned barcodes, which are passed in directly. An over-long barcode is
            // rejected with a beep and never searched.
            if (barcodestr.Length > Defines.BARCODELEN)
            {
                beeper1.Beep(700, 400);
                MessageBox.Show("The barcode is too long. It must be a maximum of 15 characters)",
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button1);
                DoFormState(FormStates.ItemNotFoundAskBarcode);
                return;
            }

            // The barcode is rewritten according to its symbology before searching; typed and
            // searched barcodes pass "Unknown". The rewritten value is what is searched for, shown
            // in errors and passed to FormNewItem.
            searchstr = ItemJointPLUFile.ManipulateBarcode(barcodestr, symbology);

            if (!ItemJointPLUFile.SearchForBarcode(searchstr))
            {
                // With the option off, an unknown barcode only produces an error and the form
                // waits for the next barcode.
                if (!Defines.OptionsRec.AllowCreateItemsNOF) //not adding item to file, just enter details
                {
                    beeper1.Beep(700, 400);
                    MessageBox.Show("Item not on file\n\n|" + searchstr + '|',
                                    "Error",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning,
                                    MessageBoxDefaultButton.Button1);
                    DoFormState(FormStates.ItemNotFoundAskBarcode);
                    return;
                }

                //Normal operation for samples
                beeper1.Beep(700, 400);
                // No is the default button, so an accidental Enter does not start creating an
                // item.
                if (MessageBox.Show("Item not found on file\n\nAdd Item?",
                                "Question",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // While FormNewItem is open, scans are not routed to this form's handler; the
                    // scanner stays enabled and is handed to the dialog.
                    BarcodeScanner.GoodRead -= new GoodReadEventHandler(BarcodeScanner_GoodRead);
                    kbdStatusLabel1.Stop();

                    FormNewItem TheForm = new FormNewItem(BarcodeScanner, ItemJointPLUFile, searchstr, false);

                    // Both the cancel and OK paths dispose the dialog, restart the keyboard status
                    // label and reattach the scan handler; only OK goes on to add the item.
                    if (TheForm.ShowDialog() != DialogResult.OK)
                    {
                        TheForm.Dispose();
                        kbdStatusLabel1.AlphaModeOff();
                        kbdStatusLabel1.Start();
                        BarcodeScanner.GoodRead += new GoodReadEventHandler(BarcodeScanner_GoodRead);
                        DoFormState(FormStates.ItemNotFoundAskBarcode);
                        return;
                    }

                    TheForm.Dispose();
                    kbdStatusLabel1.AlphaModeOff();
                    kbdStatusLabel1.Start();
                    BarcodeScanner.GoodRead += new GoodReadEventHandler(BarcodeScanner_GoodRead);
                }
                else
                {
                    DoFormState(FormStates.ItemNotFoundAskBarcode);
                    return;
                }
            }
            else //Barcode is OnFile
            {
                // When several records share this barcode the user picks one in
                // FormSelectFromDuplicates; the item added afterwards is the record the PLU file
                // holds as current when that dialog closes.
                if (ItemJointPLUFile.CheckForDuplicates(searchstr))
                {
                    beeper1.Beep(500, 1000);

                    FormSelectFromDuplicates TheForm = new FormSelectFromDuplicates(ItemJointPLUFile);

                    TheForm.ShowDialog();
                    TheForm.Dispose();
                }
            }

            //Item not in current transaction
            if (!AddItemRecordToTxn()) return;
            
            // Reached after a found item, a chosen duplicate or a newly created item;
            // ItemFoundAskBarcode redraws the list with the new row selected.
            DoFormState(FormStates.ItemFoundAskBarcode);
        }

        private void textBoxBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter with an empty box is ignored; typed barcodes have no known symbology, so
            // "Unknown" is passed.
            if (e.KeyCode == Keys.Return && textBoxBarcode.Text.Length != 0)
            {
                LookupBarcode(textBoxBarcode.Text, "Unknown");
            }
        }

        //Item Transactions -------------------------------------------------------------------------------------------------

        private bool AddItemRecordToTxn()
        {
            // Each lookup adds one unit; the quantity is changed afterwards through F3 or the
            // menu. The method always returns true, so LookupBarcode always goes on to redraw.
            QtyEntered = 1;

            // All values come from the PLU file's current record, which the preceding search,
            // new-item dialog or duplicate selection must have set.
            CurrSalesTxn.AddItemRecord(ItemJointPLUFile.CurrJointPLURec.Barcode, ItemJointPLUFile.CurrJointPLURec.StockID,
                                        ItemJointPLUFile.CurrJointPLURec.CostPriceExTax, ItemJointPLUFile.CurrJointPLURec.SalePriceExTax, 
                                        ItemJointPLUFile.CurrJointPLURec.SalePriceIncTax, QtyEntered,
                                        ItemJointPLUFile.CurrJointPLURec.AllowFractions,
                                        ItemJointPLUFile.CurrJointPLURec.Package,
                                        ItemJointPLUFile.CurrJointPLURec.Description);

            return true;
        }

        //Editing Functions -------------------------------------------------------------------------------------------------

        private void textBoxBarcode_GotFocus(object sender, EventArgs e)
        {
        }

        private void textBoxBarcode_LostFocus(object sender, EventArgs e)
        {
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
             
            // Confirmation is asked only when items are on the sale, with No as default; closing
            // leaves the open transaction unwritten to the sales file.
            if (CurrSalesTxn.GetNbItemRecordsInTxn() > 0)
            {
                if (MessageBox.Show("Cancel this Sale Transaction?",
                "Question",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    this.Close();
                }
                else
                {
                    return;
                }
            }
            else
            {
                this.Close();
            }
        }

        private void textBoxBarcode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking Enter handled stops the TextBox from processing the carriage return
            // character; the lookup itself is done in textBoxBarcode_KeyDown.
            if (e.KeyChar == '\r') e.Handled = true;
        }

        public void BarcodeScanner_GoodRead(object sender, GoodReadEventArgs e)
        {
            // The box is filled first so the barcode stays visible while any warning from
            // LookupBarcode is shown; DoFormState clears it afterwards.
            textBoxBarcode.Text = e.TheScanner.BarcodeDataAsText;
            LookupBarcode(e.TheScanner.BarcodeDataAsText, e.TheScanner.BarcodeTypeAsText);
        }

        /// <summary>
        /// KeyPreview is on, so this sees keys before the focused control, including those typed
        /// into the barcode box.
        /// </summary>
        private void FormSales_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape works in steps: from elsewhere it returns focus to the barcode box with the
            // caret at the end; in a box with text it clears the text; in an empty box it leaves
            // the form, asking first if the sale has items.
            if (e.KeyCode == Keys.Escape)
            {
                //Escape to Barcode to READ Mode
                if (!textBoxBarcode.Focused)
                {
                    if (textBoxBarcode.TextLength == 0)
                    {
                        textBoxBarcode.Focus();
                    }
                    else
                    {
                        textBoxBarcode.Focus();
                        textBoxBarcode.SelectionLength = 0;
                        textBoxBarcode.SelectionStart = textBoxBarcode.TextLength;
                        textBoxBarcode.ScrollToCaret();
                    }
                }
                else if (textBoxBarcode.TextLength == 0)
                {
                    if (CurrSalesTxn.GetNbItemRecordsInTxn() > 0)
                    {
                        if (MessageBox.Show("Cancel this Sale Transaction?",
                        "Question",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            this.Close();
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        this.Close();
                    }
                }
                else
                {
                    textBoxBarcode.Text = "";
                }
                return;
            }

            if (e.KeyCode == Keys.F1)
            {
                BtnMenu_Click(sender, e);
                return;
            }

            if (e.KeyCode == Keys.F2)
            {
              
                BtnPayment_Click(sender, e);
                return;
            }

            // F3 and F4 act on the first selected row and do nothing without a selection;
            // DoFormState then redraws the list and total whatever the user answered.
            if (e.KeyCode == Keys.F3)
            {
                //Change QTY
                int ItemIndex;
                ListView.SelectedIndexCollection Indices = listViewSaleItems.SelectedIndices;

                if (Indices.Count > 0)
                {
                    ItemIndex = Indices[0];
                }
                else
                {
                    return;
                }

                DoChangeQuantity(ItemIndex);
                DoFormState(FormStates.ItemFoundAskBarcode);
                return;
            }

            if (e.KeyCode == Keys.F4)
            {
                //Delete Item
                int ItemIndex;
                ListView.SelectedIndexCollection Indices = listViewSaleItems.SelectedIndices;

                if (Indices.Count > 0)
                {
                    ItemIndex = Indices[0];
                }
                else
                {
                    return;
                }

                DoDeleteItem(ItemIndex);
                DoFormState(FormStates.ItemFoundAskBarcode);
                return;
            }


            // Any other key except Enter and the arrows moves focus to the barcode box, so typing
            // anywhere goes into barcode entry while the arrows still move through the list.
            if (e.KeyCode != Keys.Return && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)
            {
                if (!textBoxBarcode.Focused)
                {
                    if (textBoxBarcode.TextLength == 0)
                    {
                        textBoxBarcode.Focus();
                    }
                    else
                    {
                        textBoxBarcode.Focus();
                        textBoxBarcode.SelectionLength = 0;
                        textBoxBarcode.SelectionStart = textBoxBarcode.TextLength;
                        textBoxBarcode.ScrollToCaret();
                    }
                }
            }
        }

        private bool DoChangeQuantity(int ItemIndex)
        {
		    double TheQuantity;
            string TheQtyStr;

            // Shows the current quantity for editing, allowing negative values, with three
            // decimals for items that allow fractions and none otherwise. Returns false on cancel.
            FormGetNumber f = new FormGetNumber();
            f.AllowNegative = true;
            f.Message = "\r\n\r\n\r\n\r\nNew Quantity:";
            f.TheDoubleValue = CurrSalesTxn.GetItemQuantityDub(ItemIndex);
            if (CurrSalesTxn.GetItemAllowFractions(ItemIndex))
            {
                f.NumDecimalPlaces = 3;
            }
            else
            {
                f.NumDecimalPlaces = 0;
            }

            if (f.ShowDialog() == DialogResult.Cancel)
            {
                f.Dispose();
                return false;
            }

            TheQuantity = f.TheDoubleValue;
            f.Dispose();

            // A quantity of zero becomes a removal, which still asks for confirmation; if the user
            // declines, the item keeps its old quantity and true is still returned.
            if (TheQuantity == 0)
            {
                DoDeleteItem(ItemIndex);
                return true;
            }

            // Formatting with f3 and parsing back rounds to three decimals: 2.34567 becomes
            // "2.346" padded to 11 characters, then 2.346. Double.Parse accepts the leading
            // spaces, and both calls use the current culture.
            TheQtyStr = String.Format("{0,11:f3}", TheQuantity);
            TheQuantity = Double.Parse(TheQtyStr);

            return CurrSalesTxn.UpdateQuantityInTxnItemRecord(ItemIndex, TheQuantity);
        }

        private bool DoChangePrice(int ItemIndex)
        {
            //Cant change a packeage or free items, they do not exist as single items in system
            if (CurrSalesTxn.GetItemIsPackage(ItemIndex))
            {
                // Package items are refused with a beep before any dialog is shown.
                beeper1.Beep(700, 400);
                MessageBox.Show("This item is a package and the price cannot be changed",
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button1);
                return false;
            }

            double NewPrice;
            string NewPriceStr;

            FormGetNumber f = new FormGetNumber();
            f.AllowNegative = false;
            // The prompt shows the item's sell price string as the file price, while the editor is
            // preloaded from GetItemPrintSellPriceDub; negative prices are not allowed.
            f.Message = string.Format("\r\n\r\nFile Price {0}\r\n\r\nNew Price:", CurrSalesTxn.GetItemSellPriceStr(ItemIndex));
            f.TheDoubleValue = CurrSalesTxn.GetItemPrintSellPriceDub(ItemIndex);
            f.NumDecimalPlaces = 4;

            if (f.ShowDialog() == DialogResult.Cancel)
            {
              f.Dispose();
              return false;
            }

            NewPrice = f.TheDoubleValue;
            f.Dispose();

            // Same round trip as for quantities but to four decimals: 1.23456 becomes 1.2346.
            NewPriceStr = String.Format("{0,12:f4}", NewPrice);
            NewPrice = Double.Parse(NewPriceStr);

            return CurrSalesTxn.UpdateSalePriceInTxnItemRecord(ItemIndex, NewPrice);
        }

        private bool DoDeleteItem(int ItemIndex)
        {
            // No is the default button, so Enter keeps the item; the return value reports whether
            // the transaction removed it.
            if (MessageBox.Show("Remove this item from the sale?",
                                    "Question",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                return CurrSalesTxn.DeleteItemRecordFromTxn(ItemIndex);
            }
            else
            {
                return false;
            }
        }


        private void BtnMenu_Click(object sender, EventArgs e)
        {
            // The menu needs at least one item and a selected row; the index is captured before
            // the dialog so the chosen action applies to that row.
            if (CurrSalesTxn.GetNbItemRecordsInTxn() == 0) return;

            Defines.SalesTxnMenuOption MenuOption;
            int ItemIndex;
            ListView.SelectedIndexCollection Indices = listViewSaleItems.SelectedIndices;

            if (Indices.Count > 0)
            {
                ItemIndex = Indices[0];
            }
            else
            {
                ItemIndex = -1;
                MessageBox.Show("No Item Selected",
                                "Info",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk,
                                MessageBoxDefaultButton.Button1);
                return;
            }

            // Here the scanner is fully disabled while the menu and any follow-up dialog are open,
            // then re-enabled with the handler reattached afterwards.
            BarcodeScanner.Disable();
            BarcodeScanner.GoodRead -= new GoodReadEventHandler(BarcodeScanner_GoodRead);
            kbdStatusLabel1.Stop();

            //Get Menu Print Action to perform
            FormMenuSaleTxn TheForm = new FormMenuSaleTxn(BarcodeScanner, CurrSalesTxn, ItemIndex);

            TheForm.ShowDialog();
            MenuOption = TheForm.MenuOption;
            TheForm.Dispose(); 

            // Options other than these three change nothing, but the scanner is still restored and
            // the display redrawn.
            switch (MenuOption)
            {
                case Defines.SalesTxnMenuOption.ChangeQty:
                    DoChangeQuantity(ItemIndex);
                    break;

                case Defines.SalesTxnMenuOption.PriceOverride:
                    DoChangePrice(ItemIndex);
                    break;

                case Defines.SalesTxnMenuOption.DeleteItem:
                    DoDeleteItem(ItemIndex);
                    break;
            }

            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();
            BarcodeScanner.GoodRead += new GoodReadEventHandler(BarcodeScanner_GoodRead);
            BarcodeScanner.Enable();

            DoFormState(FormStates.ItemFoundAskBarcode);
        }

        private void BtnPayment_Click(object sender, EventArgs e)
        {
            if (CurrSalesTxn.GetNbItemRecordsInTxn() == 0) return;

            BarcodeScanner.Disable();
            BarcodeScanner.GoodRead -= new GoodReadEventHandler(BarcodeScanner_GoodRead);
            kbdStatusLabel1.Stop();
            bool Result;

            // The transaction is passed by ref, so the payment form may replace CurrSalesTxn;
            // everything after it uses the field as that form left it.
            FormPayment TheForm = new FormPayment(ref CurrSalesTxn, CurrCustomerHasAccount);
            Result = (TheForm.ShowDialog() == DialogResult.OK ? true : false);
            TheForm.Dispose();

            if (Result)
            {
                // Details are finalised before writing, and printing happens only when the write
                // reports success; a failed write leaves Result false, so the sale stays open on
                // screen.
                CurrSalesTxn.FinaliseTransactionDetails();
                Result = ItemSalesFile.WriteTransactionToFile(CurrSalesTxn);
                if (Result && !FUseNoPrinter)
                {
                    // The first receipt is built as the original; after each print the receipt is
                    // rebuilt with IsDuplicate true, so every further copy is marked as a
                    // duplicate.
                    CreateReceipt(false);
                    //Print Original
                    bool Done = false;
                    while (!Done)
                    {
                        PrintReceipt();
                        // No is the default answer, so one Enter ends reprinting.
                        if (MessageBox.Show("Print Again?",
                                                "Question",
                                                MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Question,
                                                MessageBoxDefaultButton.Button2) == DialogResult.No) Done = true;
                        CreateReceipt(true);
                    }
                }
            }

            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();
            BarcodeScanner.GoodRead += new GoodReadEventHandler(BarcodeScanner_GoodRead);
            BarcodeScanner.Enable();

            // After a saved sale the form either closes or clears itself for the next sale with
            // the same staff and customer, depending on PromptCustomerEachSale; otherwise the
            // current items remain.
            if (Result)
            {
                if (FPromptCustomerEachSale)
                {
                    this.Close(); //Goto menu, customer and staff required again for new sale
                }
                else
                {
                    DoFormState(FormStates.ClearAll);
                }
            }
        }

        private void CreateReceipt(bool IsDuplicate)
        {
            if (FUseNoPrinter) return;

            // The receipt is kept in TheReceipt for PrintReceipt, which sends its
            // ReceiptStringList.
            TheReceipt = Receipt.CreateSaleReceipt(CurrSalesTxn, FReceiptHeaderText, FStaffDocketName, IsDuplicate);
        }

        private void PrintReceipt()
        {
            if (FUseNoPrinter) return;

            bool Done = false;

            // Bluetooth takes precedence when both printer flags are set. Each failed send asks
            // whether to retry, with Yes as default, and the loop ends on success or No; a failed
            // print does not undo the saved sale.
            while (!Done)
            {
                if (FUseBluetoothPrinter)
                {
                    if (!BTPrinter.SendList(TheReceipt.ReceiptStringList))
                    {
                        if (MessageBox.Show("Receipt Print Failed. Retry?",
                                            "Question",
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question,
                                            MessageBoxDefaultButton.Button1) == DialogResult.No) Done = true;
                    }
                    else
                    {
                        Done = true;
                    }
                }
                else if (FUseCabledPrinter)
                {
                    if (!CablePrinter.SendList(TheReceipt.ReceiptStringList))
                    {
                        if (MessageBox.Show("Receipt Print Failed. Retry?",
                                            "Question",
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question,
                                            MessageBoxDefaultButton.Button1) == DialogResult.No) Done = true;
                    }
                    else
                    {
                        Done = true;
                    }
                }
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The search dialog gets the open PLU file; a chosen item's barcode is looked up like
            // a typed one with "Unknown" symbology, while a cancel just resets the barcode box.
            FormSearchForItem form = new FormSearchForItem(ItemJointPLUFile);
            try
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    textBoxBarcode.Text = form.ItemBarcode;
                    LookupBarcode(textBoxBarcode.Text, "Unknown");
                }
                else
                {
                    DoFormState(FormStates.ItemNotFoundAskBarcode);
                }
            }
            finally
            {
                // Runs even if the lookup throws, so the dialog is always disposed and the
                // keyboard status label returns to non-alpha mode.
                form.Dispose();
                kbdStatusLabel1.AlphaModeOff();
            }
        }
    }
}
