/*
 * Treats a main PLU file and an optional new-items file as one record source. Open opens the main
 * file and, when the constructor was given true, the new-items file too, closing the main file
 * again if the second open fails. SearchForBarcode tries the main file first and then the
 * new-items file. Each hit is copied into CurrJointPLURec, and WhichFileInUse records which file
 * it came from, so later price changes and duplicate checks go to that same file. Record
 * navigation walks only the main file, and the string getters format fields of the current record.
 */
using System;
using static Defines;

public class JointPLUFile
{
    /// <summary>
    /// Tags the source of CurrJointPLURec; until a search, read or create sets it, the field holds
    /// its default, MainPluFile.
    /// </summary>
    private enum PluFileEnum
    {
        MainPluFile,
        NewItemsFile
    }

    /// <summary>
    /// Created only in Open and only when FUseNewItemsFile is true; otherwise it stays null.
    /// </summary>
    private NewItemsFile TheNewItemsFile;

    public PLUFile TheMainPLUFile;

    private PluFileEnum WhichFileInUse;

    private bool FUseNewItemsFile;

    /// <summary>
    /// Set only by a successful search, read, navigation step or create; the getters below all read
    /// it, so one of those calls must have succeeded first.
    /// </summary>
    public PLUMemRecord CurrJointPLURec;

    public JointPLUFile(bool UseNewItemsFile)
    {
        FUseNewItemsFile = UseNewItemsFile;
    }

    /// <summary>
    /// Returns true only when every file that is needed opened; a failed new-items open closes the
    /// main file again, so the method never leaves just the main file open.
    /// </summary>
    public bool Open()
    {
        bool OpenValid;

        TheMainPLUFile = new PLUFile(PLUFilename);
        OpenValid = TheMainPLUFile.Open(true);
        if (OpenValid == true)
        {
            if (FUseNewItemsFile == true)
            {
                TheNewItemsFile = new NewItemsFile(NewItemsFilename);
                OpenValid = TheNewItemsFile.Open();
                if (OpenValid == false)
                {
                    TheMainPLUFile.Close();
                }
            }
        }

        return OpenValid;
    }

    /// <summary>
    /// The null checks let Close run even when Open never got far enough to create the file
    /// objects.
    /// </summary>
    public void Close()
    {
        if (TheMainPLUFile != null)
        {
            TheMainPLUFile.Close();
        }
        if (FUseNewItemsFile == true)
        {
            if (TheNewItemsFile != null)
            {
                TheNewItemsFile.Close();
            }
        }
    }

    public String ManipulateBarcode(String BarcodeIn, String BarcodeTypeIn)
    {
        return TheMainPLUFile.ManipulateBarcode(BarcodeIn, BarcodeTypeIn);
    }

