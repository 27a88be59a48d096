/*
 * Provides gross-profit and tax price arithmetic, file deletion with optional warning dialogs,
 * saving an application version under the current user's registry hive, and a reader for
 * fixed-length pipe-delimited records. Failures are shown in a MessageBox and returned as false
 * rather than thrown, except in the string price converters. For MOPFile, construct with a path
 * and call Open, which sizes the file and creates the current record. The Read methods then share
 * CurrRecordNb and each fills CurrMOPRec, and Close releases the stream.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

    #region GenFuncs 

    public static class GenFuncs
    {
        /// <summary>
        /// Margin as a percentage of sell price, e.g. sell 100, cost 60 gives (40/100)*100 = 40; a
        /// cost above sell gives a negative result.
        /// </summary>
        public static double CalcGPPercent(double SellPriceExTax, double CostPriceExTax)
        {
            // Guards the division; a zero sell price reports 0 instead of infinity or NaN.
            if (SellPriceExTax == 0)
                return 0.0;

            return ((SellPriceExTax - CostPriceExTax) / SellPriceExTax) * 100.0;

        }

        /// <summary>
        /// Any parse failure, including a null string, yields 0.0, so callers cannot tell bad input
        /// from a genuine zero margin.
        /// </summary>
        public static double CalcGPPercent(string SellPriceExTaxStr, string CostPriceExTaxStr)
        {
            double SellPriceExTax, CostPriceExTax, GPpercent;
            try
            {
                SellPriceExTax = Double.Parse(SellPriceExTaxStr);
                CostPriceExTax = Double.Parse(CostPriceExTaxStr);
                GPpercent = GenFuncs.CalcGPPercent(SellPriceExTax, CostPriceExTax);
                return GPpercent;

            }
            catch 
            {
                return 0.0;
            }

        }

        /// <summary>
        /// Formats to two decimals, e.g. 33.333... becomes "33.33".
        /// </summary>
        public static string CalcGPPercentString(string SellPriceExTaxStr, string CostPriceExTaxStr)
        {
            return string.Format("{0:f2}", GenFuncs.CalcGPPercent(SellPriceExTaxStr, CostPriceExTaxStr));
        }


        /// <summary>
        /// Adds tax, e.g. 100 at 10 percent gives 100 * 1.10 = 110.
        /// </summary>
        public static double PriceExTaxToIncTax(double PriceEx, double TaxRatePercent)
        {
            return (PriceEx * ((100.0 + TaxRatePercent) / 100.0));
        }

        /// <summary>
        /// Inverse of PriceExTaxToIncTax, e.g. 110 at 10 percent gives 110 * (100/110) = 100.
        /// </summary>
        public static double PriceIncTaxToExTax(double PriceInc, double TaxRatePercent)
        {
            return (PriceInc * (100.0 / (100.0 + TaxRatePercent)));
        }

        /// <summary>
        /// Unlike the string CalcGPPercent, parse errors are not caught and propagate to the
        /// caller; the result has four decimals.
        /// </summary>
        public static string PriceExTaxToIncTaxStr(string PriceExStr, double TaxRatePercent)
        {
            double PriceEx, PriceInc;
            string sPriceInc;
            string sPtrn = "{0:f4}";
            PriceEx = Double.Parse(PriceExStr);
            PriceInc=GenFuncs.PriceExTaxToIncTax(PriceEx, TaxRatePercent);
            sPriceInc = string.Format(sPtrn ,PriceInc);
            return (sPriceInc);
        }

        public static string PriceIncTaxToExTaxStr(string PriceIncStr, double TaxRatePercent)
        {
            double PriceEx, PriceInc;
            string sPriceEx;
            string sPtrn = "{0:f4}";
            PriceInc = Double.Parse(PriceIncStr);
            PriceEx = GenFuncs.PriceIncTaxToExTax(PriceInc, TaxRatePercent);
            sPriceEx = string.Format(sPtrn, PriceEx);
            return (sPriceEx);
        }

        /// <summary>
        /// Returns true only when the file existed and File.Delete did not throw; each warning
        /// dialog is shown only if its flag is set.
        /// </summary>
        public static bool DeleteOneFile(string PathAndFileName, bool WarnIfDoesntExist, bool WarnIfDeleteFails)
        {
            string msg,caption;

            // Missing files are handled here, so the catch below only sees failures of the delete
            // itself.
            if(File.Exists(PathAndFileName)==false)
            {
                if(WarnIfDoesntExist==true)
                {
	                msg="Failed to delete "+
                        PathAndFileName+
                        " File does not exist";
	                caption="Error";
	                MessageBox.Show(msg,caption,
			        MessageBoxButtons.OK,
			        MessageBoxIcon.Warning,
			        MessageBoxDefaultButton.Button1);                    
                }
                return(false);
            }
            try
            {
                File.Delete(PathAndFileName);
                return(true);
            }
            catch
            {
                if(WarnIfDeleteFails==true)
                {
	                msg="Failed to delete "+
                        PathAndFileName;
	                caption="Error";
	                MessageBox.Show(msg,caption,
			        MessageBoxButtons.OK,
			        MessageBoxIcon.Warning,
			        MessageBoxDefaultButton.Button1);                    
                }
                return(false);
            }

        }

        /// <summary>
        /// Treats the name as a pattern only when it contains an asterisk; otherwise it defers to
        /// DeleteOneFile.
        /// </summary>
        public static bool DeleteFiles(string PathAndFileName, bool WarnIfDoesntExist, bool WarnIfDeleteFails)
        {
            string[] FileList;
            int lastDIRposition,i;
            string Path;
            string wildCharFilename;
            bool Success;

            Success = true;

            // Splits at the last backslash, e.g. "C:\data\*.tmp" gives Path "C:\data\" and pattern
            // "*.tmp".
            if (PathAndFileName.IndexOf("*") != -1)
            {
                lastDIRposition = PathAndFileName.LastIndexOf("\\");
                Path = PathAndFileName.Substring(0, lastDIRposition + 1);
                // The length is total minus folder length, here 13 - 8 = 5, which takes the rest
                // of the string.
                wildCharFilename = PathAndFileName.Substring(lastDIRposition + 1, PathAndFileName.Length - Path.Length);

                FileList = Directory.GetFiles(Path, wildCharFilename);

                // No matching files counts as success.
                if (FileList.Length == 0) return(true);

                for (i = 0; i < FileList.Length; i++)
                {
                    // Keeps deleting after a failure, so one bad file makes the result false
                    // without stopping the others.
                    if (!DeleteOneFile(FileList[i], WarnIfDoesntExist, WarnIfDeleteFails))
                        Success = false;
                }
                return(Success);
            }
            else
            {
                return(DeleteOneFile(PathAndFileName, WarnIfDoesntExist, WarnIfDeleteFails));
            }

        }

        public static bool WriteAppNameAndVerToRegistry(string AppName, string AppVer)
        {
            string msg, caption;
            RegistryKey rgCU;
            rgCU = Registry.CurrentUser;

            try
            {
                // CreateSubKey opens the key if it already exists, so repeated calls overwrite
                // AppVer.
                RegistryKey rkSC = rgCU.CreateSubKey("Software\\EvnoTia\\"+AppName);
                rkSC.SetValue("AppVer", AppVer);
                rkSC.Close();
                return true;
            }
            catch (Exception ex)
            {
	            msg = "Error writing Version to Registry"+ex.Message;
	            caption="Error";
	            MessageBox.Show(msg,caption,
			    MessageBoxButtons.OK,
			    MessageBoxIcon.Hand,
			    MessageBoxDefaultButton.Button1);                    

            }
            return false;
        }




    }
    #endregion


#region MOP File Class
    /// <summary>
    /// Reader that moves over a file of fixed-size records by record number, with no write support.
    /// </summary>
    public class MOPFile
    {
        /// <summary>
        /// Parsed fields of the record most recently read.
        /// </summary>
        public class MOPMemRecord
        {
            public string Name;
            public int SeqNb;
            public int Rounding;
        }

        /// <summary>
        /// Bytes per record; both the record count and seek offsets derive from it.
        /// </summary>
        private const int MOPRECLEN = 24;
        public string MOPFilename;
        /// <summary>
        /// Set by Open; bounds ReadNextRecord and positions ReadLastRecord.
        /// </summary>
        public long RecordCount;
        public string MOPRecStr;
        public MOPMemRecord CurrMOPRec;
        /// <summary>
        /// Zero-based index shared by the navigation methods.
        /// </summary>
        public long CurrRecordNb;
        private FileStream fsMOP;
        public int NAMELEN = 15;
        public int SEQNBLEN = 2;
        public int ROUNDINGLEN = 3;

        //Constructor
        public MOPFile(string Filename)
        {
            MOPFilename = Filename;
            fsMOP = null;  //Initialised as No Stream Open
            RecordCount = 0;
            CurrRecordNb = 0;
            MOPRecStr = "";
        }

        public bool Open()
        {

            CurrRecordNb = 0;
            if (File.Exists(MOPFilename) == false)
            {
                MessageBox.Show("No MOP File Found", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
            try
            {
                fsMOP = File.Open(MOPFilename, FileMode.Open, FileAccess.Read);
                // Integer division drops any trailing partial record, e.g. 100 bytes gives 4
                // records.
                RecordCount = fsMOP.Length/MOPRECLEN;

                if (RecordCount <= 0)
                {
                    MessageBox.Show("MOP File is Empty", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    fsMOP.Close();
                    return false;
                }
                else
                {
                    // The record object exists only after a successful Open, and InitCurrMOPRec
                    // and ReadRecord depend on it.
                    CurrMOPRec = new MOPMemRecord();
                    return true;
                }
            }
            catch (Exception ex)
            {
                RecordCount = 0;
                MessageBox.Show("Error Opening MOP File  " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }

        }
        /// <summary>
        /// Safe to call before Open, since the stream starts as null.
        /// </summary>
        public void Close()
        {
            if (fsMOP != null) fsMOP.Close();
        }

        /// <summary>
        /// Resets the fields to empty values without reading the file.
        /// </summary>
        public void InitCurrMOPRec()
        {
            CurrMOPRec.Name = "";
            CurrMOPRec.SeqNb = 0;
            CurrMOPRec.Rounding = 0;
        }

        /// <summary>
        /// Reads one record into MOPRecStr and CurrMOPRec; any seek, index or number-parse error is
        /// shown and returns false.
        /// </summary>
        public bool ReadRecord(long RecordNb)
        {
            Encoding ascii;
            byte[] MOPRecord;


            try
            {
                ascii = Encoding.ASCII;
                MOPRecord = new byte[MOPRECLEN];
                // Record 3 starts at byte 3 * 24 = 72.
                fsMOP.Seek(RecordNb * MOPRECLEN, SeekOrigin.Begin);
                fsMOP.Read(MOPRecord, 0, MOPRECLEN);
                MOPRecStr = ascii.GetString(MOPRecord, 0, MOPRECLEN);


                // Expects name, sequence number and rounding separated by '|'; fewer than three
                // fields throws and is caught below.
                string[] TheFlds = MOPRecStr.Split('|');

                CurrMOPRec.Name = TheFlds[0].Trim();
                CurrMOPRec.SeqNb = Convert.ToInt32(TheFlds[1].Trim());
                CurrMOPRec.Rounding = Convert.ToInt32(TheFlds[2].Trim());

                CurrRecordNb = RecordNb;

                return true;

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Reading MOP File  " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }

        }

        /// <summary>
        /// Rewinds to record 0 and reads it.
        /// </summary>
        public bool ReadFirstRecord()
        {

            CurrRecordNb = 0;
            if (ReadRecord(CurrRecordNb) == false) return false;
            return true;
        }

        /// <summary>
        /// Moves the index before reading, so it stays advanced even if that read fails.
        /// </summary>
        public bool ReadNextRecord()
        {
            // Stops at the last record, e.g. with 4 records index 3 cannot move on.
            if (CurrRecordNb + 1 >= RecordCount) return false;
            CurrRecordNb = CurrRecordNb + 1;
            if (ReadRecord(CurrRecordNb) == false) return false;
            return true;
        }

        /// <summary>
        /// Stops at record 0; like ReadNextRecord, it moves the index before reading.
        /// </summary>
        public bool ReadPrevRecord()
        {
            if (CurrRecordNb - 1 < 0) return false;
            CurrRecordNb = CurrRecordNb - 1;
            if (ReadRecord(CurrRecordNb) == false) return false;
            return true;
        }

        /// <summary>
        /// Jumps to index RecordCount - 1, e.g. 3 when there are 4 records.
        /// </summary>
        public bool ReadLastRecord()
        {
            CurrRecordNb = RecordCount - 1;
            if (ReadRecord(CurrRecordNb) == false) return false;
            return true;
        }
#endregion
}
