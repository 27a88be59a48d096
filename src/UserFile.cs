/*
 * Stores counted items in a flat ASCII file of fixed-length records, so record n starts at byte n
 * × 84 and can be read or rewritten in place. One record at a time is held in CurrUserRec, with
 * CurrRecordNb as the cursor. The Read methods move the cursor, the search methods walk it forward
 * or back, and every write goes through WriteRecord, either at the cursor or at the end of the
 * file. Cost and sale grand totals live only in memory; they are summed from the file on Open and
 * then adjusted by each add or price change. Open must succeed before any other call, since it
 * opens the stream and creates CurrUserRec.
 */
using System;
using System.Text;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

// User File Format
//  Barcode(15)|StockID(10)|CostPriceExTot(12)|SalePriceIncTot(12)|Quantity(11)|DateTime(17) + CrLf = 84 characters


public   class UserFile
{
    /// <summary>
    /// Holds one decoded record. The prices are line totals (unit price × quantity), not unit
    /// prices.
    /// </summary>
    public class UserMemRecord
    {
        public string Barcode;
        public Int64 StockID;
        public double CostPriceExTot;
        public double SalePriceIncTot;
        public double Quantity;
        public string DateTimeStr;
    }

    const int USERRECLEN = 84;

    private string UserFilename;
    private FileStream fsUser;
    /// <summary>
    /// Zero-based index of the record held in CurrUserRec.
    /// </summary>
    public Int64 CurrRecordNb;
    public Int64 RecordCount;
    /// <summary>
    /// Grand totals over all records; they are never written to the file.
    /// </summary>
    private double CostPriceExGT;
    private double SalePriceIncGT;
    /// <summary>
    /// Raw text of the last record read or written, line ending included.
    /// </summary>
    public string UserRecStr;
    public UserMemRecord CurrUserRec;

    public UserFile(string Filename)
    {
        this.UserFilename = Filename;
        fsUser = null;
        this.CurrRecordNb = 0;
        UserRecStr = "";
        RecordCount = 0;
        CostPriceExGT = 0;
        SalePriceIncGT = 0;
     }
    //=============================

