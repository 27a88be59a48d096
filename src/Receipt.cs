/*
 * Builds a printed receipt as a list of text lines, most of them 32 characters wide, and keeps it
 * on disk so the last receipt can be read back. CreateSaleReceipt assembles the lines for a sale
 * through Add, AddLine and AddCBMBoldText, which append in order to the shared ReceiptStringList.
 * SaveToFile writes that list to a fixed file, one entry per line, and LoadFromFile replaces the
 * list with the file's lines. The list is public, so callers can read or change the lines
 * directly.
 */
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
        /// <summary>
        /// Fixed path shared by SaveToFile and LoadFromFile, so each save overwrites the previous
        /// receipt.
        /// </summary>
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
            // 32 underscores, the same width as the receipt's other lines.
            Add("________________________________");
        }

        /// <summary>
        /// AddCBMBoldText
        /// </summary>
        public void AddCBMBoldText(string ReceiptLine)
        {
            // ESC ! n is the ESC/POS select-print-mode command: n = 0x08 turns on emphasized
            // printing, and the closing ESC ! 0x00 resets all modes so the bold state does not
            // carry into the next line. The control bytes are stored in the line text itself and
            // are saved to the file with it.
            string HStr = (Convert.ToChar(27) + "!" +
                              Convert.ToChar(0x08));
            HStr += ReceiptLine;
            HStr += Convert.ToChar(27) + "!" + Convert.ToChar(0x00);
            Add(HStr);
        }

  


        /// <summary>
        /// The receipt of a committed sale, as FormSales prints it and View Sales reprints it.
        /// </summary>
        public static Receipt CreateSaleReceipt(SalesTransaction CurrSalesTxn, string ReceiptHeaderText, string StaffDocketName, bool IsDuplicate)
        {
            string TheString;
            bool TaxFree = false;

            Receipt TheReceipt = new Receipt();

            TheReceipt.AddCBMBoldText(ReceiptHeaderText);
            if (IsDuplicate) TheReceipt.Add("****** DUPLICATE RECEIPT *******");
            TheString = "SALE " + CurrSalesTxn.TxnHeaderRec.DateTimeStr;
            TheReceipt.Add(TheString);
            TheString = String.Format("Txn Nb {0,-8:d}", CurrSalesTxn.TxnHeaderRec.TxnNb);
            TheReceipt.Add(TheString);
            TheReceipt.Add("Served by " + StaffDocketName);
            TheReceipt.AddLine();
            TheReceipt.Add("");

            foreach (SalesTransaction.SalesItemMemRecord ItemRec in CurrSalesTxn.TxnItemRecList)
            {
                // A zero tax rate marks the item with a leading asterisk and records that the "*
                // Tax Free Item" footnote is needed; width 31 after the asterisk keeps both forms
                // at 32 characters.
                if (ItemRec.TaxPercent == 0)
                {
                    //Do not have asterisk to line up
                    TheString = String.Format("*{0,-31}", ItemRec.Description);
                    TaxFree = true;
                }
                else
                {
                    TheString = String.Format("{0,-32}", ItemRec.Description);
                }
                TheReceipt.Add(TheString);

                // Fields are 8 + 3 + 8 + 5 + 8 = 32 characters. Fractional items show three
                // decimals, e.g. quantity 2.5 at 3.00 prints 2.500, the price and a line total of
                // 7.50; other items print the quantity with no decimals. The C format uses the
                // current culture's currency.
                if (ItemRec.AllowFractions)
                {
                    TheString = String.Format("{0,-8:f3} @ {1,8:C}     {2,8:C}",
                                                ItemRec.Quantity, ItemRec.PrintSalePriceIncTax, ItemRec.PrintSalePriceIncTax * ItemRec.Quantity);
                }
                else
                {
                    TheString = String.Format("{0,-8:f0} @ {1,8:C}     {2,8:C}",
                                                ItemRec.Quantity, ItemRec.PrintSalePriceIncTax, ItemRec.PrintSalePriceIncTax * ItemRec.Quantity);
                }
                TheReceipt.Add(TheString);
            }

            TheReceipt.Add("");

            // A label padded to 17 characters plus a 15-wide right-aligned amount makes 32
            // columns; the discount line appears only for a non-zero discount.
            TheString = String.Format("Subtot           {0,15}", CurrSalesTxn.GetSubTotalStr(true));
            TheReceipt.Add(TheString);
            if (CurrSalesTxn.GetDiscountDub() != 0)
            {
                TheString = String.Format("Discount         {0,15}", CurrSalesTxn.GetDiscountStr(true));
                TheReceipt.Add(TheString);
            }
            TheString = String.Format("Total            {0,15}", CurrSalesTxn.GetTotalStr(true));
            TheReceipt.AddCBMBoldText(TheString);

            //Payments
            foreach (SalesTransaction.SalesMOPMemRecord MOPRec in CurrSalesTxn.TxnMOPRecList)
            {
                // A negative Cash entry on a sale whose total is positive is not printed; every
                // other payment entry is listed with its amount.
                if (!(MOPRec.Amount < 0 && MOPRec.MOPName == "Cash" && CurrSalesTxn.TxnHeaderRec.TotalInc > 0))
                {
                    TheString = String.Format("{0,-15}  {1,15:C}", MOPRec.MOPName, MOPRec.Amount);
                    TheReceipt.Add(TheString);
                }
            }

            //Rouding, Cash given etc
            if (CurrSalesTxn.GetRoundingDub() != 0)
            {
                TheString = String.Format("Rounding         {0,15}", CurrSalesTxn.GetRoundingStr(true));
                TheReceipt.Add(TheString);
            }

            TheString = String.Format("Change           {0,15}", CurrSalesTxn.GetChangeStr(true));
            TheReceipt.AddCBMBoldText(TheString);

            TheReceipt.Add("");

            //Tax Summary
            if (TaxFree)
            {
                TheReceipt.Add("* Tax Free Item");
            }

            // The GST line is printed only when the subtotal including tax exceeds the subtotal
            // excluding it; the amount shown is TotalInc minus TotalEx.
            if (CurrSalesTxn.TxnHeaderRec.SubTotalInc - CurrSalesTxn.TxnHeaderRec.SubTotalEx > 0)
            {
                TheString = String.Format("Total includes GST {0,13:C}", CurrSalesTxn.TxnHeaderRec.TotalInc - CurrSalesTxn.TxnHeaderRec.TotalEx);
                TheReceipt.Add(TheString);
            }

            TheReceipt.AddLine();

            // The print time comes from the device clock, so a reprinted duplicate shows when it
            // was reprinted, while the SALE line keeps the transaction's own date.
            TheString = "Printed " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
            TheReceipt.Add(TheString);
            TheReceipt.Add("");
            TheReceipt.Add("");
            TheReceipt.Add("");
            return TheReceipt;
        }

        /// <summary>
        /// Save To File
        /// </summary>
        public void SaveToFile()
        {
            // Passing false overwrites any earlier file, and the finally block closes the writer
            // even if a write throws.
            StreamWriter sw = new StreamWriter(ReceiptFilename, false, Encoding.UTF8);
            try
            {
                for (int i=0;i<ReceiptStringList.Count;i++)
                {
                    sw.WriteLine(ReceiptStringList[i]);
                }
            }
            finally
            {
                sw.Close();
            }
        }

        /// <summary>
        /// Load From File
        /// </summary>
        public void LoadFromFile()
        {
            // Clearing first means a missing file leaves an empty list rather than stale lines.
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
