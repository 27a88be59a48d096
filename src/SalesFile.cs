using System;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Forms;


    //===============Sales File Class==============
public class SalesFile
{
    /// <summary>
    /// Record length in bytes. In each format string, the field widths plus the separators and the
    /// closing CR LF add up to exactly this when no value is wider than its field.
    /// </summary>
    const int SALESRECLEN=175;
    string SalesFilename;
    /// <summary>
    /// Text of the record most recently formatted or read; each read or write replaces it.
    /// </summary>
    public string RecStr;
    System.IO.FileStream fsSales;
    /// <summary>
    /// Number of the record most recently read or written; the Update methods write at this
    /// position.
    /// </summary>
    public Int64 CurrRecordNb;
    public Int64 RecordCount;
    /// <summary>
    /// Header record number of the transaction last loaded by the navigation readers, and Prev and
    /// Next search from it. The constructor does not set it, so it holds 0 until a First or Last
    /// read.
    /// </summary>
    public Int64 CurrReadHeaderRecordNb;
    /// <summary>
    /// Receives the header found by a Prev or Next search before it is copied into
    /// CurrReadHeaderRecordNb.
    /// </summary>
    public Int64 NextReadHeaderRecordNb;


    /// <summary>
    /// Only stores the path; the file is not touched until Open.
    /// </summary>
    public SalesFile(string Filename)
    {
        SalesFilename = Filename;
        fsSales = null;
        CurrRecordNb = 0;
        RecordCount = 0;
        RecStr = "";
    }
    public bool Open()
    {
        CurrRecordNb = 0;
        try
        {
            // OpenOrCreate makes an empty file when none exists, giving RecordCount 0. Integer
            // division ignores trailing bytes that do not make a full record, so a 400-byte file
            // counts as 2 records.
            fsSales = System.IO.File.Open(SalesFilename, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);
            RecordCount = fsSales.Length / SALESRECLEN;
            return true;
        }
        catch
        {
            // Any exception while opening is swallowed and shows up only as false and a zero
            // count.
            RecordCount = 0;
            return false;
        }
    }
    public void Close()
    {
        if (fsSales != null) fsSales.Close();
    }
    public void Delete()
    {
        // The stream is closed first because it holds the file open; Open must have been called
        // beforehand.
        fsSales.Close();
        System.IO.File.Delete(SalesFilename);
    }

    /// <summary>
    /// Writes the whole transaction in the order H, items, M records, T, and stops at the first
    /// write that fails. Records written before a failure stay in the file. Each Append places its
    /// record at RecordCount, which the previous write has just advanced.
    /// </summary>
    public bool WriteTransactionToFile(SalesTransaction TheSalesTxn)
    {
        // Append new records 
        if (!AppendHeaderRecord(TheSalesTxn.TxnHeaderRec)) return false;
        foreach (SalesTransaction.SalesItemMemRecord ItemRec in TheSalesTxn.TxnItemRecList)
            if (!AppendItemRecord(ItemRec)) return false;
        foreach (SalesTransaction.SalesMOPMemRecord MOPRec in TheSalesTxn.TxnMOPRecList)
            if (!AppendMOPRecord(MOPRec)) return false;
        if (!AppendTrailerRecord(TheSalesTxn.TxnTrailerRec)) return false;
        return true;
    }

