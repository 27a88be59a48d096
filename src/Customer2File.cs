/*
 * Reads a customer file made of fixed-length 181-byte ASCII records. Each record is split on '|'
 * into barcode, ID, surname, given names, company and an account flag. Open must succeed before
 * any read, because it opens the stream, counts the whole records and creates CurrCustomerRec. The
 * Read methods move CurrRecordNb and fill CurrCustomerRec from one record, and the search walks
 * forward from the first record. Errors are shown in message boxes and reported as false rather
 * than thrown.
 */
using System;
using System.IO;
using System.Text;

public class Customer2File
{
	public class CustomerMemRecord
	{
		public string Barcode;
		public int ID;
		public string Surname;
		public string GivenNames;
        public string Company;
        public bool Account;
	};

    /// <summary>
    /// Byte length of each record. Record n starts at byte n × 181.
    /// </summary>
    private const int CUSTOMERRECLEN = 181;

	public string CustomerFilename;
	private FileStream fsCustomer;
	public long RecordCount;
	public string CustomerRecStr;
	public CustomerMemRecord CurrCustomerRec;
	public long CurrRecordNb;

	public int BARCODELEN = 15;
	public int IDLEN = 8;
	public int NAMELEN = 50;

	public Customer2File(string Filename)
	{
		CustomerFilename = Filename;
		fsCustomer = null;
		RecordCount = 0;
		CurrRecordNb = 0;
		CustomerRecStr = "";
	}

	public bool Open()
	{
		CurrRecordNb = 0;

		if (!File.Exists(CustomerFilename))
		{
			global::System.Windows.Forms.MessageBox.Show("No Customer2 File Found", "Error", 
				global::System.Windows.Forms.MessageBoxButtons.OK, 
				global::System.Windows.Forms.MessageBoxIcon.Exclamation, 
				global::System.Windows.Forms.MessageBoxDefaultButton.Button1);
			return false;
		}

		try
		{
			fsCustomer = File.Open(CustomerFilename, FileMode.Open, FileAccess.Read);
			// Integer division drops a partial trailing record. Example: a 400-byte file gives 2
			// records, covering 362 bytes, and the last 38 bytes are never read.
			RecordCount = fsCustomer.Length / CUSTOMERRECLEN;
            if (RecordCount <= 0)
			{
				global::System.Windows.Forms.MessageBox.Show("Customer2 File is Empty", "Error", 
					global::System.Windows.Forms.MessageBoxButtons.OK, 
					global::System.Windows.Forms.MessageBoxIcon.Exclamation, 
					global::System.Windows.Forms.MessageBoxDefaultButton.Button1);
				fsCustomer.Close();
				return false;
			}
            // CurrCustomerRec exists only after a successful Open, so InitCurrCustomerRec and the
            // Read methods need Open to run first.
            CurrCustomerRec = new CustomerMemRecord();
            return true;
		}
		catch (System.Exception e) 
		{
			RecordCount = 0;
			global::System.Windows.Forms.MessageBox.Show("Error Opening Customer2 File  " + e.Message, "Error", 
				global::System.Windows.Forms.MessageBoxButtons.OK, 
				global::System.Windows.Forms.MessageBoxIcon.Exclamation, 
				global::System.Windows.Forms.MessageBoxDefaultButton.Button1);
			return false;
		}
	}

	public void Close()
	{
		if (fsCustomer != null) {fsCustomer.Close();}
	}

	public void InitCurrCustomerRec()
	{
		CurrCustomerRec.Barcode = "";
		CurrCustomerRec.ID = 0;
		CurrCustomerRec.Surname = "";
		CurrCustomerRec.GivenNames = "";
        CurrCustomerRec.Company = "";
        CurrCustomerRec.Account = false;
	}

	public bool ReadRecord(long RecordNb)
	{
		System.Text.Encoding AsciiEncoding = System.Text.Encoding.ASCII;
		byte[] ReadBytes = new byte[CUSTOMERRECLEN];

		try
		{
			// Example: record 2 is read from byte offset 362.
			fsCustomer.Seek(RecordNb * CUSTOMERRECLEN, SeekOrigin.Begin);
			fsCustomer.Read(ReadBytes, 0, CUSTOMERRECLEN);
			CustomerRecStr = AsciiEncoding.GetString(ReadBytes, 0, CUSTOMERRECLEN);

			// Only the barcode is kept untrimmed. The account flag is true only when field 5
			// begins with 'Y'. A missing field or a non-numeric ID throws, which the catch turns
			// into a message and false. Fields assigned before the failure keep their new values.
			string[] FieldsArray = CustomerRecStr.Split('|');
			CurrCustomerRec.Barcode = FieldsArray[0];
			CurrCustomerRec.ID = Convert.ToInt32(FieldsArray[1].Trim());
			CurrCustomerRec.Surname = FieldsArray[2].Trim();
			CurrCustomerRec.GivenNames = FieldsArray[3].Trim();
            CurrCustomerRec.Company = FieldsArray[4].Trim();
            CurrCustomerRec.Account = FieldsArray[5][0] == 'Y';

			// CurrRecordNb moves only after a successful parse, so a failed read leaves the
			// position unchanged.
			CurrRecordNb = RecordNb;
			return true;
		}
		catch (System.Exception e) 
		{
			global::System.Windows.Forms.MessageBox.Show("Error Reading Customer File  " + e.Message, "Error", 
				global::System.Windows.Forms.MessageBoxButtons.OK, 
				global::System.Windows.Forms.MessageBoxIcon.Exclamation, 
				global::System.Windows.Forms.MessageBoxDefaultButton.Button1);
			return false;
		}
	}

	/// <summary>
	/// Linear scan from record 0 that stops at the first matching ID and leaves that record in
	/// CurrCustomerRec. When there is no match, or a read fails, CurrCustomerRec holds the last
	/// record read.
	/// </summary>
	public bool SeqSearchForCustomerID(int SearchKey)
	{
		if (ReadFirstRecord())
		{
			do
			{
				if (SearchKey == CurrCustomerRec.ID)
				{
					return true;
				}
			} while(ReadNextRecord());
		}
		return false;
	}
	
	public bool ReadFirstRecord()
	{
		CurrRecordNb = 0;
		if (!ReadRecord(CurrRecordNb)) return false;
		return true;
	}

	public bool ReadNextRecord()
	{
		// Example: with 5 records and the current record at 4, 4 + 1 >= 5, so it returns false
		// without reading.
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
};
