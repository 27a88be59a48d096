/*
 * Keeps one sale or order in memory as a header record, lists of item and payment (MOP) records
 * and a trailer record, and rebuilds every header total through CalculateTotals after each change.
 * Items carry an entered price, a print price for receipts and an actual price that discount and
 * rounding adjust. The working order is Clear, StartNewTransaction, item and payment calls with
 * optional ApplyDiscount, then FinaliseTransactionDetails, which spreads rounding, books change as
 * a Cash payment, numbers every line and advances the stored transaction number. The remaining
 * methods format totals and lines for receipts, list views and screens.
 */
using System;
using System.Collections.Generic;

using System.Globalization;	// For CultureInfo for DateTime formatting.
using System.Windows.Forms;

public class SalesTransaction
{
    #region MemRecords
    //-----------------------------------------------------------
    // Record definitions in memory to hold details of a sales transaction

    public class SalesHeaderMemRecord
    {
        /// <summary>
        /// Taken from the stored next number when the transaction starts; items and payments copy
        /// it when they are added.
        /// </summary>
        public long TxnNb;
        /// <summary>
        /// Set to 1 at start and again at finalise, where the header always takes the first line
        /// number.
        /// </summary>
        public long TxnLineNb;
        public string TxnType;	// 'S' for sale or 'O' for Order
        public long StaffID;
        public string StaffBarcode;
        public long CustomerID;
        public string CustomerBarcode;
        /// <summary>
        /// Rounded total minus unrounded total, set only when CalculateTotals applies rounding;
        /// 10.02 rounded to 10.00 gives -0.02.
        /// </summary>
        public double Rounding;
        /// <summary>
        /// Dollar amount taken off the inc-tax subtotal, whichever discount type was used to set
        /// it.
        /// </summary>
        public double Discount;
        /// <summary>
        /// Built from PrintSalePriceIncTax, so these ignore discount and rounding and are the base
        /// a discount is measured against.
        /// </summary>
        public double SubTotalEx;
        public double SubTotalInc;
        /// <summary>
        /// Built from ActualSalePriceIncTax; TotalInc is also rounded to cents and, when rounding
        /// applies, to the payment's step.
        /// </summary>
        public double TotalEx;
        public double TotalInc;
        /// <summary>
        /// Sum of every payment record's Amount as of the last CalculateTotals.
        /// </summary>
        public double TotalTendered;
        /// <summary>
        /// Empty until FinaliseTransactionDetails stamps it.
        /// </summary>
        public string DateTimeStr;
    }

    public class SalesItemMemRecord
    {
        public long TxnNb;
        public long TxnLineNb;
        public string Barcode;
        public long StockID;
        public double CostPriceExTax;
        /// <summary>
        /// Derived in AddItemRecord from the inc and ex prices and used to back tax out of inc-tax
        /// prices.
        /// </summary>
        public double TaxPercent;
        /// <summary>
        /// The price passed in when the item was added; nothing here changes it afterwards.
        /// </summary>
        public double SalePriceIncTax;
        /// <summary>
        /// Line price shown on receipts and screens; UpdateSalePriceInTxnItemRecord replaces it.
        /// </summary>
        public double PrintSalePriceIncTax;
        /// <summary>
        /// Price actually charged per unit: starts equal to the print price, then
        /// DistributeDiscount and DistributeRounding adjust it.
        /// </summary>
        public double ActualSalePriceIncTax;
        /// <summary>
        /// May be fractional when AllowFractions is set, which also switches display from 0 to 3
        /// decimals.
        /// </summary>
        public double Quantity;
        public bool AllowFractions;
        public bool IsPackage;
        public string Description;
    }

    public class SalesMOPMemRecord
    {
        public long TxnNb;
        public long TxnLineNb;
        /// <summary>
        /// Compared by exact string equality everywhere; "Cash" and "Account" get special handling.
        /// </summary>
        public string MOPName;
        /// <summary>
        /// In cents: 5 rounds to the nearest five cents, 0 leaves amounts as entered.
        /// </summary>
        public int MOPRounding;	// This stores the potential rounding for this payment type
        /// <summary>
        /// Already rounded to MOPRounding when stored through AddOrUpdateMOPRecord; negative for
        /// the change record.
        /// </summary>
        public double Amount;
    }

    public class SalesTrailerMemRecord
    {
        public long TxnNb;
        public long TxnLineNb;
        /// <summary>
        /// Set to the trailer's own line number, so it counts header, items, payments and trailer.
        /// </summary>
        public long NbLines;
    }
    #endregion

    #region Public interface