    //Write Header, Append (at end) or Update (at CurrRecordNb)
    bool WriteHeaderRecord(Int64 RecordNb, SalesTransaction.SalesHeaderMemRecord TheTxnHeader)
    {
        Encoding AsciiEnc;
        byte[] RecBytes = new Byte[SALESRECLEN];
        try
        {
            AsciiEnc = System.Text.Encoding.ASCII;
            // Rounding is stored as whole hundredths in 4 characters, so 0.05 becomes "   5", and
            // ReadHeaderRecord divides by 100 to restore it. The one-character "." at the end
            // fills the fixed layout before CR LF.
            RecStr = string.Format("H|{0,8:d}|{1,4:d}|{2,4}|{3,8:d}|{4,15}|{5,8:d}|{6,15}|{7,4:f0}|{8,12:f4}|{9,12:f4}|{10,12:f4}|{11,12:f4}|{12,12:f4}|{13,12:f4}|{14,17}|{15,1}\r\n",
                        TheTxnHeader.TxnNb, TheTxnHeader.TxnLineNb, TheTxnHeader.TxnType,
                        TheTxnHeader.StaffID, TheTxnHeader.StaffBarcode,
                        TheTxnHeader.CustomerID, TheTxnHeader.CustomerBarcode,
                        TheTxnHeader.Rounding * 100, TheTxnHeader.Discount,
                        TheTxnHeader.SubTotalEx, TheTxnHeader.SubTotalInc,
                        TheTxnHeader.TotalEx, TheTxnHeader.TotalInc, TheTxnHeader.TotalTendered,
                        TheTxnHeader.DateTimeStr, ".");
            RecBytes = AsciiEnc.GetBytes(RecStr);
            // Seeking to RecordNb × 175 lets the same code append when RecordNb equals RecordCount
            // and overwrite in place for an existing record. With 2 records, for example, an
            // append seeks to byte 350.
            fsSales.Seek(RecordNb * SALESRECLEN, SeekOrigin.Begin);
            // Only the first SALESRECLEN bytes of the encoded text are written, so every record
            // has the same length.
            fsSales.Write(RecBytes, 0, SALESRECLEN);
            CurrRecordNb = RecordNb;
            // Recomputed from the stream length so that an append raises the count: writing record
            // 2 into a 350-byte file makes it 525 bytes and RecordCount 3.
            RecordCount = fsSales.Length / SALESRECLEN;
            return (true);
        }
        catch
        {
            // Failures are shown to the user here and returned as false, so callers only need to
            // check the result.
            MessageBox.Show("Error Writing Sales Header Record", "Error",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            return (false);
        }
    }
    //Update CurrReCordNb (with current record number)
    public bool UpdateHeaderRecord(SalesTransaction.SalesHeaderMemRecord TheTxnHeader)
    {
        // Writes at CurrRecordNb. No check is made that the record already there is a header.
        return (WriteHeaderRecord(CurrRecordNb, TheTxnHeader));
    }
    //Append at end
    public bool AppendHeaderRecord(SalesTransaction.SalesHeaderMemRecord TheTxnHeader)
    {
        return (WriteHeaderRecord(RecordCount, TheTxnHeader));
    }

    //Write Item, Append (at end) or Update (at CurrRecordNb)
    bool WriteItemRecord(Int64 RecordNb, SalesTransaction.SalesItemMemRecord ATxnItem)
    {
        // Each flag is stored as a single Y or N character.
        char AllowFractionsChar = (ATxnItem.AllowFractions ? 'Y' : 'N');
        char IsPackageChar = (ATxnItem.IsPackage ? 'Y' : 'N');
        Encoding AsciiEnc;
        byte[] RecBytes = new Byte[SALESRECLEN];
        try
        {
            AsciiEnc = System.Text.Encoding.ASCII;
            // Description is left-aligned in 40 characters and the numbers are right-aligned.
            // Quantity keeps three decimals, so 1.5 becomes "      1.500" in its 11-character
            // field.
            RecStr =
            string.Format("I|{0,8:d}|{1,4:d}|{2,15}|{3,10:d}|{4,12:f4}|{5,12:f4}|{6,12:f4}|{7,12:f4}|{8,12:f4}|{9,11:f3}|{10,1}|{11,1}|{12,-40}|{13,8}\r\n",
                        ATxnItem.TxnNb, ATxnItem.TxnLineNb, ATxnItem.Barcode, ATxnItem.StockID, 
                        ATxnItem.CostPriceExTax, ATxnItem.TaxPercent, ATxnItem.SalePriceIncTax,
                        ATxnItem.PrintSalePriceIncTax, ATxnItem.ActualSalePriceIncTax, ATxnItem.Quantity, AllowFractionsChar, IsPackageChar, ATxnItem.Description, ".");
            RecBytes = AsciiEnc.GetBytes(RecStr);
            fsSales.Seek(RecordNb * SALESRECLEN, System.IO.SeekOrigin.Begin);
            fsSales.Write(RecBytes, 0, SALESRECLEN);
            CurrRecordNb = RecordNb;
            RecordCount = fsSales.Length / SALESRECLEN;
            return (true);
        }
        catch
        {
            MessageBox.Show("Error Writing Sale Item Record", "Error",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            return (false);
        }
    }
    //Update CurrReCordNb (with current record number)
    public bool UpdateItemRecord(SalesTransaction.SalesItemMemRecord ATxnItem)
    {
        return (WriteItemRecord(CurrRecordNb, ATxnItem));
    }
    //Append at end
    public bool AppendItemRecord(SalesTransaction.SalesItemMemRecord ATxnItem)
    {
        return (WriteItemRecord(RecordCount, ATxnItem));
    }

    //Write MOP, Append (at end) or Update (at CurrRecordNb)
    bool WriteMOPRecord(Int64 RecordNb, SalesTransaction.SalesMOPMemRecord ATxnMOP)
    {
        Encoding AsciiEnc;
        byte[] RecBytes = new Byte[SALESRECLEN];
        try
        {
            AsciiEnc = System.Text.Encoding.ASCII;
            // The 124-character filler after the five data fields brings the M record to the
            // shared length: 2 + 9 + 5 + 16 + 13 + 4 + 124 + 2 = 175.
            RecStr = string.Format("M|{0,8:d}|{1,4:d}|{2,15}|{3,12:f4}|{4,3:d}|{5,124}\r\n",
                        ATxnMOP.TxnNb, ATxnMOP.TxnLineNb, ATxnMOP.MOPName, ATxnMOP.Amount, 
                        ATxnMOP.MOPRounding, ".");
            RecBytes = AsciiEnc.GetBytes(RecStr);
            fsSales.Seek(RecordNb * SALESRECLEN, System.IO.SeekOrigin.Begin);
            fsSales.Write(RecBytes, 0, SALESRECLEN);
            CurrRecordNb = RecordNb;
            RecordCount = fsSales.Length / SALESRECLEN;
            return (true);
        }
        catch
        {
            MessageBox.Show("Error Writing Sale MOP Record", "Error",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            return (false);
        }
    }
    //Update CurrReCordNb (with current record number)
    public bool UpdateMOPRecord(SalesTransaction.SalesMOPMemRecord ATxnMOP)
    {
        return (WriteMOPRecord(CurrRecordNb, ATxnMOP));
    }
    //Append at end
    public bool AppendMOPRecord(SalesTransaction.SalesMOPMemRecord ATxnMOP)
    {
        return (WriteMOPRecord(RecordCount, ATxnMOP));
    }


    //Write Trailer, Append (at end) or Update (at CurrRecordNb)
    bool WriteTrailerRecord(Int64 RecordNb, SalesTransaction.SalesTrailerMemRecord TheTxnTrailer)
    {
        Encoding AsciiEnc;
        byte[] RecBytes = new Byte[SALESRECLEN];
        try
        {
            AsciiEnc = System.Text.Encoding.ASCII;
            // The trailer adds up the same way: 2 + 9 + 5 + 5 + 152 filler + 2 = 175.
            RecStr = string.Format("T|{0,8:d}|{1,4:d}|{2,4:d}|{3,152}\r\n",
                        TheTxnTrailer.TxnNb, TheTxnTrailer.TxnLineNb,  TheTxnTrailer.NbLines,  ".");
            RecBytes = AsciiEnc.GetBytes(RecStr);
            fsSales.Seek(RecordNb * SALESRECLEN, System.IO.SeekOrigin.Begin);
            fsSales.Write(RecBytes, 0, SALESRECLEN);
            CurrRecordNb = RecordNb;
            RecordCount = fsSales.Length / SALESRECLEN;
            return (true);
        }
        catch
        {
            MessageBox.Show("Error Writing Sales Trailer Record", "Error",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            return (false);
        }
    }
    //Update CurrReCordNb (with current record number)
    public bool UpdateTrailerRecord(SalesTransaction.SalesTrailerMemRecord TheTxnTrailer)
    {
        return (WriteTrailerRecord(CurrRecordNb, TheTxnTrailer));
    }
    //Append at end
    public bool AppendTrailerRecord(SalesTransaction.SalesTrailerMemRecord TheTxnTrailer)
    {
        return (WriteTrailerRecord(RecordCount, TheTxnTrailer));
    }





    /// <summary>
    /// Reads a whole record only to learn its type from the first character. The header scans and
    /// ReadTransactionFromFile use this to decide how to parse the record.
    /// </summary>
    public bool ReadTxnTypeCharFromRecord(Int64 RecordNb, out char TxnTypeChar)
    {
        Encoding AsciiEnc;
        byte[] RecBytes = new Byte[SALESRECLEN];
        TxnTypeChar = ' ';
        try
        {
            AsciiEnc = System.Text.Encoding.ASCII;
            fsSales.Seek(RecordNb * SALESRECLEN, System.IO.SeekOrigin.Begin);
            // A short read means the record lies past the end of the file. It is reported as false
            // without a message, which is how ReadTransactionFromFile stops on a transaction that
            // has no trailer.
            if (fsSales.Read(RecBytes, 0, SALESRECLEN) < SALESRECLEN) return (false);	// eof
            RecStr = AsciiEnc.GetString(RecBytes, 0, SALESRECLEN);
            TxnTypeChar = RecStr[0];
            // Moves CurrRecordNb as a side effect, so each scan step changes what the Update
            // methods would overwrite.
            CurrRecordNb = RecordNb;
            return (true);
        }
        catch (Exception e)
        {
            MessageBox.Show("Error Reading Sales File  " + e.Message, "Error",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            return (false);
        }
    }

    public bool GetFirstHeaderRecordNb(out Int64 FirstHeaderRecNb)
    {
        // Refreshes RecordCount from the stream in case records were appended since the last
        // count, then scans forward one record at a time until it finds an H.
        RecordCount = (fsSales.Length / SALESRECLEN);
        FirstHeaderRecNb = 0;
        while (FirstHeaderRecNb < RecordCount)
        {
            char TypeChar;
            if (!ReadTxnTypeCharFromRecord(FirstHeaderRecNb, out TypeChar)) return (false);
            if (TypeChar == 'H') return (true);
            FirstHeaderRecNb++;
        }
        // When there is no header at all, including in an empty file, this returns false with
        // FirstHeaderRecNb equal to RecordCount.
        return (false);
    }

    public bool GetLastHeaderRecordNb(out Int64 LastHeaderRecNb)
    {
        RecordCount = (fsSales.Length / SALESRECLEN);
        // Starts at the last full record and walks backwards. An empty file gives -1, so the loop
        // does not run.
        LastHeaderRecNb = RecordCount - 1;
        while (LastHeaderRecNb >= 0)
        {
            char TypeChar;
            if (!ReadTxnTypeCharFromRecord(LastHeaderRecNb, out TypeChar)) return (false);
            if (TypeChar == 'H') return (true);
            LastHeaderRecNb--;
        }
        return (false);
    }
    public bool GetPrevHeaderRecordNb(Int64 StartRecordNb, out Int64 NewHeaderRecNb)
    {
        RecordCount = (fsSales.Length / SALESRECLEN);
        // Searches only before StartRecordNb, so passing the current header finds the one before
        // it. From 0 the search starts at -1 and fails at once.
        NewHeaderRecNb = StartRecordNb - 1;
        while (NewHeaderRecNb >= 0)
        {
            char TypeChar;
            if (!ReadTxnTypeCharFromRecord(NewHeaderRecNb, out TypeChar)) return (false);
            if (TypeChar == 'H') return (true);
            NewHeaderRecNb--;
        }
        return (false);
    }

    public bool GetNextHeaderRecordNb(Int64 StartRecordNb, out Int64 NewHeaderRecNb)
    {
        RecordCount = (fsSales.Length / SALESRECLEN);
        // Searches only after StartRecordNb, up to the last full record. With headers at 0 and 5,
        // starting from 0 probes records 1 to 4 and returns 5.
        NewHeaderRecNb = StartRecordNb + 1;
        while (NewHeaderRecNb <= (RecordCount - 1))
        {
            char TypeChar;
            if (!ReadTxnTypeCharFromRecord(NewHeaderRecNb, out TypeChar)) return (false);
            if (TypeChar == 'H') return (true);
            NewHeaderRecNb++;
        }
        return (false);
    }

    public bool ReadHeaderRecord(Int64 RecordNb, ref SalesTransaction.SalesHeaderMemRecord TheTxnHeader)
    {
        Encoding AsciiEnc;
        byte[] RecBytes = new Byte[SALESRECLEN];
        try
        {
            AsciiEnc = System.Text.Encoding.ASCII;
            fsSales.Seek(RecordNb * SALESRECLEN, System.IO.SeekOrigin.Begin);
            fsSales.Read(RecBytes, 0, SALESRECLEN);
            RecStr = AsciiEnc.GetString(RecBytes, 0, SALESRECLEN);
            // Splitting on '|' puts the type letter at index 0 and the data fields from index 1 in
            // their written order, so index n matches format argument n-1.
            string[] RecSplit = RecStr.Split('|');
            TheTxnHeader.TxnNb = Convert.ToInt32(RecSplit[1].Trim());
            TheTxnHeader.TxnLineNb = Convert.ToInt32(RecSplit[2].Trim());
            TheTxnHeader.TxnType = RecSplit[3].Trim();
            TheTxnHeader.StaffID = Convert.ToInt32(RecSplit[4].Trim());
            TheTxnHeader.StaffBarcode = RecSplit[5].Trim();
            TheTxnHeader.CustomerID = Convert.ToInt32(RecSplit[6].Trim());
            TheTxnHeader.CustomerBarcode = RecSplit[7].Trim();
            // Undoes the scaling applied on write: a stored "   5" becomes 0.05.
            TheTxnHeader.Rounding = Convert.ToDouble(RecSplit[8].Trim()) / 100;
            TheTxnHeader.Discount = Convert.ToDouble(RecSplit[9].Trim());
            TheTxnHeader.SubTotalEx = Convert.ToDouble(RecSplit[10].Trim());
            TheTxnHeader.SubTotalInc = Convert.ToDouble(RecSplit[11].Trim());
            TheTxnHeader.TotalEx = Convert.ToDouble(RecSplit[12].Trim());
            TheTxnHeader.TotalInc = Convert.ToDouble(RecSplit[13].Trim());
            TheTxnHeader.TotalTendered = Convert.ToDouble(RecSplit[14].Trim());
            TheTxnHeader.DateTimeStr = RecSplit[15].Trim();
            CurrRecordNb = RecordNb;
            return (true);
        }
        catch (Exception e)
        {
            MessageBox.Show("Error Reading Sales Header Record  " + e.Message, "Error",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            return (false);
        }
    }
    public bool ReadItemRecord(Int64 RecordNb, ref SalesTransaction.SalesItemMemRecord ATxnItem)
    {
        Encoding AsciiEnc;
        byte[] RecBytes = new Byte[SALESRECLEN];
        try
        {
            AsciiEnc = System.Text.Encoding.ASCII;
            fsSales.Seek(RecordNb * SALESRECLEN, System.IO.SeekOrigin.Begin);
            fsSales.Read(RecBytes, 0, SALESRECLEN);
            RecStr = AsciiEnc.GetString(RecBytes, 0, SALESRECLEN);
            string[] RecSplit = RecStr.Split('|');
            ATxnItem.TxnNb = Convert.ToInt32(RecSplit[1].Trim());
            ATxnItem.TxnLineNb = Convert.ToInt32(RecSplit[2].Trim());
            ATxnItem.Barcode = RecSplit[3].Trim();
            ATxnItem.StockID = Convert.ToInt64(RecSplit[4].Trim());
            ATxnItem.CostPriceExTax = Convert.ToDouble(RecSplit[5].Trim());
            ATxnItem.TaxPercent = Convert.ToDouble(RecSplit[6].Trim());
            ATxnItem.SalePriceIncTax = Convert.ToDouble(RecSplit[7].Trim());
            ATxnItem.PrintSalePriceIncTax = Convert.ToDouble(RecSplit[8].Trim());
            ATxnItem.ActualSalePriceIncTax = Convert.ToDouble(RecSplit[9].Trim());
            ATxnItem.Quantity = Convert.ToDouble(RecSplit[10].Trim());
            // Takes the first character of each flag field without Trim, because each was written
            // as exactly one character; only 'Y' gives true.
            ATxnItem.AllowFractions =  RecSplit[11][0] == 'Y';
            ATxnItem.IsPackage = RecSplit[12][0] == 'Y';
            // Trim removes the padding of the 40-character left-aligned description, including any
            // trailing spaces the text had.
            ATxnItem.Description = RecSplit[13].Trim();
            CurrRecordNb = RecordNb;
            return (true);
        }
        catch (Exception e)
        {
            MessageBox.Show("Error Reading Sales Item Record  " + e.Message, "Error",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            return (false);
        }
    }
    public bool ReadMOPRecord(Int64 RecordNb, ref SalesTransaction.SalesMOPMemRecord ATxnMOP)
    {
        Encoding AsciiEnc;
        byte[] RecBytes = new Byte[SALESRECLEN];
        try
        {
            AsciiEnc = System.Text.Encoding.ASCII;
            fsSales.Seek(RecordNb * SALESRECLEN, System.IO.SeekOrigin.Begin);
            fsSales.Read(RecBytes, 0, SALESRECLEN);
            RecStr = AsciiEnc.GetString(RecBytes, 0, SALESRECLEN);
            string[] RecSplit = RecStr.Split('|');
            ATxnMOP.TxnNb = Convert.ToInt32(RecSplit[1].Trim());
            ATxnMOP.TxnLineNb = Convert.ToInt32(RecSplit[2].Trim());
            ATxnMOP.MOPName = RecSplit[3].Trim();
            ATxnMOP.Amount = Convert.ToDouble(RecSplit[4].Trim());
            ATxnMOP.MOPRounding = Convert.ToInt32(RecSplit[5].Trim());
            CurrRecordNb = RecordNb;
            return (true);
        }
        catch (Exception e)
        {
            MessageBox.Show("Error Reading Sales MOP Record  " + e.Message, "Error",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            return (false);
        }
    }



    public bool ReadTrailerRecord(Int64 RecordNb, ref SalesTransaction.SalesTrailerMemRecord TheTxnTrailer)
    {
        Encoding AsciiEnc;
        byte[] RecBytes = new Byte[SALESRECLEN];
        try
        {
            AsciiEnc = System.Text.Encoding.ASCII;
            fsSales.Seek(RecordNb * SALESRECLEN, System.IO.SeekOrigin.Begin);
            fsSales.Read(RecBytes, 0, SALESRECLEN);
            RecStr = AsciiEnc.GetString(RecBytes, 0, SALESRECLEN);
            string[] RecSplit = RecStr.Split('|');
            TheTxnTrailer.TxnNb = Convert.ToInt32(RecSplit[1].Trim());
            TheTxnTrailer.TxnLineNb = Convert.ToInt32(RecSplit[2].Trim());
            TheTxnTrailer.NbLines = Convert.ToInt32(RecSplit[3].Trim());
            CurrRecordNb = RecordNb;
            return (true);
        }
        catch (Exception e)
        {
            MessageBox.Show("Error Reading Sales Trailer Record  " + e.Message, "Error",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            return (false);
        }
    }

    /// <summary>
    /// Rebuilds one transaction from its header by reading the following records until a T record.
    /// The expected order is H, then items, then M records, then T. Records out of that order only
    /// raise a warning and are still loaded.
    /// </summary>
    public bool ReadTransactionFromFile(Int64 HeaderRecordNb, ref SalesTransaction TheSalesTxn)
    {
        char TypeChar, LastTypeChar;
        Int64 HeaderRec,NextRec;
        bool Finished;

        TheSalesTxn.Clear();
        HeaderRec = HeaderRecordNb;
        if (!ReadHeaderRecord(HeaderRec, ref TheSalesTxn.TxnHeaderRec)) return false;
        LastTypeChar = 'H';
        Finished = false;
        NextRec = HeaderRec;
        while (!Finished)
        {
            // Each pass moves on one record. A type letter other than H, I, M or T matches no
            // branch and is skipped without a warning.
            NextRec++;
            // Reaching the end of the file without a T record makes this read fail, and the method
            // returns false even though the header and lines were loaded.
            if (!ReadTxnTypeCharFromRecord(NextRec, out TypeChar)) return false;
            if (TypeChar == 'H')
            {
                MessageBox.Show("Corrupt data. Incomplete Transaction", "Warning",
                               MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                // A header before any trailer means the transaction ended early; after the
                // warning, the partial transaction is returned as a success.
                return true; // next record is another header
            }
            else if (TypeChar == 'I')
            {
                // An item is expected straight after the header or after another item; anything
                // else only triggers a warning.
                if (LastTypeChar != 'H' && LastTypeChar != 'I')
                    MessageBox.Show("Corrupt data. Incomplete Transaction", "Warning",
                                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                SalesTransaction.SalesItemMemRecord ANewItemRec = new SalesTransaction.SalesItemMemRecord();
                if (!ReadItemRecord(NextRec, ref ANewItemRec)) return false;
                TheSalesTxn.TxnItemRecList.Add(ANewItemRec);
                LastTypeChar = TypeChar;
            }
            else if (TypeChar == 'M')
            {
                // M records are expected after the items. One that follows the header directly
                // gives a warning but is still added.
                if (LastTypeChar != 'I' && LastTypeChar != 'M')
                    MessageBox.Show("Corrupt data. Incomplete Transaction", "Warning",
                                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                SalesTransaction.SalesMOPMemRecord ANewMOPRec = new SalesTransaction.SalesMOPMemRecord();
                if (!ReadMOPRecord(NextRec, ref ANewMOPRec)) return false;
                TheSalesTxn.TxnMOPRecList.Add(ANewMOPRec);
                LastTypeChar = TypeChar;
            }
            else if (TypeChar == 'T')
            {
                // The trailer is expected right after an M record.
                if (LastTypeChar != 'M')
                    MessageBox.Show("Corrupt data. Incomplete Transaction", "Warning",
                MessageBoxButtons.OK,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
                if (!ReadTrailerRecord(NextRec, ref TheSalesTxn.TxnTrailerRec)) return false;
                Finished = true;
            }
        }
        return true;
    }

    public bool ReadFirstTransactionFromFile(ref SalesTransaction TheSalesTxn)
    {
        // Stores the header found in CurrReadHeaderRecordNb so that later Prev and Next calls step
        // from it. On failure, the field holds wherever the scan stopped.
        if (!GetFirstHeaderRecordNb(out CurrReadHeaderRecordNb)) return (false);
        return (ReadTransactionFromFile(CurrReadHeaderRecordNb, ref TheSalesTxn));
    }
    public bool ReadLastTransactionFromFile(ref SalesTransaction TheSalesTxn)
    {
        if (!GetLastHeaderRecordNb(out CurrReadHeaderRecordNb)) return (false);
        return (ReadTransactionFromFile(CurrReadHeaderRecordNb, ref TheSalesTxn));
    }
    public bool ReadPrevTransactionFromFile(ref SalesTransaction TheSalesTxn)
    {
        // The cursor moves only when an earlier header is found, so at the start of the file it
        // stays on the current transaction.
        if (!GetPrevHeaderRecordNb(CurrReadHeaderRecordNb, out NextReadHeaderRecordNb)) return (false);
        CurrReadHeaderRecordNb = NextReadHeaderRecordNb;
        return (ReadTransactionFromFile(CurrReadHeaderRecordNb, ref TheSalesTxn));
    }
    public bool ReadNextTransactionFromFile(ref SalesTransaction TheSalesTxn)
    {
        // Searching forward passes over the current transaction's own I, M and T records, because
        // only an H record ends the search.
        if (!GetNextHeaderRecordNb(CurrReadHeaderRecordNb, out NextReadHeaderRecordNb)) return (false);
        CurrReadHeaderRecordNb = NextReadHeaderRecordNb;
        return (ReadTransactionFromFile(CurrReadHeaderRecordNb, ref TheSalesTxn));
    }


}
