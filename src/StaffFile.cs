/*
 * Gives record-by-record access to a staff file of fixed 186-byte ASCII records, each holding
 * pipe-separated fields for barcode, ID, names, docket name and commission. Open must succeed
 * first: it opens the stream for reading and writing, counts whole records and creates
 * CurrStaffRec, the single buffer that every read fills and every write takes its fields from.
 * CurrRecordNb tracks the record last read, so the navigation methods, both searches and
 * UpdateRecord depend on it. Failures are shown to the user in a message box and returned as
 * false.
 */
using System;
using System.Text;

using System.Windows.Forms;
using System.IO;

    public class StaffFile
    {
        public string StaffFilename;
        private FileStream fsStaff;
        public Int64 RecordCount;
        /// <summary>
        /// Raw text of the record most recently read or written.
        /// </summary>
        public string StaffRecStr;
        public StaffMemRecord CurrStaffRec;
        public Int64 CurrRecordNb;
        public int BARCODELEN = 15;     // Key field
        public int IDLEN = 8;
        public int NAMELEN = 50;
        public int COMMLEN = 9;
        /// <summary>
        /// The record size matches WriteRecord's layout: 15+1+8+1+50+1+50+1+50+1+6 characters plus
        /// CR LF = 186.
        /// </summary>
        private const int STAFFRECLEN = 186;


        public class StaffMemRecord
        {
            public string Barcode;
            public int ID;
            public string Surname;
            public string GivenNames;
            public string DocketName;
            public double Commission;

            public StaffMemRecord()
            {

            }
        }


        // ----------------------------------------------------------------
        //                           C O N S T R U C T O R  
        // ----------------------------------------------------------------
        public StaffFile(string Filename)
        {
            StaffFilename = Filename;
            fsStaff = null;
            RecordCount = 0;
            CurrRecordNb = 0;
            StaffRecStr = "";
        }

        // ----------------------------------------------------------------
        //                      ***   R E A D I N G   ***  
        // ----------------------------------------------------------------
        /// <summary>
        /// Open
        /// </summary>
        public bool Open()
        {
            CurrRecordNb = 0;
            if (!File.Exists(StaffFilename))
            {
                MessageBox.Show("No Staff File Found", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
            try
            {
                fsStaff = File.Open(StaffFilename, FileMode.Open, FileAccess.ReadWrite);
                // Integer division counts whole records only; e.g. a 400-byte file gives 2
                // records, and its last 28 bytes are never read.
                RecordCount = fsStaff.Length / STAFFRECLEN;
                if (RecordCount <= 0)
                {
                    MessageBox.Show("Staff File is Empty", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    fsStaff.Close();
                    return false;
                }
                // CurrStaffRec is created only here, so ReadRecord, WriteRecord and
                // InitCurrStaffRec need a successful Open before them.
                CurrStaffRec = new StaffMemRecord();
                return true;
            }
            catch (Exception ex)
            {
                RecordCount = 0;

                MessageBox.Show("Error Opening Staff File  " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
        }


        /// <summary>
        /// Close
        /// </summary>
        public void Close()
        {
            if (fsStaff != null)
            {
                fsStaff.Close();
            }
        }

        public void InitCurrStaffRec()
        {
            CurrStaffRec.Barcode = "";
            CurrStaffRec.ID = 0;
            CurrStaffRec.Surname = "";
            CurrStaffRec.GivenNames = "";
            CurrStaffRec.DocketName = "";
            CurrStaffRec.Commission = 0.0;
        }
      /// <summary>
      /// ReadRecord
      /// </summary>
        public bool ReadRecord(Int64 RecordNb)
        {
            try
            {
                Encoding ascii = Encoding.ASCII;
                byte[] RecBytes = new byte[STAFFRECLEN];      //total length of one record
                // Record N starts at byte N × 186; e.g. record 2 starts at byte 372.
                fsStaff.Seek(RecordNb * STAFFRECLEN, SeekOrigin.Begin);
                fsStaff.Read(RecBytes, 0, STAFFRECLEN);
                StaffRecStr = ascii.GetString(RecBytes, 0, STAFFRECLEN);
                // Split gives six pieces; the last one carries the trailing CR LF, which Trim
                // removes. The barcode is kept untrimmed, with its leading padding, because
                // BinSearchForBarcode compares it against a key padded the same way.
                string[] PieceStr = StaffRecStr.Split('|');

                CurrStaffRec.Barcode = PieceStr[0];
                CurrStaffRec.ID = System.Convert.ToInt32(PieceStr[1].Trim());
                CurrStaffRec.Surname = PieceStr[2].Trim();
                CurrStaffRec.GivenNames = PieceStr[3].Trim();
                CurrStaffRec.DocketName = PieceStr[4].Trim();
 
                CurrStaffRec.Commission = System.Convert.ToDouble(PieceStr[5].Trim());
                // CurrRecordNb changes only after every field has parsed. A conversion error
                // leaves it unchanged, though CurrStaffRec may already hold some of the new
                // fields.
                CurrRecordNb = RecordNb;
                return true;
             }
             catch (Exception ex)
             {
                 MessageBox.Show("Error Reading Staff File  " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                return false;
             }
        }
        // ----------------------------------------------------------------
        //                       ***   W R I T I N G   ***  
        // ----------------------------------------------------------------
        private bool WriteRecord(Int64 RecordNb)
        {
            try
            {
                Encoding ascii = Encoding.ASCII;
                byte[] RecBytes = new byte[STAFFRECLEN];      //needs a byte for each char
                // Barcode and ID are right-aligned, the three names are left-aligned in 50
                // columns, and commission has three decimals in 6 columns, so the text fills one
                // 186-byte slot.
                StaffRecStr = String.Format("{0,15}|{1,8}|{2,-50}|{3,-50}|{4,-50}|{5,6:f3}\r\n",
                    CurrStaffRec.Barcode, CurrStaffRec.ID, CurrStaffRec.Surname, 
                    CurrStaffRec.GivenNames, CurrStaffRec.DocketName, 
                    CurrStaffRec.Commission);

                RecBytes = ascii.GetBytes(StaffRecStr);            //convert to bytes

                fsStaff.Seek(RecordNb * STAFFRECLEN, SeekOrigin.Begin);
                fsStaff.Write(RecBytes, 0, STAFFRECLEN);               //write it to the file
                // Recounted so that a write past the end, as AppendRecord does, raises RecordCount
                // by one.
                RecordCount = fsStaff.Length / STAFFRECLEN;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Writing Staff File  " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        /// <summary>
        /// UpdateRecord
        /// </summary>
        public bool UpdateRecord()
        {
            // Overwrites, in place, the slot of the record last read, using CurrStaffRec's fields.
            return (WriteRecord(CurrRecordNb));
        }


        public bool AppendRecord()
        {
            // RecordCount is the index just past the last whole record, so the new record goes at
            // the end.
            return (WriteRecord(RecordCount));
        }



        /// <summary>
        /// BinSearchForBarcode
        /// </summary>
        public bool BinSearchForBarcode(string SearchKey)
        {

            Int64 Low, High;
            Int64 mid;
            int compare;
            bool found = false;
            String PaddedKey;
            // Right-aligns the key to 15 characters like the stored barcode, e.g. "123" gets
            // twelve leading spaces, so an ordinal compare can match it.
            PaddedKey = string.Format("{0, 15:s}", SearchKey);

            Low = 0;
            High = RecordCount - 1;
            // Binary search over record numbers; it finds the barcode only when the file is sorted
            // by barcode in ordinal order. On success CurrStaffRec and CurrRecordNb hold the
            // match; otherwise they hold the last record probed.
            while (!found && Low <= High)
            {
                mid = (Low + High) / 2;
                if (!ReadRecord(mid))          // any errors are reported in ReadRecord
                {
                    return false;
                }
                compare = String.Compare(PaddedKey, CurrStaffRec.Barcode, StringComparison.Ordinal);
                if (compare == 0)
                {
                    found = true;
                }
                else if (compare < 0)
                {
                    // A key below the probed barcode narrows the search to lower record numbers.
                    High = mid - 1;
                }
                else if (compare > 0)
                {
                    Low = mid + 1;
                }
            }
            return (found);
        }

        /// <summary>
        /// SeqSearchForStaffID
        /// </summary>
        public bool SeqSearchForStaffID(int SearchKey)
        {
 
            // Linear scan from record 0. A match leaves that record current, and no match leaves
            // the last record read current.
            if (ReadFirstRecord())
            {
                do 
                {
                    if (SearchKey == CurrStaffRec.ID)
                    {
                        return true;
                    }
                }
                while (ReadNextRecord());
            }
            return ( false);
        }


        /// <summary>
        /// ReadFirstRecord
        /// </summary>
        public bool ReadFirstRecord()
        {
            CurrRecordNb = 0;
            if (!ReadRecord(CurrRecordNb))
            {
                return false;        // any errors are reported in ReadRecord
            }
            return true;
        }
        /// <summary>
        /// ReadNextRecord
        /// </summary>
        public bool ReadNextRecord()
        {
            // At the last record it returns false without reading, and the current record stays as
            // it was.
            if ((CurrRecordNb + 1) >= RecordCount)
            {
                return false;        // end of file
            }
            CurrRecordNb++;
            if (!ReadRecord(CurrRecordNb))
            {
                return false;        // any errors are reported in ReadRecord
            }
            return true;
        }
        /// <summary>
        /// ReadPrevRecord
        /// </summary>
        public bool ReadPrevRecord()
        {
            if ((CurrRecordNb - 1) < 0)
            {
                return false;        // top of file
            }
            // The number moves before the read, so a failed read still leaves CurrRecordNb on the
            // new record.
            CurrRecordNb--;
            if (!ReadRecord(CurrRecordNb))
            {
                return false;        // any errors are reported in ReadRecord
            }
            return true;
        }
        /// <summary>
        /// ReadLastRecord
        /// </summary>
        public bool ReadLastRecord()
        {
            // Open rejects a file with no whole record, so after a successful Open this is record
            // 0 or higher.
            CurrRecordNb = RecordCount - 1;
            if (!ReadRecord(CurrRecordNb))
            {
                return false;        // any errors are reported in ReadRecord
            }
            return true;
        }


    }