    /// <summary>
    /// Reused across transactions: StartNewTransaction overwrites its fields rather than replacing
    /// the object.
    /// </summary>
    public SalesTransaction.SalesHeaderMemRecord TxnHeaderRec;
    /// <summary>
    /// List order fixes line numbers at finalise and the indexes the item getters take.
    /// </summary>
    public List<SalesTransaction.SalesItemMemRecord> TxnItemRecList;
    /// <summary>
    /// List order matters to CanUseThisMOP, which looks only at the first record.
    /// </summary>
    public List<SalesTransaction.SalesMOPMemRecord> TxnMOPRecList;
    /// <summary>
    /// Zeroed at start and filled only by FinaliseTransactionDetails.
    /// </summary>
    public SalesTransaction.SalesTrailerMemRecord TxnTrailerRec;

    // Create and initialise the Transaction objects
    public SalesTransaction()
    {
        TxnHeaderRec = new SalesHeaderMemRecord();
        TxnItemRecList = new List<SalesItemMemRecord>();
        TxnMOPRecList = new List<SalesMOPMemRecord>();
        TxnTrailerRec = new SalesTrailerMemRecord();
    }

    /// <summary>
    /// Empties both lists but leaves header and trailer untouched and does not recalculate, so
    /// header totals keep old values until the next CalculateTotals, such as the one in
    /// StartNewTransaction.
    /// </summary>
    public void Clear()
    {
        TxnItemRecList.Clear();
        TxnItemRecList.TrimExcess();    // Decrease capacity to actual no. of items.
        TxnMOPRecList.Clear();
        TxnMOPRecList.TrimExcess();    // Decrease capacity to actual no. of items.
    }

    /// <summary>
    /// The item and payment lists are not touched here, so Clear has to run first for the
    /// transaction to start empty. The number is only read: FinaliseTransactionDetails alone
    /// advances the stored value, so a transaction dropped before finalising leaves its number to
    /// the next one.
    /// </summary>
    public void StartNewTransaction(string TxnType, long StaffID, string StaffBarcode, long CustomerID, string CustomerBarcode)
    {
        // Initiate the Header MemRec
        TxnHeaderRec.TxnType = TxnType;
        TxnHeaderRec.TxnNb = GetNextTxnNb();
        TxnHeaderRec.TxnLineNb = 1;
        TxnHeaderRec.StaffID = StaffID;
        TxnHeaderRec.StaffBarcode = StaffBarcode;
        TxnHeaderRec.CustomerID = CustomerID;
        TxnHeaderRec.CustomerBarcode = CustomerBarcode;
        TxnHeaderRec.Discount = 0;
        TxnHeaderRec.DateTimeStr = "";	// Will be filled in on finalise
        TxnTrailerRec.TxnNb = 0;
        TxnTrailerRec.TxnLineNb = 0;
        TxnTrailerRec.NbLines = 0;

        // Rebuilds all totals from whatever the lists hold now.
        CalculateTotals();
    }

    // All the totals are calculated in one place to avoid discrepancies.
    private void CalculateTotals()
    {
        // Some calcs
        int MaxRounding = 0;
        // With no payments UseRounding stays true, but the Count check below still rules rounding
        // out.
        bool UseRounding = true;

        // ---------------------------------------------
        // Header calcs
        TxnHeaderRec.TotalEx = 0;
        TxnHeaderRec.TotalInc = 0;
        TxnHeaderRec.SubTotalEx = 0;
        TxnHeaderRec.SubTotalInc = 0;
        TxnHeaderRec.TotalTendered = 0;
        // Every total is rebuilt from scratch on each call; Rounding stays 0 unless the block at
        // the end sets it.
        TxnHeaderRec.Rounding = 0;

        // Calc the Txn Totals (.TotalTendered has to come after this.
        foreach (SalesItemMemRecord ItemRec in TxnItemRecList)
        {
            // The SubTotalEx (excl. discount and rounding) - use PRINT price (because this is to calc the discount on)
            TxnHeaderRec.SubTotalEx += ItemRec.PrintSalePriceIncTax * ItemRec.Quantity * (100 / (100 + ItemRec.TaxPercent));
            // The factor 100 / (100 + TaxPercent) backs tax out: an 11.00 price at 10 percent tax
            // and quantity 2 adds 22.00 to SubTotalInc and 20.00 to SubTotalEx.
            TxnHeaderRec.SubTotalInc += ItemRec.PrintSalePriceIncTax * ItemRec.Quantity;

            // The TotalEx - use ACTUAL sale price for today
            TxnHeaderRec.TotalEx += ItemRec.ActualSalePriceIncTax * ItemRec.Quantity * (100 / (100 + ItemRec.TaxPercent));
            // Same sums from the actual price, so a 10 percent discount on that line makes its
            // share of TotalInc 19.80.
            TxnHeaderRec.TotalInc += ItemRec.ActualSalePriceIncTax * ItemRec.Quantity;
        }

        // The TotalTendered, check if rounding is valid for the payment type (they all have to be rounded for it to be valid, the most restrictive is used).
        foreach (SalesMOPMemRecord MOPRec in TxnMOPRecList)
        {
            TxnHeaderRec.TotalTendered += MOPRec.Amount;

            // Only enable rounding if ALL the methods can do rounding.
            if (MOPRec.MOPRounding > MaxRounding)
            {
                MaxRounding = MOPRec.MOPRounding;
            }
            else if (MOPRec.MOPRounding == 0)
            {
                // Any payment with rounding 0 turns rounding off whatever its place in the list;
                // a single card payment gives no rounding, while a single cash payment with 5
                // keeps it on with MaxRounding 5.
                UseRounding = false;
            }
        }

        // Cent rounding comes before the comparison and step rounding below, so both work on a
        // two-decimal value.
        TxnHeaderRec.TotalInc = Math.Round(TxnHeaderRec.TotalInc, 2);   // To avoid .000001 errors

        // Calc the Rounding if the payment methods allow it and enough has been tendered
        if ((UseRounding == true) && (TxnMOPRecList.Count > 0) && (TxnHeaderRec.TotalTendered + (MaxRounding / 100.0) >= TxnHeaderRec.TotalInc))
        {
            // Rounding applies only once tendered plus one step covers the total: TotalInc 10.02
            // with 10.00 cash at step 5 gives 10.05 >= 10.02, so the total becomes 10.00 and
            // Rounding -0.02; tendering 9.00 leaves it unrounded.
            double RoundedValue = GetRMRoundedValue(TxnHeaderRec.TotalInc, MaxRounding);
            TxnHeaderRec.Rounding = RoundedValue - TxnHeaderRec.TotalInc;
            TxnHeaderRec.TotalInc = RoundedValue;
        }
    }

