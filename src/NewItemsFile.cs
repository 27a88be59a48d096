/*
 * Stores locally added items as fixed-length ASCII records of 185 bytes, each holding 14
 * '|'-separated fields and ending in CR/LF. Open must be called first, because it opens the
 * stream, works out RecordCount from the file length and creates CurrNewItemsRec. That one record
 * object is shared by every read and write. The Read* methods move CurrRecordNb and parse a record
 * into CurrNewItemsRec. CreateNewRecord and the Change* methods fill CurrNewItemsRec and then
 * write it back, either at the end of the file or in place.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using static Defines;

/// <summary>
/// Summary description for NewItemsFile.
/// </summary>
public class NewItemsFile
{
    private String NewItemsFilename;
	private FileStream fsNewItems;

    //
    // Data file length must be an exact multiple of the following 
    // (i.e. must end with CR/LF at byte positions 185, 370, 555, 740, etc...)
    //
    private const int ITEM_LENGTH = 185;

    /// <summary>
    /// Zero-based record number; record n starts at byte n * 185.
    /// </summary>
    public long CurrRecordNb;
	public long RecordCount;
	public String NewItemsRecStr;
	public PLUMemRecord CurrNewItemsRec;

	public NewItemsFile(String Filename)
	{
		NewItemsFilename = Filename;
        fsNewItems = null;
		CurrRecordNb = 0;
		RecordCount = 0;
		NewItemsRecStr = "";
	}

	public bool Open()
	{
		CurrRecordNb = 0;
		try
		{
			fsNewItems = File.Open(NewItemsFilename, FileMode.OpenOrCreate, FileAccess.ReadWrite);
			// Whole records only, so 555 bytes give 3 records (numbers 0 to 2) and any trailing
			// partial bytes are ignored.
			RecordCount = fsNewItems.Length / NewItemsFile.ITEM_LENGTH;
			// This is the single buffer record that the readers fill and the writers serialise.
			CurrNewItemsRec = new PLUMemRecord();
			return true;
		}
		catch
		{
            RecordCount = 0;
        	return false;
		}
	}

	public void Close()
	{
		if (fsNewItems != null) fsNewItems.Close();
	}

    public void Delete()
    {
    	// Closes the stream first, because the file cannot be deleted while it is open.
    	fsNewItems.Close();
        File.Delete(NewItemsFilename);
	}

	private bool ReadRecord(long RecordNb)
	{
		if (RecordCount == 0) return false;
		try
		{
			Encoding enc = System.Text.Encoding.ASCII;
			byte[] buffer = new byte[NewItemsFile.ITEM_LENGTH];
			// For example, record 2 is read from byte offset 370.
			fsNewItems.Seek(RecordNb * NewItemsFile.ITEM_LENGTH, SeekOrigin.Begin);
			fsNewItems.Read(buffer, 0, NewItemsFile.ITEM_LENGTH);
			NewItemsRecStr = enc.GetString (buffer, 0, NewItemsFile.ITEM_LENGTH);

			// Split the string into the appropriate fields
			String[] substrings = NewItemsRecStr.Split('|');
			// Barcode is taken untrimmed, so it keeps the leading spaces added by the
			// right-aligned 15-wide field in WriteRecord.
			CurrNewItemsRec.Barcode 		= substrings[0];
			CurrNewItemsRec.StockID  		= System.Convert.ToInt64(substrings[1]);
            CurrNewItemsRec.Description     = substrings[2].Trim();
			CurrNewItemsRec.CostPriceExTax  = System.Convert.ToDouble(substrings[3]);
			CurrNewItemsRec.CostPriceIncTax = System.Convert.ToDouble(substrings[4]);
			CurrNewItemsRec.SalePriceExTax  = System.Convert.ToDouble(substrings[5]);
			CurrNewItemsRec.SalePriceIncTax = System.Convert.ToDouble(substrings[6]);
			CurrNewItemsRec.StockOnHand     = System.Convert.ToDouble(substrings[7]);
			CurrNewItemsRec.LaybyQty     	= System.Convert.ToDouble(substrings[8]);
			CurrNewItemsRec.SalesOrderQty   = System.Convert.ToDouble(substrings[9]);
			CurrNewItemsRec.MinQty      	= System.Convert.ToDouble(substrings[10]);
			CurrNewItemsRec.MaxQty      	= System.Convert.ToDouble(substrings[11]);
			// Only the first character of each flag field counts; the last field still carries the
			// trailing CR/LF.
			CurrNewItemsRec.AllowFractions	= substrings[12][0] == 'Y';
			CurrNewItemsRec.Package			= substrings[13][0] == 'Y';
			// CurrRecordNb changes only after a successful parse.
			CurrRecordNb = RecordNb;
			return true;
		}
		catch
		{
			MessageBox.Show("Error Reading New Items File", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            return false;
		}
	}

	public bool ReadCurrentRecord()
	{
		if (!ReadRecord(CurrRecordNb)) return false;
		return true;
	}

	public bool ReadFirstRecord()
	{
		CurrRecordNb = 0;
		if (!ReadRecord(CurrRecordNb)) return false;
		return true;
	}

	public bool ReadNextRecord()
	{
		// Stops at the last record: with 3 records, moving from number 2 would need number 3, so
		// the method returns false.
		if (CurrRecordNb + 1 >= RecordCount) return false;
		CurrRecordNb++;
		if (!ReadRecord(CurrRecordNb)) return false;
		return true;
	}

	public bool ReadPrevRecord()
	{
		if (CurrRecordNb - 1 < 0) return false;
		CurrRecordNb--;
		if (!ReadRecord(CurrRecordNb)) return false;
		return true;
	}

	public bool ReadLastRecord()
	{
		CurrRecordNb = RecordCount - 1;
		if (!ReadRecord(CurrRecordNb)) return false;
		return true;
	}

	private String GetDateTimeStr(DateTime ThisDateTime)
	{
		// Create and set the DateTimeFormatInfo
		CultureInfo Aust = new CultureInfo("en-AU");
		Aust.DateTimeFormat.ShortDatePattern = "dd/MM/yy";
		Aust.DateTimeFormat.DateSeparator = "/";
		Aust.DateTimeFormat.ShortTimePattern = "HH:mm:ss";
		Aust.DateTimeFormat.TimeSeparator = ":";

		return ThisDateTime.ToString("dd/MM/yy HH:mm:ss", Aust);
	}

	private bool WriteRecord(long RecordNb)
	{
		try
		{
			Encoding enc = System.Text.Encoding.ASCII;
			byte[] buffer = new byte[NewItemsFile.ITEM_LENGTH];
            String FracStr, PackageStr;
            
			if (CurrNewItemsRec.AllowFractions) FracStr = "Y"; else FracStr = "N";
			if (CurrNewItemsRec.Package) PackageStr = "Y"; else PackageStr = "N";

            // Field widths 15+10+40+4×12+5×11+1+1 plus 13 separators and CR/LF add up to exactly
            // 185 bytes. Numbers are right-aligned and padded, and the description is
            // left-aligned.
            NewItemsRecStr = String.Format("{0,15}|{1,10:d}|{2,-40}|{3,12:f4}|{4,12:f4}|{5,12:f4}|{6,12:f4}|{7,11:f3}|{8,11:f3}|{9,11:f3}|{10,11:f3}|{11,11:f3}|{12,1}|{13,1}\r\n",
				    CurrNewItemsRec.Barcode,	//15
				    CurrNewItemsRec.StockID,	//10
				    CurrNewItemsRec.Description,//40
				    CurrNewItemsRec.CostPriceExTax,	//12
				    CurrNewItemsRec.CostPriceIncTax,	//12
				    CurrNewItemsRec.SalePriceExTax,	//12
				    CurrNewItemsRec.SalePriceIncTax,	//12
                    CurrNewItemsRec.StockOnHand,     //11
                    CurrNewItemsRec.LaybyQty,     //11
                    CurrNewItemsRec.SalesOrderQty,     //11
                    CurrNewItemsRec.MinQty,     //11
                    CurrNewItemsRec.MaxQty,     //11
				    FracStr,		//1
					PackageStr);	//1
			
			buffer = enc.GetBytes(NewItemsRecStr);

			fsNewItems.Seek(RecordNb * NewItemsFile.ITEM_LENGTH, SeekOrigin.Begin);
			fsNewItems.Write(buffer, 0, NewItemsFile.ITEM_LENGTH);
			CurrRecordNb = RecordNb;
			// Recomputed because appending at RecordCount grows the file. For example, 555 bytes
			// become 740, giving 4 records.
			RecordCount = fsNewItems.Length / NewItemsFile.ITEM_LENGTH;
			return true;
		}
		catch
		{
			MessageBox.Show("Error Writing New Items File", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return false;
		}
	}

	private bool UpdateRecord()
	{
		return WriteRecord(CurrRecordNb);
	}

	private bool AppendRecord()
	{
		// Writing at record number RecordCount places the new record just past the last whole
		// record.
		return WriteRecord(RecordCount);
	}

	public bool CreateNewRecord(String Barc,
					   String Desc,
					   Double CostPrcEx,
					   Double CostPrcInc,
					   Double SalePrcEx,
					   Double SalePrcInc,
					   bool FractionalQuantities)
	{
		CurrNewItemsRec.Barcode = Barc;
		CurrNewItemsRec.Description = Desc;
		CurrNewItemsRec.CostPriceExTax = CostPrcEx;
		CurrNewItemsRec.CostPriceIncTax = CostPrcInc;
		CurrNewItemsRec.SalePriceExTax = SalePrcEx;
		CurrNewItemsRec.SalePriceIncTax = SalePrcInc;
		CurrNewItemsRec.AllowFractions = FractionalQuantities;
		// Every new item gets the fixed StockID -2 and zero quantities before it is appended.
		CurrNewItemsRec.StockID = -2;
        CurrNewItemsRec.StockOnHand = 0;
        CurrNewItemsRec.LaybyQty = 0;
        CurrNewItemsRec.SalesOrderQty = 0;
        CurrNewItemsRec.MinQty = 0;
        CurrNewItemsRec.MaxQty = 0;
		CurrNewItemsRec.Package = false;
		return AppendRecord();
	}

	public bool ChangeCostPriceInExistingRecord(Double NewCostPrcEx)
	{
		// Equal ex- and inc-tax costs mark the item as untaxed, so the new price goes into both
		// fields. Otherwise the inc-tax cost is recalculated from the tax rate in OptionsRec.
		if (CurrNewItemsRec.CostPriceExTax == CurrNewItemsRec.CostPriceIncTax)
			CurrNewItemsRec.CostPriceIncTax = NewCostPrcEx;
		else
			CurrNewItemsRec.CostPriceIncTax = GenFuncs.PriceExTaxToIncTax(NewCostPrcEx, OptionsRec.TaxRatePercent);
		CurrNewItemsRec.CostPriceExTax = NewCostPrcEx;
		return WriteRecord(CurrRecordNb);
	}

	public bool ChangeSellPriceInExistingRecord(Double NewSellPrcInc)
	{
 		// Same rule for the sale price, this time starting from the inc-tax value.
 		if (CurrNewItemsRec.SalePriceExTax == CurrNewItemsRec.SalePriceIncTax)
			CurrNewItemsRec.SalePriceExTax = NewSellPrcInc;
		else
			CurrNewItemsRec.SalePriceExTax = GenFuncs.PriceIncTaxToExTax(NewSellPrcInc, OptionsRec.TaxRatePercent);
		CurrNewItemsRec.SalePriceIncTax = NewSellPrcInc;
		return WriteRecord(CurrRecordNb);
	}

	/// <summary>
	/// Linear scan from record 0 using an exact ordinal compare. On a match, CurrNewItemsRec and
	/// CurrRecordNb hold the matching record.
	/// </summary>
	public bool SeqSearchForFirstBarcode(String SearchKey)
	{
		if (ReadFirstRecord())
		{
			do
				if (String.Compare(SearchKey, CurrNewItemsRec.Barcode, StringComparison.Ordinal) == 0) return true; while(ReadNextRecord());
		}
		return false;
	}

	public String GetCostPriceExString(bool ShowDollarSign)
	{
		// "c2" formats as currency in the current culture, while "f2" gives just two decimal
		// places.
		if (ShowDollarSign)
			return CurrNewItemsRec.CostPriceExTax.ToString("c2");
		else
			return CurrNewItemsRec.CostPriceExTax.ToString("f2");
	}

	public String GetSalePriceIncString(bool ShowDollarSign)
	{
		if (ShowDollarSign)
			return CurrNewItemsRec.SalePriceIncTax.ToString("c2");
		else
			return CurrNewItemsRec.SalePriceIncTax.ToString("f2");
	}
}