    /// <summary>
    /// True only when every character is an ASCII digit, e.g. "0123" gives true while "12.5" and
    /// "-3" give false; an empty string gives true because the loop never runs.
    /// </summary>
    public bool IsNumeric(String InStr)
    {
        int Counter;
        char InChar;

        for (Counter = 0; Counter < InStr.Length; Counter++)
        {
            InChar = InStr[Counter];
            if ((InChar < '0') || (InChar > '9'))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Main-file hits win, so a barcode held in both files resolves to the main record; only on a
    /// miss, and only when the new-items file is in use, is that file scanned for its first match.
    /// A total miss returns false and leaves CurrJointPLURec and WhichFileInUse as they were.
    /// </summary>
    public bool SearchForBarcode(String SearchKey)
    {
        if (TheMainPLUFile.BinSearchForBarcode(SearchKey) == true)
        {
            CurrJointPLURec = TheMainPLUFile.CurrPLURec;
            WhichFileInUse = PluFileEnum.MainPluFile;
            return true;
        }
        else if ((FUseNewItemsFile == true) &&
                 (TheNewItemsFile.SeqSearchForFirstBarcode(SearchKey) == true))
        {

            CurrJointPLURec = TheNewItemsFile.CurrNewItemsRec;
            WhichFileInUse = PluFileEnum.NewItemsFile;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Reads WhichFileInUse as the last search left it, so it answers for the record that search
    /// found.
    /// </summary>
    public bool CheckForDuplicates(String SearchKey)
    {
        // We only check the main file. The new items file is just used so that we dont
        // prompt the user for missing item information more than once per day, per item
        // ie. We don't check for duplicates in the new items file.
        if (WhichFileInUse == PluFileEnum.NewItemsFile)
        {
            return false;
        }
        else
        {
            return TheMainPLUFile.CheckForDuplicates(SearchKey);
        }
    }

    public long GetMainPluFileFirstMatchRecNo()
    {
        return TheMainPLUFile.FirstMatchRecNo;
    }

    public long GetMainPluFileLastMatchRecNo()
    {
        return TheMainPLUFile.LastMatchRecNo;
    }

    /// <summary>
    /// WhichFileInUse switches to the main file before the read, so it stays switched even when the
    /// read fails and CurrJointPLURec keeps its earlier record.
    /// </summary>
    public bool ReadMainPLUFileRecord(long RecordNb)
    {
        WhichFileInUse = PluFileEnum.MainPluFile;
        if (TheMainPLUFile.ReadRecord(RecordNb) == true)
        {
            CurrJointPLURec = TheMainPLUFile.CurrPLURec;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Sends the change to whichever file the current record came from; the final false covers a
    /// WhichFileInUse value that is neither member.
    /// </summary>
    public bool ChangeCostPriceInExistingRecord(double NewCostPrcEx)
    {
        if (WhichFileInUse == PluFileEnum.MainPluFile)
        {
            return TheMainPLUFile.ChangeCostPriceInExistingRecord(NewCostPrcEx);
        }
        else if (WhichFileInUse == PluFileEnum.NewItemsFile)
        {
            return TheNewItemsFile.ChangeCostPriceInExistingRecord(NewCostPrcEx);
        }
        return false;
    }

    public bool ChangeSellPriceInExistingRecord(double NewSellPrcInc)
    {
        if (WhichFileInUse == PluFileEnum.MainPluFile)
        {
            return TheMainPLUFile.ChangeSellPriceInExistingRecord(NewSellPrcInc);
        }
        else if (WhichFileInUse == PluFileEnum.NewItemsFile)
        {
            return TheNewItemsFile.ChangeSellPriceInExistingRecord(NewSellPrcInc);
        }
        return false;
    }

    /// <summary>
    /// New records always go into the new-items file, never the main one, so this needs Open to
    /// have run with the new-items file enabled. On success the record becomes current, and later
    /// price changes go to the new-items file.
    /// </summary>
    public bool CreateNewRecord(String Barc, String Desc, double CostPrcEx, double CostPrcInc, double SalePrcEx, double SalePrcInc, bool FractionalQuantities)
    {
        if (TheNewItemsFile.CreateNewRecord(Barc, Desc, CostPrcEx, CostPrcInc, SalePrcEx, SalePrcInc, FractionalQuantities) == true)
        {
            WhichFileInUse = PluFileEnum.NewItemsFile;
            CurrJointPLURec = TheNewItemsFile.CurrNewItemsRec;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Trim removes leading and trailing whitespace from the stored barcode, so "123  " comes back
    /// as "123".
    /// </summary>
    public String GetBarcodeString()
    {
        return CurrJointPLURec.Barcode.Trim();
    }

    public String GetDescString()
    {
        return CurrJointPLURec.Description;
    }

    /// <summary>
    /// "c2" formats with the current culture's currency symbol, and "f2" formats with plain digits;
    /// for 12.5, "f2" gives "12.50".
    /// </summary>
    public String GetSalePriceIncString(bool ShowDollarSign)
    {
        String RetStr;

        if (ShowDollarSign)
        {
            RetStr = CurrJointPLURec.SalePriceIncTax.ToString("c2");
        }
        else
        {
            RetStr = CurrJointPLURec.SalePriceIncTax.ToString("f2");
        }

        return RetStr;
    }

    /// <summary>
    /// For 12.5, "f4" gives "12.5000"; when FourDecimalPlaces is false, the two-decimal overload
    /// does the work.
    /// </summary>
    public String GetSalePriceIncString(bool ShowDollarSign, bool FourDecimalPlaces)
    {
        String RetStr;

        if (FourDecimalPlaces)
        {
            if (ShowDollarSign)
            {
                RetStr = CurrJointPLURec.SalePriceIncTax.ToString("c4");
            }
            else
            {
                RetStr = CurrJointPLURec.SalePriceIncTax.ToString("f4");
            }
        }
        else
        {
            RetStr = GetSalePriceIncString(ShowDollarSign);
        }

        return RetStr;
    }

    public String GetCostPriceExString(bool ShowDollarSign)
    {
        String RetStr;

        if (ShowDollarSign)
        {
            RetStr = CurrJointPLURec.CostPriceExTax.ToString("c2");
        }
        else
        {
            RetStr = CurrJointPLURec.CostPriceExTax.ToString("f2");
        }
        return RetStr;
    }

    public String GetCostPriceExString(bool ShowDollarSign, bool FourDecimalPlaces)
    {
        String RetStr;

        if (FourDecimalPlaces)
        {
            if (ShowDollarSign)
            {
                RetStr = CurrJointPLURec.CostPriceExTax.ToString("c4");
            }
            else
            {
                RetStr = CurrJointPLURec.CostPriceExTax.ToString("f4");
            }
        }
        else
        {
            RetStr = GetCostPriceExString(ShowDollarSign);
        }
        return RetStr;
    }

    /// <summary>
    /// AllowFractions picks three decimals for items sold in part quantities and none otherwise, so
    /// 12.25 shows as "12.250" or as "12". The four getters that follow use the same rule on their
    /// own fields.
    /// </summary>
    public String GetSOHString()
    {
        String RetStr;

        if (CurrJointPLURec.AllowFractions == true)
        {
            RetStr = String.Format("{0:f3}", CurrJointPLURec.StockOnHand);
        }
        else
        {
            RetStr = String.Format("{0:f0}", CurrJointPLURec.StockOnHand);
        }
        return RetStr;
    }

    public String GetLaybyQtyString()
    {
        String RetStr;

        if (CurrJointPLURec.AllowFractions == true)
        {
            RetStr = String.Format("{0:f3}", CurrJointPLURec.LaybyQty);
        }
        else
        {
            RetStr = String.Format("{0:f0}", CurrJointPLURec.LaybyQty);
        }
        return RetStr;
    }

    public String GetSOQtyString()
    {
        String RetStr;

        if (CurrJointPLURec.AllowFractions == true)
        {
            RetStr = String.Format("{0:f3}", CurrJointPLURec.SalesOrderQty);
        }
        else
        {
            RetStr = String.Format("{0:f0}", CurrJointPLURec.SalesOrderQty);
        }
        return RetStr;
    }

    public String GetMinQtyString()
    {
        String RetStr;

        if (CurrJointPLURec.AllowFractions == true)
        {
            RetStr = String.Format("{0:f3}", CurrJointPLURec.MinQty);
        }
        else
        {
            RetStr = String.Format("{0:f0}", CurrJointPLURec.MinQty);
        }
        return RetStr;
    }

    public String GetMaxQtyString()
    {
        String RetStr;

        if (CurrJointPLURec.AllowFractions == true)

        {
            RetStr = String.Format("{0:f3}", CurrJointPLURec.MaxQty);
        }
        else
        {
            RetStr = String.Format("{0:f0}", CurrJointPLURec.MaxQty);
        }
        return RetStr;
    }

    /// <summary>
    /// The four navigation methods move through the main file only, so new-items records can't be
    /// reached this way. They leave WhichFileInUse unchanged, and a failed move keeps the previous
    /// current record.
    /// </summary>
    public bool ReadFirstRecord()
    {
        bool RetVal;

        RetVal = TheMainPLUFile.ReadFirstRecord();
        if (RetVal == true)
        {
            CurrJointPLURec = TheMainPLUFile.CurrPLURec;
        }
        return RetVal;
    }

    public bool ReadNextRecord()
    {
        bool RetVal;

        RetVal = TheMainPLUFile.ReadNextRecord();
        if (RetVal == true)
        {
            CurrJointPLURec = TheMainPLUFile.CurrPLURec;
        }
        return RetVal;
    }

    public bool ReadPrevRecord()
    {
        bool RetVal;

        RetVal = TheMainPLUFile.ReadPrevRecord();
        if (RetVal == true)
        {
            CurrJointPLURec = TheMainPLUFile.CurrPLURec;
        }
        return RetVal;
    }

    public bool ReadLastRecord()
    {
        bool RetVal;

        RetVal = TheMainPLUFile.ReadLastRecord();
        if (RetVal == true)
        {
            CurrJointPLURec = TheMainPLUFile.CurrPLURec;
        }
        return RetVal;
    }
}