    public int GetNbItemRecordsInTxn()
    {
        return TxnItemRecList.Count;
    }

    // =========================================================================
    // Discounts - when the user specifies the discount amount, we calc the disc
    // percentage applied to each line so before the final transaction is written
    // (after the rounding is determined if Cash) we need to distribute the
    // discount over all the line items. DistributeDiscount distrubtes it over
    // all the items PROPORTINALLY to be efficient, goes all the way through the
    // transaction and set .ActualSalePriceIncTax that was set at item entry,
    // ready to accodmodate either the Discount or Rounding or both.
    // --------------------

    // Public interface to the discount function - can accept discounts as
    // a percentage or as a DollarAmount (by amount from the detail screen)
    // or by new TotalInc amount (from the main and TXO screens.) In all cases,
    // it translates the given value to a DollarAmount.
    public bool ApplyDiscount(Defines.DiscountType DiscountType, double DiscountValue, out string ErrorMess)
    {
        CalculateTotals();	// Do this every time it is called to avoid pricing inconsistencies

        // Only subtotal can have discounts, not rounding
        switch (DiscountType)
        {
            case Defines.DiscountType.DiscountAmount:
                if (DiscountValue > TxnHeaderRec.SubTotalInc)
                {
                    ErrorMess = "The Discount cannot be larger than the SubTotal";
                    return false;
                }
                TxnHeaderRec.Discount = DiscountValue;
                break;
            case Defines.DiscountType.NewTotal:
                if (DiscountValue < 0.0)
                {
                    ErrorMess = "The new SubTotal cannot be less than zero";
                    return false;
                }
                if (DiscountValue > TxnHeaderRec.SubTotalInc)
                {
                    ErrorMess = "The new SubTotal cannot be more than the current SubTotal";
                    return false;
                }
                // A new total of 45.00 on a 50.00 subtotal stores a 5.00 discount.
                TxnHeaderRec.Discount = TxnHeaderRec.SubTotalInc - DiscountValue;
                break;
            case Defines.DiscountType.DiscountPercent:
                if (DiscountValue < 0.0)
                {
                    ErrorMess = "The Discount Percentage must be >= 0";
                    return false;
                }
                if (DiscountValue > 100.0)
                {
                    ErrorMess = "The Discount Percentage must be < 100";
                    return false;
                }
                // 10 percent of a 50.00 subtotal stores 5.00.
                TxnHeaderRec.Discount = (TxnHeaderRec.SubTotalInc * (DiscountValue / 100.0));
                break;
            default:
                ErrorMess = "Invalid discount Type";
                return false;
        }

        // Discount is always measured against the print-price subtotal, so a second discount
        // replaces the first instead of stacking; DistributeDiscount rebuilds each actual price
        // from the print price and the recalc brings TotalInc down to match.
        DistributeDiscount();
        CalculateTotals();	// Recalc to make the new discount effective

        ErrorMess = "";
        return true;
    }

