/*
 * Reads and updates a file of fixed-length, pipe-delimited item records by record number, holding
 * one record at a time split into fields in CurrPLURec. Open must succeed first, because it opens
 * the stream, creates CurrPLURec and sets the leading-zero flag from record 0. The browsing
 * methods and BinSearchForBarcode move CurrRecordNb and reload CurrPLURec through ReadRecord, and
 * CheckForDuplicates expects to start from a record that the search found. The price-change
 * methods edit the in-memory record and write it back over the current slot. ManipulateBarcode
 * turns a scanned code into the padded form that the search compares against.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

// ***********************************************************************
// Local Functions:
//
// Public Functions:
//      Public Function Open (ShowErrors)                   Bool
//      Public Sub Close ()                                 Nothing
//      Public Function ReadRecord (RecordNb)               Bool
// Private Function WriteRecord (RecordNb)                  Bool
//      Public Function ReadFirstRecord ()                  Bool
//      Public Function ReadNextRecord()                    Bool
//      Public Function ReadPrevRecord ()                   Bool
//      Public Function ReadLastRecord ()                   Bool
//      Public Function GetBarcodeString ()                 String
//      Public Function GetSOHString ()                     String
//      Public Function GetDescString ()                    String
//      Public Function BinSearchForBarcode(SearchKey)      Bool
//      Public Function ChangeCostPriceInExistingRecord(NewCostPrc) Bool
//      Public Function ChangeSellPriceInExistingRecord(NewSellPrc) Bool
//      Public Function ManipulateBarcode(BarcodeIn,BarcodeTypeIn) String
//      Public Function IsNumeric(InStr)                    Bool
//
// Classes:
//      PLUfile
// ***********************************************************************

public class PLUFile
{
    public string PLUFilename;
    /// <summary>
    /// Opened read/write by Open and null until then. Close only closes it when it was opened.
    /// </summary>
    private FileStream fsPLU;

    /// <summary>
    /// File length divided by PLURECLEN with integer division, so a trailing partial record is not
    /// counted.
    /// </summary>
    public long RecordCount;                   // # of records
    public long CurrRecordNb;                  // current file record number (zero based) 
    public string ItemRecStr;                  // single raw item record string
    public Defines.PLUMemRecord CurrPLURec;       // disected EPOS plu record
    /// <summary>
    /// True when the second character of record 0's description is 'Y'. A description shorter than
    /// two characters throws inside Open's try, so Open returns false.
    /// </summary>
    public bool AcceptLeadingZeroes;           // this item's barcode indicates it accepts leading zeroes;
    /// <summary>
    /// Both match fields start at the current record, so they are valid even when no duplicates
    /// exist.
    /// </summary>
    public long FirstMatchRecNo;               // after CheckForDups, contains the record of the first match
    public long LastMatchRecNo;                // after CheckForDups, contains the record of the last match

    public PLUFile(string Filename)
    {
        PLUFilename = Filename;
        fsPLU = null;

        RecordCount = 0;
        CurrRecordNb = 0;
        ItemRecStr = "";
        AcceptLeadingZeroes = false;
    }

    /// <summary>
    /// Returns false for a missing file, an empty file or any exception, with a message only when
    /// ShowErrors is set. A failed ReadRecord still shows its own message either way.
    /// </summary>
    public bool Open(bool ShowErrors)
    {
        CurrRecordNb = 0;
        if (!File.Exists(PLUFilename))
        {
            if (ShowErrors) MessageBox.Show("No Item List Found", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            return false;
        }
        try
        {
            fsPLU = File.Open(PLUFilename, FileMode.Open, FileAccess.ReadWrite);
            CurrPLURec = new Defines.PLUMemRecord();
            // For example, a length of 2*PLURECLEN+5 gives 2 records.
            RecordCount = fsPLU.Length / Defines.PLURECLEN;
            if (RecordCount > 0)
            {
                if (ReadRecord(0))
                {
                    AcceptLeadingZeroes = CurrPLURec.Description[1] == 'Y';
                    return true;
                }
                return false;
            }
            else
            {
                if (ShowErrors) MessageBox.Show("Item List is Empty", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        catch
        {
            RecordCount = 0;
            if (ShowErrors) MessageBox.Show("Error Opening Item List", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            return false;
        }
    }

    public void Close()
    {
        if (fsPLU != null) fsPLU.Close();
    }

    /// <summary>
    /// Seeks to RecordNb*PLURECLEN, reads one block, decodes it as ASCII and splits it on '|' into
    /// 14 fields. A missing field, an unparsable number or an unopened stream is caught: a message
    /// is shown, false is returned, and CurrPLURec may be partly overwritten while CurrRecordNb is
    /// unchanged.
    /// </summary>
    public bool ReadRecord(long RecordNb)
    {
        try
        {
            Encoding enc = Encoding.ASCII;
            byte[] ItemRecBytes = new byte[Defines.PLURECLEN];

            fsPLU.Seek(RecordNb * Defines.PLURECLEN, System.IO.SeekOrigin.Begin);
            fsPLU.Read(ItemRecBytes, 0, Defines.PLURECLEN);
            ItemRecStr = enc.GetString(ItemRecBytes, 0, Defines.PLURECLEN);
            string[] Output = ItemRecStr.Split('|');

            // The barcode keeps its padding, so ordinal comparisons match the 15-character key
            // built by ManipulateBarcode.
            CurrPLURec.Barcode = Output[0];
            CurrPLURec.StockID = Convert.ToInt64(Output[1]);
            CurrPLURec.Description = Output[2].Trim();
            CurrPLURec.CostPriceExTax = Convert.ToDouble(Output[3]);
            CurrPLURec.CostPriceIncTax = Convert.ToDouble(Output[4]);
            CurrPLURec.SalePriceExTax = Convert.ToDouble(Output[5]);
            CurrPLURec.SalePriceIncTax = Convert.ToDouble(Output[6]);
            CurrPLURec.StockOnHand = Convert.ToDouble(Output[7]);
            CurrPLURec.LaybyQty = Convert.ToDouble(Output[8]);
            CurrPLURec.SalesOrderQty = Convert.ToDouble(Output[9]);
            CurrPLURec.MinQty = Convert.ToDouble(Output[10]);
            CurrPLURec.MaxQty = Convert.ToDouble(Output[11]);
            // Only the first character is tested, and an empty flag field throws into the catch.
            CurrPLURec.AllowFractions = (Output[12][0] == 'Y');
            CurrPLURec.Package = (Output[13][0] == 'Y');
            // Set only after every field parsed, so CurrRecordNb names the record that was last
            // fully read.
            CurrRecordNb = RecordNb;

            return true;
        }
        catch
        {
            MessageBox.Show("Error Reading Item List", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            return false;
        }
    }

    /// <summary>
    /// Formats CurrPLURec in the layout ReadRecord parses: barcode right-aligned to 15 characters,
    /// description left-aligned to 40, prices with four decimals, quantities with three, Y/N flags,
    /// then CRLF. It then writes PLURECLEN bytes at the record's offset.
    /// </summary>
    private bool WriteRecord(long RecordNb)
    {
        try
        {
            Encoding enc = Encoding.ASCII;
            byte[] ItemRecBytes = new byte[Defines.PLURECLEN];
            string AllowFracStr;
            string PackageStr;

            if (CurrPLURec.AllowFractions)
                AllowFracStr = "Y";
            else
                AllowFracStr = "N";
            if (CurrPLURec.Package)
                PackageStr = "Y";
            else
                PackageStr = "N";

            // Widths in the format are minimums, so a longer value makes the line longer rather
            // than being cut.
            ItemRecStr = String.Format("{0,15}|{1,10:d}|{2,-40}|{3,12:f4}|{4,12:f4}|{5,12:f4}|{6,12:f4}|{7,11:f3}|{8,11:f3}|{9,11:f3}|{10,11:f3}|{11,11:f3}|{12,1}|{13,1}" +
                "\r\n", CurrPLURec.Barcode, CurrPLURec.StockID, CurrPLURec.Description, CurrPLURec.CostPriceExTax, CurrPLURec.CostPriceIncTax,
                CurrPLURec.SalePriceExTax, CurrPLURec.SalePriceIncTax, CurrPLURec.StockOnHand, CurrPLURec.LaybyQty, CurrPLURec.SalesOrderQty,
                CurrPLURec.MinQty, CurrPLURec.MaxQty, AllowFracStr, PackageStr);
            
            ItemRecBytes = enc.GetBytes(ItemRecStr);

            fsPLU.Seek(RecordNb * Defines.PLURECLEN, System.IO.SeekOrigin.Begin);
            fsPLU.Write(ItemRecBytes, 0, Defines.PLURECLEN);
            CurrRecordNb = RecordNb;
            // Recomputed because a write at or past the end of the file makes the file longer.
            RecordCount = fsPLU.Length / Defines.PLURECLEN;
            
            return true;
        }
        catch
        {
            MessageBox.Show("Error Writing PLU File", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            return false;
        }
    }

    /// <summary>
    /// Returns true only when every character is 0-9, so an empty string also returns true.
    /// </summary>
    public bool IsNumeric(string InStr)
    {
        int i;
        
        for (i = 0; i < InStr.Length; i++)
        {
            if ((InStr[i] < '0') || (InStr[i] > '9')) return false;
        }
        return true;
    }
    
    /// <summary>
    /// Trims the code, prefixes '0' to UPC-A codes when both leading-zero settings allow it, strips
    /// leading zeroes from all-digit codes when this file does not accept them, upper-cases the
    /// result and right-aligns it to 15 characters. For example, " 0012345" with
    /// AcceptLeadingZeroes false gives "12345" padded with 10 spaces.
    /// </summary>
    public string ManipulateBarcode(string BarcodeIn, string BarcodeTypeIn)
    {
        BarcodeIn = BarcodeIn.Trim();
        
        // The type string must include the trailing NUL character to match.
        if ((BarcodeTypeIn == "UPC-A\0") && AcceptLeadingZeroes && Defines.OptionsRec.AddLeadingZero)
        {
            BarcodeIn = '0' + BarcodeIn;
        }
        
        if (!AcceptLeadingZeroes && IsNumeric(BarcodeIn))
        {
            // An all-zero code such as "000" becomes empty and ends up as 15 spaces.
            BarcodeIn = BarcodeIn.TrimStart(new char[] { '0' });
        }

        BarcodeIn = BarcodeIn.ToUpper();

        BarcodeIn = String.Format("{0, 15:s}", BarcodeIn);

        return BarcodeIn;
    }

    /// <summary>
    /// Binary search by ordinal comparison, so the file must be sorted ascending in that order. On
    /// success the current record is one match, not necessarily the first. On failure it is the
    /// last record probed. With RecordCount 0, hi is -1 and the loop never runs.
    /// </summary>
    public bool BinSearchForBarcode(string SearchKey)
    {
        long lo, hi, mid;
        int i;
        bool found = false;

        lo = 0;
        hi = RecordCount - 1;
        while (!found && (lo <= hi))
        {
            mid = (lo + hi) / 2;
            if (!ReadRecord(mid))
                return false;
            // With 7 records the first probe is 3. If the key is greater, lo becomes 4 and the
            // next probe is 5.
            i = string.Compare(SearchKey, CurrPLURec.Barcode, StringComparison.Ordinal);
            if (i == 0)
            {
                found = true;
            }
            else
            {
                if (i < 0)
                    hi = mid - 1;
                else if (i > 0)
                    lo = mid + 1;
            }
        }
        return found;
    }

    /// <summary>
    /// Scans outward from the current record while barcodes equal SearchKey. This works because
    /// sorting keeps equal barcodes next to each other. For example, a match at 5 with 4 and 6
    /// matching and 3 and 7 not gives First 4 and Last 6, and the result is true. A failed read
    /// returns false and leaves a different record loaded.
    /// </summary>
    public bool CheckForDuplicates(string SearchKey)
    {
        long RecI = CurrRecordNb;
        bool FoundDups = false;

        FirstMatchRecNo = CurrRecordNb;
        LastMatchRecNo = CurrRecordNb;

        // look for dups prior to rec found
        for (long i = RecI - 1; i >= 0; i--)
        {
            if (!ReadRecord(i))
                return false;
            if (string.Compare(SearchKey, CurrPLURec.Barcode, StringComparison.Ordinal) != 0)
                break;
            FoundDups = true;
            FirstMatchRecNo = i;
        }

        for (long i = RecI + 1; i < RecordCount; i++)
        {
            if (!ReadRecord(i))
                return false;
            if (string.Compare(SearchKey, CurrPLURec.Barcode, StringComparison.Ordinal) != 0)
                break;
            FoundDups = true;
            LastMatchRecNo = i;
        }

        // make sure we're back to proper rec
        if (!ReadRecord(RecI))
            return false;

        return FoundDups;
    }

    /// <summary>
    /// An item whose two cost prices are equal gets the new price copied unchanged into the inc-tax
    /// price. Otherwise tax is added at the configured rate. The equality test reads the old prices
    /// before CostPriceExTax is replaced.
    /// </summary>
    public bool ChangeCostPriceInExistingRecord(double NewCostPrcEx)
    {
        if (CurrPLURec.CostPriceExTax == CurrPLURec.CostPriceIncTax)
            CurrPLURec.CostPriceIncTax = NewCostPrcEx;
        else
            CurrPLURec.CostPriceIncTax = GenFuncs.PriceExTaxToIncTax(NewCostPrcEx, Defines.OptionsRec.TaxRatePercent);

        CurrPLURec.CostPriceExTax = NewCostPrcEx;

        return WriteRecord(CurrRecordNb);
    }

    /// <summary>
    /// Mirrors the cost change: equal sale prices stay equal, otherwise the ex-tax price is derived
    /// from the new inc-tax price.
    /// </summary>
    public bool ChangeSellPriceInExistingRecord(double NewSellPrcInc)
    {
        if (CurrPLURec.SalePriceExTax == CurrPLURec.SalePriceIncTax)
            CurrPLURec.SalePriceExTax = NewSellPrcInc;
        else
            CurrPLURec.SalePriceExTax = GenFuncs.PriceIncTaxToExTax(NewSellPrcInc, Defines.OptionsRec.TaxRatePercent);

        CurrPLURec.SalePriceIncTax = NewSellPrcInc;

        return WriteRecord(CurrRecordNb);
    }

    public string GetBarcodeString()
    {
        return CurrPLURec.Barcode.Trim();
    }

    public string GetDescString()
    {
        return CurrPLURec.Description;
    }

    public string GetSalePriceIncString()
    {
        // "c2" formats using the current culture's currency.
        return CurrPLURec.SalePriceIncTax.ToString("c2");
    }

    public string GetCostPriceExString(bool ShowDollarSign)
    {
        if (ShowDollarSign)
            return CurrPLURec.CostPriceExTax.ToString("c2");
        else 
            return CurrPLURec.CostPriceExTax.ToString("f2");
    }

    /// <summary>
    /// Shows three decimals when fractions are allowed. Otherwise "f0" rounds, so 2.6 shows as "3".
    /// </summary>
    public string GetSOHString()
    {
        if (CurrPLURec.AllowFractions)
            return string.Format("{0:f3}", CurrPLURec.StockOnHand);
        else
            return string.Format("{0:f0}", CurrPLURec.StockOnHand);
    }

    public string GetLaybyQtyString()
    {
        if (CurrPLURec.AllowFractions)
            return string.Format("{0:f3}", CurrPLURec.LaybyQty);
        else
            return string.Format("{0:f0}", CurrPLURec.LaybyQty);
    }

    public string GetSOQtyString()
    {
        if (CurrPLURec.AllowFractions)
            return string.Format("{0:f3}", CurrPLURec.SalesOrderQty);
        else
            return string.Format("{0:f0}", CurrPLURec.SalesOrderQty);
    }


    // ************************ Browsing Functions *************************

    public bool ReadFirstRecord()
    {
        // Set before the read, so a failed read still leaves CurrRecordNb at 0.
        CurrRecordNb = 0;
        if (!ReadRecord(CurrRecordNb)) return false;
        return true;
    }

    public bool ReadNextRecord()
    {
        // At the last record this returns false without moving.
        if ((CurrRecordNb + 1) >= RecordCount) return false;

        // Moved before the read, so a failed read leaves the position advanced.
        CurrRecordNb++;
        if (!ReadRecord(CurrRecordNb)) return false;
        return true;
    }

    public bool ReadPrevRecord()
    {
        // At record 0 this returns false without moving.
        if ((CurrRecordNb - 1) < 0) return false;

        CurrRecordNb--;
        if (!ReadRecord(CurrRecordNb)) return false;
        return true;
    }

    public bool ReadLastRecord()
    {
        // With RecordCount 0 this is -1, so the seek fails and ReadRecord reports an error.
        CurrRecordNb = RecordCount - 1;
        if (!ReadRecord(CurrRecordNb)) return false;
        return true;
    }
}