    public bool Open()
    {
        this.CurrRecordNb = 0;
        
        try 
        {
            fsUser = File.Open(UserFilename, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            // Integer division drops any partial trailing record, so a 200-byte file counts as 2
            // records.
            this.RecordCount = fsUser.Length / USERRECLEN;
            this.CurrUserRec = new UserMemRecord();
            // Summing the totals reads every record, which leaves the cursor on the last record,
            // or at 0 for an empty file.
            CalculateGrandTotals();

            return true;
        }
        catch
        {
            this.RecordCount = 0;
            return false;
        }    
    }

    public void Close()
    {
        if (this.fsUser != null)
            this.fsUser.Close();
    }

    /// <summary>
    /// Needs the stream from a successful Open. The stream is closed first so the file is no longer
    /// held open when it is deleted.
    /// </summary>
    public void Delete()
    {
        fsUser.Close();  
        File.Delete(UserFilename);
    }


    private bool ReadRecord(Int64 RecordNb)
    {
        // On an empty file this fails without a message and without moving the cursor.
        if (this.RecordCount == 0)
        {
            return false;
        }
        try
        {
            Encoding asciiEncoding = Encoding.ASCII;
            byte[] buffer = new byte[USERRECLEN];  
            this.fsUser.Seek(RecordNb * USERRECLEN, SeekOrigin.Begin);
            this.fsUser.Read(buffer, 0, USERRECLEN);

            this.UserRecStr = asciiEncoding.GetString(buffer, 0, USERRECLEN);
            // Splitting on '|' gives six fields, and the last still carries the CrLf, hence the
            // Trim. Barcode is kept as stored, including the left padding from its 15-wide field.
            // The numeric fields are padded the same way, and Convert accepts the surrounding
            // spaces.
            string[] ss = this.UserRecStr.Split('|');
            CurrUserRec.Barcode = ss[0];
            this.CurrUserRec.StockID = Convert.ToInt64(ss[1]);
            CurrUserRec.CostPriceExTot = Convert.ToDouble(ss[2]);
            CurrUserRec.SalePriceIncTot = Convert.ToDouble(ss[3]);
            CurrUserRec.Quantity = Convert.ToDouble(ss[4]);
            CurrUserRec.DateTimeStr = ss[5].Trim();
            // The cursor moves only after every field parses, so a failed read can leave
            // CurrUserRec partly updated while CurrRecordNb keeps its old value.
            this.CurrRecordNb = RecordNb;
  
            return true;
        }
        catch
        {
            MessageBox.Show("Error Reading User File", "Error",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning,
                MessageBoxDefaultButton.Button1);
            return false;
        }
    }

    public bool ReadCurrentRecord()
    {
        if (!ReadRecord(this.CurrRecordNb))
        {
            return false;
        }
        return true;

    }

    public bool ReadFirstRecord()
    {
        this.CurrRecordNb = 0;

        if (!ReadRecord(this.CurrRecordNb))
        {
            return false;
        }
        return true;
    }

    public bool ReadNextRecord()
    {
        // Stops at the last record without moving: with RecordCount 3 and the cursor at 2, this
        // returns false and the cursor stays at 2.
        if ((this.CurrRecordNb + 1) >= this.RecordCount)
        {
            return false;
        }
        ++this.CurrRecordNb;

        if (!ReadRecord(this.CurrRecordNb))
        {
            return false;
        }
        return true;
    }

    public bool ReadPrevRecord()
    {
        // Stops at record 0 without moving the cursor.
        if ((this.CurrRecordNb - 1) < 0)
        {
            return false;
        }
        --this.CurrRecordNb;

        if (!ReadRecord(this.CurrRecordNb))
        {
            return false;
        }
        return true;
    }

    public bool ReadLastRecord()
    {

        // On an empty file this sets the cursor to -1, and ReadRecord then returns false.
        this.CurrRecordNb = this.RecordCount - 1;

        if (!ReadRecord(this.CurrRecordNb))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The custom pattern gives 17 characters (two-digit day, month, year, hour, minute and
    /// second), which fills the DateTime field. The '/' and ':' in a custom pattern take the
    /// culture's separators, which is why those are set explicitly.
    /// </summary>
    private string GetDateTimeStr(DateTime ThisDateTime)
    {
        CultureInfo ci = new CultureInfo("en-AU");
        ci.DateTimeFormat.ShortDatePattern = "dd/MM/yy";
        ci.DateTimeFormat.DateSeparator = "/";
        ci.DateTimeFormat.ShortTimePattern = @"HH:mm:ss";
        ci.DateTimeFormat.TimeSeparator = ":";

        return ThisDateTime.ToString("dd/MM/yy HH:mm:ss", ci);
    }


    private bool WriteRecord(Int64 RecordNb, bool UpdateDateTime)
    {
        try
        {
            Encoding asciiEncoding = Encoding.ASCII;
            byte[] buffer = new byte[USERRECLEN];
            // True stamps the record with the current time, as appends do; false keeps the date
            // last read, as in-place updates do.
            if (UpdateDateTime)
            {
                // The widths 15, 10, 12, 12 and 11, the 17-character date, five bars and CrLf add
                // up to 84. Amounts get four decimals and quantity gets three.
                UserRecStr = String.Format("{0,15}|{1,10:d}|{2,12:f4}|{3,12:f4}|{4,11:f3}|{5:17}\r\n",
                    CurrUserRec.Barcode, CurrUserRec.StockID, CurrUserRec.CostPriceExTot,
                    CurrUserRec.SalePriceIncTot, CurrUserRec.Quantity, GetDateTimeStr(DateTime.Now));
            }
            else
            {
                UserRecStr = String.Format("{0,15}|{1,10:d}|{2,12:f4}|{3,12:f4}|{4,11:f3}|{5:17}\r\n",
                    CurrUserRec.Barcode, CurrUserRec.StockID, CurrUserRec.CostPriceExTot,
                    CurrUserRec.SalePriceIncTot, CurrUserRec.Quantity, CurrUserRec.DateTimeStr);
            }
            buffer = asciiEncoding.GetBytes(UserRecStr);
            this.fsUser.Seek((RecordNb * USERRECLEN), SeekOrigin.Begin);
            // Exactly USERRECLEN bytes of the encoded line are written at the record's offset.
            this.fsUser.Write(buffer, 0, USERRECLEN);
            this.CurrRecordNb = RecordNb;    
            // Recounting from the file length makes a write at index RecordCount add one record,
            // so 3 records become 4.
            this.RecordCount = fsUser.Length / USERRECLEN;
            return true;
        }
        catch
        {
            MessageBox.Show("Error Writing User File", "Error",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning,
                MessageBoxDefaultButton.Button1);
            return false;
        }
    }

    private bool UpdateRecord()
    {
        if (!WriteRecord(this.CurrRecordNb, false))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Works on the record already in CurrUserRec. CostPrcEx 2.50 with Qty 4 adds 10.00 to both the
    /// line total and the grand total, and the record is rewritten in place with its original date.
    /// </summary>
    public bool AddToExistingRecord(double CostPrcEx, double SalePrcInc, double Qty)
    {
        CostPriceExGT += CostPrcEx * Qty;
        SalePriceIncGT += SalePrcInc * Qty;

        CurrUserRec.CostPriceExTot += CostPrcEx * Qty;
        CurrUserRec.SalePriceIncTot += SalePrcInc * Qty;
        CurrUserRec.Quantity += Qty;

        return UpdateRecord();
    }

    /// <summary>
    /// Returns with CurrUserRec and the cursor on the first match. With no match, the cursor ends
    /// on the last record.
    /// </summary>
    public bool SeqSearchForFirstStockID(Int64 SearchKey)
    {
        if (ReadFirstRecord())
        {
            do
            {
                if (SearchKey == CurrUserRec.StockID)
                    return true;
            }
            while (ReadNextRecord());
        }
        return false;
    }

    /// <summary>
    /// Starts from the record after the cursor, so calling it repeatedly after
    /// SeqSearchForFirstStockID visits each match in turn.
    /// </summary>
    public bool SeqSearchForNextStockID(Int64 SearchKey)
    {
        if (ReadNextRecord())
        {
            do
            {
                if (SearchKey == CurrUserRec.StockID)
                    return true;
            }
            while (ReadNextRecord());
        }
        return false;
    }

    /// <summary>
    /// Because totals are stored per line, the new unit price is multiplied by the quantity. With
    /// Quantity 3 and an old total of 6.00, a price of 2.50 makes the total 7.50 and raises the
    /// grand total by 1.50.
    /// </summary>
    public bool ChangeCostPriceInExistingRecord(double NewCostPrcEx)
    {
        CostPriceExGT -= CurrUserRec.CostPriceExTot; 
        CurrUserRec.CostPriceExTot = NewCostPrcEx * CurrUserRec.Quantity;
        CostPriceExGT += CurrUserRec.CostPriceExTot;

        return UpdateRecord();
    }

    /// <summary>
    /// Takes the StockID from the current record and rewrites every record that shares it. It then
    /// rereads the record the cursor started on, which restores the cursor and CurrUserRec. A
    /// failed update returns false with the cursor left on the record where it stopped.
    /// </summary>
    public bool ChangeCostPriceByStockID(double NewCostPrcEx)
    {
        Int64 SaveRecordNb = CurrRecordNb;
        Int64 SearchKey = CurrUserRec.StockID;

        if (!SeqSearchForFirstStockID(SearchKey))
        {
            return false;
        }
        do
        {
            if (!ChangeCostPriceInExistingRecord(NewCostPrcEx))
                return false;
        }
        while (SeqSearchForNextStockID(SearchKey));
        if (!ReadRecord(SaveRecordNb))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same calculation as ChangeCostPriceInExistingRecord, applied to the sale-price total.
    /// </summary>
    public bool ChangeSellPriceInExistingRecord(double NewSellPrcInc)
    {
        SalePriceIncGT -= CurrUserRec.SalePriceIncTot; 
        CurrUserRec.SalePriceIncTot = NewSellPrcInc * CurrUserRec.Quantity;
        SalePriceIncGT += CurrUserRec.SalePriceIncTot;

        return UpdateRecord();
    }

    /// <summary>
    /// Same walk as ChangeCostPriceByStockID, applied to sale prices.
    /// </summary>
    public bool ChangeSellPriceByStockID(double NewSellPrcInc)
    {
        Int64 SaveRecordNb = CurrRecordNb;
        Int64 SearchKey = CurrUserRec.StockID;

        if (!SeqSearchForFirstStockID(SearchKey))
        {
            return false;
        }
        do
        {
            if (!ChangeSellPriceInExistingRecord(NewSellPrcInc))
                return false;
        }
        while (SeqSearchForNextStockID(SearchKey));
        if (!ReadRecord(SaveRecordNb))
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// Writing at index RecordCount places the record just past the end and stamps it with the
    /// current time.
    /// </summary>
    private bool AppendRecord()
    {
        if (!WriteRecord(this.RecordCount, true))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Grand totals grow by the new line totals. DateTimeStr in memory is not set here, because
    /// WriteRecord stamps the file copy with the current time. After a successful append, the
    /// cursor is on the new record.
    /// </summary>
    public bool CreateNewRecord(string Barc, Int64 StID, double CostPrcEx, double SalePrcInc, double Qty)
    {
        CostPriceExGT += CostPrcEx * Qty;
        SalePriceIncGT += SalePrcInc * Qty;

        CurrUserRec.Barcode = Barc;
        CurrUserRec.StockID = StID;
        CurrUserRec.CostPriceExTot = CostPrcEx * Qty;
        CurrUserRec.SalePriceIncTot = SalePrcInc * Qty;
        CurrUserRec.Quantity = Qty;

        return AppendRecord();
    }

    public bool SeqSearchForFirstBarcode(string SearchKey)
    {
        if (ReadFirstRecord())
        {
            do
            {
                // The ordinal comparison is exact and case-sensitive, and the stored barcode keeps
                // its padding, so the key must match the stored text character for character.
                int retval = string.Compare(SearchKey, CurrUserRec.Barcode, StringComparison.Ordinal);
                if (retval == 0)  
                    return true; 
            }
            while (ReadNextRecord());
        }
        return false;
    }

    public bool SeqSearchForNextBarcode(string SearchKey)
    {
        if (ReadNextRecord())
        {
            do
            {
                int retval = string.Compare(SearchKey, CurrUserRec.Barcode, StringComparison.Ordinal);
                if (retval == 0)
                    return true;
            }
            while (ReadNextRecord());
        }
        return false;
    }

    /// <summary>
    /// Looks ahead for another record with the same barcode, then rereads the starting record so
    /// the cursor and CurrUserRec are as they were. Only the result of the search is kept.
    /// </summary>
    public bool CheckForNextBarcode(string SearchKey)
    {
        Int64 tempRecordNumber = CurrRecordNb;

        bool rv = SeqSearchForNextBarcode(SearchKey);
        ReadRecord(tempRecordNumber);

        return rv;
    }


    /// <summary>
    /// Walks backward from the record before the cursor and stops at record 0.
    /// </summary>
    public bool SeqSearchForPrevBarcode(string SearchKey)
    {
        if (ReadPrevRecord())
        {
            do
            {
                int retval = string.Compare(SearchKey, CurrUserRec.Barcode, StringComparison.Ordinal);
                if (retval == 0)
                    return true;
            }
            while (ReadPrevRecord());
        }
        return false;
    }

    public bool CheckForPrevBarcode(string SearchKey)
    {
        Int64 tempRecordNumber = CurrRecordNb;

        bool rv = SeqSearchForPrevBarcode(SearchKey);
        ReadRecord(tempRecordNumber);
        return rv;
    }

    /// <summary>
    /// Recomputes both grand totals from the stored line totals. A file with no records leaves both
    /// at zero.
    /// </summary>
    private void CalculateGrandTotals ()
    {
        CostPriceExGT = 0;
        SalePriceIncGT = 0;
        if (ReadFirstRecord())
        {
            do
            {
                CostPriceExGT += CurrUserRec.CostPriceExTot;
                SalePriceIncGT += CurrUserRec.SalePriceIncTot;
            }
            while (ReadNextRecord());
        }
    }

    // Calculate and format Single Line Totals
    public string  GetCostPriceExString(bool ShowDollarSign)
    {
        // The unit price is derived from the stored line total: a total of 7.50 over quantity 3
        // gives 2.50. A zero quantity shows 0 rather than dividing by zero, and "c2" formats the
        // value as currency in the current culture.
        double v;
        if (CurrUserRec.Quantity != 0)
            v = CurrUserRec.CostPriceExTot / CurrUserRec.Quantity;
        else
            v = 0;
        if (ShowDollarSign)
            return v.ToString("c2");
        else
            return v.ToString("f2");
    }

    public string GetCostPriceExTotString()
    {
        return CurrUserRec.CostPriceExTot.ToString("c2");
    }

    public string GetSalePriceIncTotString()
    {
        return CurrUserRec.SalePriceIncTot.ToString("c2");
    }

    public string GetCostPriceExGTString()
    {
        return CostPriceExGT.ToString("c2");
    }

    public string GetSalePriceIncGTString()
    {
        return SalePriceIncGT.ToString("c2");
    }

    /// <summary>
    /// AllowFracs selects three decimals, matching the stored quantity field; otherwise no decimals
    /// are shown.
    /// </summary>
    public string GetQtyString(bool AllowFracs)
    {
        if (AllowFracs)
            return String.Format("{0:f3}", CurrUserRec.Quantity);
        else
            return String.Format("{0:f0}", CurrUserRec.Quantity);
    }


}