    /// <summary>
    /// Resetting actual prices to print prices also drops any rounding already spread by
    /// DistributeRounding; the recalc may then round TotalInc afresh.
    /// </summary>
    public void ClearDiscount()
    {
        TxnHeaderRec.Discount = 0;
        foreach (SalesItemMemRecord ItemRec in TxnItemRecList)
        {
            ItemRec.ActualSalePriceIncTax = ItemRec.PrintSalePriceIncTax;
        }
        CalculateTotals();
    }
    // ============================

    // =========================================
    private string GetDateTimeStr(DateTime ThisDateTime)
    {
        System.Globalization.CultureInfo culture = new CultureInfo("en-AU");
        culture.DateTimeFormat.ShortDatePattern = "dd/MM/yy";
        culture.DateTimeFormat.DateSeparator = "/";
        culture.DateTimeFormat.ShortTimePattern = "HH:mm:ss";
        culture.DateTimeFormat.TimeSeparator = ":";

        // A fixed culture keeps the stamp independent of device regional settings; in a custom
        // format '/' and ':' take the culture's separators, set above to those same characters,
        // giving two-digit day/month/year and 24-hour time with seconds.
        return ThisDateTime.ToString("dd/MM/yy HH:mm:ss", culture);
    }
    private int GetNextTxnNb()
    {
        // Reads Sales/NextTxnNb from the settings store at \\Backup\\BLData with 1 as the third
        // argument; this method writes nothing, so repeated calls return the same number.
        BLXMLIniFile TheXMLIni = new BLXMLIniFile(Defines.IniFilePath, Defines.IniFileAppName);
        return TheXMLIni.GetSetting(Defines.IniFileSalesSectName, "NextTxnNb", 1);
    }
    private void SetNextTxnNb()
    {
        int NextTxnNb;

        BLXMLIniFile TheXMLIni = new BLXMLIniFile(Defines.IniFilePath, Defines.IniFileAppName);

        // Increments whatever is stored, not TxnHeaderRec.TxnNb, so the two agree only if nothing
        // else changed the setting since the transaction started.
        NextTxnNb = TheXMLIni.GetSetting(Defines.IniFileSalesSectName, "NextTxnNb", 1) + 1;
        TheXMLIni.SaveSetting(Defines.IniFileSalesSectName, "NextTxnNb", NextTxnNb);
    }

