using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using KBDStatusLabelLib;
using Microsoft.WindowsCE.Forms;
using datalogic.datacapture;



    public class Receipt
    {
        public  List<string> ReceiptStringList = new List<string>();
        private string ReceiptFilename = @"\Backup\BLData\Receipt.txt";


        // ----------------------------------------------------------------
        //                           C O N S T R U C T O R  
        // ----------------------------------------------------------------
        public Receipt()
        {
        }


        /// <summary>
        /// Clear
        /// </summary>
        public void Clear()
        {
            ReceiptStringList.Clear();
        }



        /// <summary>
        /// Add
        /// </summary>
        public void Add(string ReceiptLine)
        {
            ReceiptStringList.Add(ReceiptLine);
        }

        public void AddLine()
        {
            Add("________________________________");
        }

        /// <summary>
        /// AddCBMBoldText
        /// </summary>
        public void AddCBMBoldText(string ReceiptLine)
        {
            string HStr = (Convert.ToChar(27) + "!" +
                              Convert.ToChar(0x08));
            HStr += ReceiptLine;
            HStr += Convert.ToChar(27) + "!" + Convert.ToChar(0x00);
            Add(HStr);
        }

  


        /// <summary>
        /// Save To File
        /// </summary>
        public void SaveToFile()
        {
            StreamWriter sw = new StreamWriter(ReceiptFilename, false, Encoding.UTF8);
            for (int i=0;i<ReceiptStringList.Count;i++)
            {
                sw.WriteLine(ReceiptStringList[i]);
            }
            sw.Close();
        }

        /// <summary>
        /// Load From File
        /// </summary>
        public void LoadFromFile()
        {
            ReceiptStringList.Clear();
            if (!File.Exists(ReceiptFilename))
            {
                return;
            }
            string Line;


            StreamReader sr = new StreamReader(ReceiptFilename);
            Line = sr.ReadLine();
            while (Line != null)
            {
                ReceiptStringList.Add(Line);
                Line = sr.ReadLine();
            }
            sr.Close();
        }

    }