    /// <summary>
    /// SalePrcEx is used only to derive the tax percentage; all three item prices start at
    /// SalePrcInc, and the line number stays 0 until finalising.
    /// </summary>
    public bool AddItemRecord(string Barc, long StkID, double CostPrcEx, double SalePrcEx, double SalePrcInc, double Qty, bool AllowFracs, bool IsPackage, string Desc)
    {
        try
        {
            SalesItemMemRecord ItemMemRec = new SalesItemMemRecord();
            ItemMemRec.TxnNb = TxnHeaderRec.TxnNb;
            ItemMemRec.TxnLineNb = 0;
            ItemMemRec.Barcode = Barc;
            ItemMemRec.StockID = StkID;
            ItemMemRec.CostPriceExTax = CostPrcEx;
            // A zero ex price would divide by zero, so the item is treated as untaxed.
            if (SalePrcEx == 0.0)
            {
                ItemMemRec.TaxPercent = 0.0;
            }
            else
            {
                // Inc 11.00 and ex 10.00 give (1.00 / 10.00) * 100 = 10 percent.
                ItemMemRec.TaxPercent = ((SalePrcInc - SalePrcEx) / SalePrcEx) * 100;
            }
            ItemMemRec.SalePriceIncTax = SalePrcInc;
            ItemMemRec.PrintSalePriceIncTax = SalePrcInc;
            ItemMemRec.ActualSalePriceIncTax = SalePrcInc;
            ItemMemRec.Quantity = Qty;
            ItemMemRec.AllowFractions = AllowFracs;
            ItemMemRec.IsPackage = IsPackage;
            ItemMemRec.Description = Desc;
            TxnItemRecList.Add(ItemMemRec);
            CalculateTotals();

            return true;
        }
        catch (Exception TheException)
        {
            // Failures are shown to the user here and the caller only sees false.
            System.Windows.Forms.MessageBox.Show("Error Adding Item Mem Record  " + TheException.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            return false;
        }
    }

    /// <summary>
    /// Sets print and actual price together, so discount or rounding spread onto this line is
    /// dropped until DistributeDiscount or DistributeRounding runs again; an index outside the list
    /// throws inside the try and ends in the message box and false.
    /// </summary>
    public bool UpdateSalePriceInTxnItemRecord(int ItemRecordNb, double NewActSalePrcInc)
    {
        try
        {
            TxnItemRecList[ItemRecordNb].PrintSalePriceIncTax = NewActSalePrcInc;
            TxnItemRecList[ItemRecordNb].ActualSalePriceIncTax = NewActSalePrcInc;
            CalculateTotals();

            return true;
        }
        catch (Exception TheException)
        {
            System.Windows.Forms.MessageBox.Show("Error Updating Item Mem Record  " + TheException.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            return false;
        }
    }
    public bool UpdateSalePriceInLastTxnItemRecord(double NewActSalePrcInc)
    {
        // With no items the index is -1, which fails in the callee and returns false.
        return UpdateSalePriceInTxnItemRecord(TxnItemRecList.Count - 1, NewActSalePrcInc);
    }

    public bool UpdateQuantityInTxnItemRecord(int ItemRecordNb, double NewItemQty)
    {
        // Read through the transaction and update
        try
        {
            // Quantity changes alter SubTotalInc, so a dollar discount set earlier now stands for
            // a different percentage of it while the actual prices keep the old one.
            TxnItemRecList[ItemRecordNb].Quantity = NewItemQty;
            CalculateTotals();

            return true;
        }
        catch (Exception TheException)
        {
            System.Windows.Forms.MessageBox.Show("Error Updating Item Mem Record  " + TheException.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            return false;
        }
    }
    public string GetActualSalePriceInLastTxnItemRecord()
    {
        // Returns the last line's print price in currency format; there is no try, so an empty
        // list throws to the caller.
        return TxnItemRecList[TxnItemRecList.Count - 1].PrintSalePriceIncTax.ToString("c2");
    }

    public bool DeleteItemRecordFromTxn(int ItemRecordNb)
    {
        try
        {
            // Removing shifts later items down one index, so any index held for them moves too.
            TxnItemRecList.RemoveAt(ItemRecordNb);
            CalculateTotals();

            return true;
        }
        catch (Exception TheException)
        {
            System.Windows.Forms.MessageBox.Show("Error Deleting Item Mem Record  " + TheException.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            return false;
        }
    }

    // Amount = 0.0, remove it from the list of MOPs if it exists.  Note: this allows us to REMOVE a MOP altogether.
    public bool AddOrUpdateMOPRecord(string MOPName, int Rounding, double Amount)
    {
        if (Amount == 0.0)
        {
            // Removal inside the foreach is followed at once by return, so the enumerator never
            // advances over the changed list, which would throw; a name not found still returns
            // true.
            foreach (SalesMOPMemRecord MOPRec in TxnMOPRecList)
            {
                if (MOPRec.MOPName == MOPName)
                {
                    TxnMOPRecList.RemoveAt(TxnMOPRecList.IndexOf(MOPRec));
                    CalculateTotals();
                    return true;
                }
            }
            return true;
        }

        double NewVal;
        // Amounts are rounded to the payment's step when stored: 10.02 with rounding 5 becomes
        // 10.00, 10.03 becomes 10.05.
        if (Rounding > 0)
        {
            NewVal = GetRMRoundedValue(Amount, Rounding);	// Rounds and adds the rounding
        }
        else
        {
            NewVal = Amount;
        }

        // A payment of the same name is replaced, not added to, so entering 20 then 30 for Cash
        // leaves 30.
        foreach (SalesMOPMemRecord MOPRec in TxnMOPRecList)
        {
            if (MOPRec.MOPName == MOPName)
            {
                MOPRec.MOPRounding = Rounding;
                MOPRec.Amount = NewVal;
                CalculateTotals();
                return true;
            }
        }

        // Didn't find it, so add it
        try
        {
            SalesMOPMemRecord MOPRec = new SalesMOPMemRecord();
            MOPRec.TxnNb = TxnHeaderRec.TxnNb;
            MOPRec.TxnLineNb = 0;
            MOPRec.MOPName = MOPName;
            MOPRec.MOPRounding = Rounding;
            MOPRec.Amount = NewVal;
            TxnMOPRecList.Add(MOPRec);
            CalculateTotals();

            return true;
        }
        catch (Exception TheException)
        {
            System.Windows.Forms.MessageBox.Show("Error Adding MOP Mem Record  " + TheException.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            return false;
        }
    }

    public bool AddCashChangeMOPRecord(double Amount)
    {
        try
        {
            // Added without CalculateTotals, so header totals still reflect the state before this
            // record; it is a second Cash record if Cash was already tendered.
            SalesMOPMemRecord MOPRec = new SalesMOPMemRecord();
            MOPRec.TxnNb = TxnHeaderRec.TxnNb;
            MOPRec.TxnLineNb = 0;
            MOPRec.MOPName = "Cash";
            MOPRec.MOPRounding = 0;	// This allows the user to reduce the change by a few cents
            MOPRec.Amount = Amount;
            TxnMOPRecList.Add(MOPRec);

            return true;
        }
        catch (Exception TheException)
        {
            System.Windows.Forms.MessageBox.Show("Error Adding Change MOP Mem Record  " + TheException.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            return false;
        }
    }

    /// <summary>
    /// Returns the first record with the name, so once finalising adds a change record Cash still
    /// shows the tendered amount, not the net.
    /// </summary>
    public double GetTenderedAmountByMOPName(string MOPName)
    {
        // Used to show the amount already tendered for the given payment type in the POS screen.
        foreach (SalesMOPMemRecord MOPRec in TxnMOPRecList)
        {
            if (MOPRec.MOPName == MOPName)
            {
                return MOPRec.Amount;
            }
        }
        return 0.0;
    }

    // If there is an account in the TxnMOPRecList then only accounts can be added.
    // if there is no account then only non-accounts can be added.
    public bool CanUseThisMOP(string MOPName)
    {
        bool AccountFound = false;

        // The first payment decides: once it is Account only Account may follow, otherwise Account
        // is refused.
        if (TxnMOPRecList.Count == 0)
        {
            return true;
        }

        if (TxnMOPRecList[0].MOPName == "Account")
        {
            AccountFound = true;
        }

        if (MOPName == "Account")
        {
            return AccountFound;
        }
        else
        {
            return !AccountFound;
        }
    }

    public void DeleteAllTxnMOPRecs()
    {
        TxnMOPRecList.Clear();
        CalculateTotals();
    }

    // Needs to be public so that it can be turned on and off manually by POS screen above
    public void DistributeDiscount()
    {
        // An empty subtotal has nothing to spread over; a zero discount brings each actual price
        // back to its print price.
        if (TxnHeaderRec.SubTotalInc == 0.0)
        {
            return;
        }

        // Turns the dollar discount into a percentage of the print subtotal: 5.00 off 50.00 is 10
        // percent, so a 4.00 print price becomes 3.60. Each line is rebuilt from its print price,
        // overwriting earlier discount or spread rounding.
        double DiscountPercent = (TxnHeaderRec.Discount / TxnHeaderRec.SubTotalInc) * 100.0;

        foreach (SalesItemMemRecord ItemRec in TxnItemRecList)
        {
            ItemRec.ActualSalePriceIncTax = ItemRec.PrintSalePriceIncTax * (1 - (DiscountPercent / 100));
        }
    }

    public void DistributeRounding()
    {
        double TotalQty = 0;		// So that we can distribute rounding by number of items

        // Nothing to spread without items or, below, with zero rounding.
        if (TxnItemRecList.Count <= 0)
        {
            return;
        }

        if (TxnHeaderRec.Rounding == 0.0)
        {
            return;
        }

        foreach (SalesItemMemRecord ItemRec in TxnItemRecList)
        {
            TotalQty += ItemRec.Quantity;
        }

        // Rounding is shared per unit across all quantities and added to each unit's actual price,
        // so line totals move by exactly Rounding: -0.02 over quantities 1 and 3 is -0.005 a unit,
        // moving the lines by -0.005 and -0.015.
        double Amount = TxnHeaderRec.Rounding / TotalQty;
        foreach (SalesItemMemRecord ItemRec in TxnItemRecList)
        {
            ItemRec.ActualSalePriceIncTax = ItemRec.ActualSalePriceIncTax + Amount;
        }
    }

    // Called before the transaction is written, to settle rounding, change, date and line numbers.
    public void FinaliseTransactionDetails()
    {
        // TxnItemRec.PrintSalePriceIncTax is the price that was used at point of sale entry
        // TxnItemRec.ActualSalePriceIncTax is the price that is actually paid (eg. after rounding and/or
        //								       discount has been applied).

        CalculateTotals();			// Set up potential rounding values
        // CalculateTotals must come first because it sets the Rounding spread here; header
        // TotalInc already includes it, so this only brings item actual prices in line.
        DistributeRounding();		// Distribute the rounding if this MOP supports it

        // GetChangeDub is total minus tendered, so paying 20.00 on 10.00 adds a Cash record of
        // -10.00 and the payment records then net to the total.
        if (GetChangeDub() != 0.0)
        {
            AddCashChangeMOPRecord(GetChangeDub());
        }

        TxnHeaderRec.DateTimeStr = GetDateTimeStr(DateTime.Now);

        int TxnLineNb = 1;			// Starts with 1

        // Numbering runs header, items, payments, trailer: two items and one payment give 1, 2, 3,
        // 4 and trailer 5, so NbLines is 5.
        TxnHeaderRec.TxnLineNb = TxnLineNb++;

        foreach (SalesItemMemRecord TxnItemRec in TxnItemRecList)
        {
            TxnItemRec.TxnLineNb = TxnLineNb++;
        }

        foreach (SalesMOPMemRecord MOPItemRec in TxnMOPRecList)
        {
            MOPItemRec.TxnLineNb = TxnLineNb++;
        }

        TxnTrailerRec.TxnLineNb = TxnLineNb;
        TxnTrailerRec.TxnNb = TxnHeaderRec.TxnNb;
        TxnTrailerRec.NbLines = TxnTrailerRec.TxnLineNb;

        // Advancing the stored number last means each finalised transaction consumes one number.
        SetNextTxnNb();
    }

    // Functions to get Receipt, SaleProcessed and POSMain screens ready for print or screen display
    // They're here because the structure is here - keep it that way.
    public string GetTxnLinesAsText()
    {
        string NormalLinesStr = "";

        // Normal Item lines
        foreach (SalesItemMemRecord ItemRec in TxnItemRecList)
        {
            // Two lines per item: description, then quantity (5 wide, three decimals for items sold
            // by fractions), '@', print price and extension (8 wide, two decimals); quantity 2 at
            // 3.50 gives '    2@    3.50    7.00'. Discount and rounding appear only in totals.
            NormalLinesStr += ItemRec.Description + "\r\n";
            NormalLinesStr += string.Format(ItemRec.AllowFractions ? "{0,5:f3}@{1,8:f2}{2,8:f2}\r\n" : "{0,5:f0}@{1,8:f2}{2,8:f2}\r\n", ItemRec.Quantity, ItemRec.PrintSalePriceIncTax, ItemRec.PrintSalePriceIncTax * ItemRec.Quantity);
        }
        return NormalLinesStr;
    }

    // Fills up the ItemsListView in the POS form.
    // We dont fill it till we are ready to finalise the transaction down to
    // the actual printing (this means we can reset the prices to the priginal
    // for the 'x' function).
    public void FillItemListViewWithTxnItems(ref ListView TheItemListView)
    {
        // BeginUpdate and EndUpdate hold off repainting while the list is rebuilt.
        TheItemListView.BeginUpdate();

        TheItemListView.Items.Clear();

        foreach (SalesItemMemRecord ItemRec in TxnItemRecList)
        {
            ListViewItem TheListItem = new ListViewItem();
            TheListItem.Text = ItemRec.Description;
            if (ItemRec.AllowFractions)
            {
                TheListItem.SubItems.Add(string.Format("{0:f3}", ItemRec.Quantity));
            }
            else
            {
                TheListItem.SubItems.Add(string.Format("{0:f0}", ItemRec.Quantity));
            }
            // Extension uses the print price, matching the receipt text.
            TheListItem.SubItems.Add(string.Format("{0,8:f2}", ItemRec.PrintSalePriceIncTax * ItemRec.Quantity));
            TheItemListView.Items.Add(TheListItem);
        }

        TheItemListView.EndUpdate();
    }

    // Needs to be finalised first (so the SubItems exist)
    public void FillMOPListViewWithMOPsUsed(ref ListView TheMOPListView)
    {
        TheMOPListView.BeginUpdate();

        // Clear the amounts
        foreach (ListViewItem TheListItem in TheMOPListView.Items)
        {
            // Every row must already have a second subitem; blanking first stops a payment removed
            // since the last fill from keeping its old amount.
            TheListItem.SubItems[1].Text = "";
        }

        foreach (SalesMOPMemRecord MOPRec in TxnMOPRecList)
        {
            foreach (ListViewItem TheListItem in TheMOPListView.Items)
            {
                // Rows match payments by text; with two Cash records the later one, such as the
                // change, is the amount left showing.
                if (TheListItem.Text == MOPRec.MOPName)
                {
                    TheListItem.SubItems[1].Text = MOPRec.Amount.ToString("c2");
                    break;
                }
            }
        }

        TheMOPListView.EndUpdate();
    }

    //=============================
    // Formatting and calculator functions for SaleProcessed screen.

    // Rounds to the rounding factor (5/10) then times it by the amount of rounding it represents.
    public double GetRMRoundedValue(double TheValue, int TheRoundingValue)
    {
        double TheRounding = (double)TheRoundingValue;
        // Divides cents by the step, rounds to a whole count of steps and scales back: 10.03 with
        // step 5 is 1003 / 5 = 200.6, rounded to 201, then 201 * 5 / 100 = 10.05. Math.Round sends
        // exact halves to the even count by default.
        return (TheRounding * (int)Math.Round(TheValue * 100.0 / TheRoundingValue) / 100.0);
    }

    // Returns string formatted via bool currency or not.
    public string GetSubTotalStr(bool CurrencyFormat)
    {
        if (CurrencyFormat == false)
            return TxnHeaderRec.SubTotalInc.ToString("f2");
        else
            return TxnHeaderRec.SubTotalInc.ToString("c2");
    }

    public string GetTotalStr(bool CurrencyFormat)
    {
        if (CurrencyFormat == false)
            return TxnHeaderRec.TotalInc.ToString("f2");
        else
            return TxnHeaderRec.TotalInc.ToString("c2");
    }

    public string GetDiscountStr(bool CurrencyFormat)
    {
        if (CurrencyFormat == false)
            return TxnHeaderRec.Discount.ToString("f2");
        else
            return TxnHeaderRec.Discount.ToString("c2");
    }

    public double GetDiscountDub()
    {
        return TxnHeaderRec.Discount;
    }

    public string GetRoundingStr(bool CurrencyFormat)
    {
        if (CurrencyFormat == false)
            return TxnHeaderRec.Rounding.ToString("f2");
        else
            return TxnHeaderRec.Rounding.ToString("c2");
    }

    public double GetRoundingDub()
    {
        return TxnHeaderRec.Rounding;
    }

    public string GetTenderedStr(bool CurrencyFormat)
    {
        if (CurrencyFormat == false)
            return TxnHeaderRec.TotalTendered.ToString("f2");
        else
            return TxnHeaderRec.TotalTendered.ToString("c2");
    }

    /// <summary>
    /// AdjustByAmount shows the balance as if that amount were added; positive means more is owed:
    /// total 10.00, tendered 4.00, adjust 0 gives 6.00.
    /// </summary>
    public string GetBalanceStr(bool CurrencyFormat, double AdjustByAmount)
    {
        if (CurrencyFormat == false)
            return (TxnHeaderRec.TotalInc - TxnHeaderRec.TotalTendered + AdjustByAmount).ToString("f2");
        else
            return (TxnHeaderRec.TotalInc - TxnHeaderRec.TotalTendered + AdjustByAmount).ToString("c2");
    }

    public double GetBalanceDub(double AdjustByAmount)
    {
        return Math.Round(TxnHeaderRec.TotalInc - TxnHeaderRec.TotalTendered + AdjustByAmount, 2);
    }

    public string GetChangeStr(bool CurrencyFormat)
    {
        // Change is the balance negated, so tendering 20.00 on 10.00 shows 10.00.
        if (CurrencyFormat == false)
            return (-(TxnHeaderRec.TotalInc - TxnHeaderRec.TotalTendered)).ToString("f2");
        else
            return (-(TxnHeaderRec.TotalInc - TxnHeaderRec.TotalTendered)).ToString("c2");
    }

    public double GetChangeDub()
    {
        // Not negated like GetChangeStr: negative when overpaid, the sign
        // FinaliseTransactionDetails books as the change record.
        return Math.Round(TxnHeaderRec.TotalInc - TxnHeaderRec.TotalTendered, 2);
    }

    public double GetTotalTenderedDub()
    {
        return (TxnHeaderRec.TotalTendered);
    }

    public string GetItemBarcodeStr(int ItemIndex)
    {
        // Trim leaves inner text alone; a null barcode or description throws here.
        return (TxnItemRecList[ItemIndex].Barcode.Trim());
    }

    public string GetItemDescriptionStr(int ItemIndex)
    {
        return (TxnItemRecList[ItemIndex].Description.Trim());
    }

    public string GetItemQuantityStr(int ItemIndex)
    {
        // Fractional items show three decimals, others none, matching the item list view.
        if (TxnItemRecList[ItemIndex].AllowFractions)
            return (TxnItemRecList[ItemIndex].Quantity.ToString("f3"));
        else
            return (TxnItemRecList[ItemIndex].Quantity.ToString("f0"));
    }

    public double GetItemQuantityDub(int ItemIndex)
    {
        return (TxnItemRecList[ItemIndex].Quantity);
    }

    public string GetItemSellPriceStr(int ItemIndex)
    {
        // The price the item was added with; the print price below reflects later price edits.
        return (TxnItemRecList[ItemIndex].SalePriceIncTax.ToString("c2"));
    }

    public string GetItemPrintSellPriceStr(int ItemIndex)
    {
        return (TxnItemRecList[ItemIndex].PrintSalePriceIncTax.ToString("c2"));
    }

    public double GetItemPrintSellPriceDub(int ItemIndex)
    {
        return (TxnItemRecList[ItemIndex].PrintSalePriceIncTax);
    }

    public string GetItemExtensionPriceStr(int ItemIndex)
    {
        return ((TxnItemRecList[ItemIndex].PrintSalePriceIncTax * TxnItemRecList[ItemIndex].Quantity).ToString("c2"));
    }

    public bool GetItemAllowFractions(int ItemIndex)
    {
        return (TxnItemRecList[ItemIndex].AllowFractions);
    }

    public bool GetItemIsPackage(int ItemIndex)
    {
        return (TxnItemRecList[ItemIndex].IsPackage);
    }
    #endregion
}
