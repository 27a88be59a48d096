/*
 * Drives the Sales menu's jobs through the classes its forms call, each test working on a data
 * folder that DataFolder.Reset restores. The Collection attribute keeps these tests from running
 * in parallel with the other classes that share that folder. NewSale and AddItem build a sale the
 * way the sales form does: the staff member and account customer are taken from the fixture files,
 * and each scanned item is copied into the transaction. The round-trip test writes a sale through
 * SalesFile and reads it back to check every stored field, and the last test sends the receipt to
 * the printer's output file.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

/// <summary>
/// The Sales menu's jobs through the classes its forms call: staff and customer lookups, a sale
/// from items to the sales file and back, the payment rules, and the receipt on the printer.
/// </summary>
[Collection("DataFolder")]
public class SalesJobTests
{
    /// <summary>
    /// Clear comes before StartNewTransaction so that nothing is left over from an earlier sale.
    /// The staff values 7 and "200" and the customer values 2 and "C2002" are the records that the
    /// staff and customer tests find.
    /// </summary>
    static SalesTransaction NewSale()
    {
        SalesTransaction Sale = new SalesTransaction();
        Sale.Clear();
        Sale.StartNewTransaction("Sale", 7, "200", 2, "C2002");
        return Sale;
    }

    /// <summary>
    /// Looks the barcode up the way the form does: ManipulateBarcode turns the typed text into the
    /// search key, and the record that was found supplies every price and flag for a line of
    /// quantity 1.
    /// </summary>
    static void AddItem(SalesTransaction Sale, JointPLUFile Items, string Barcode)
    {
        Assert.True(Items.SearchForBarcode(Items.ManipulateBarcode(Barcode, "Unknown")));
        Defines.PLUMemRecord Rec = Items.CurrJointPLURec;
        Assert.True(Sale.AddItemRecord(Rec.Barcode, Rec.StockID, Rec.CostPriceExTax, Rec.SalePriceExTax, Rec.SalePriceIncTax, 1, Rec.AllowFractions, Rec.Package, Rec.Description));
    }

    /// <summary>
    /// BinSearchForBarcode finds by barcode, while SeqSearchForStaffID scans by ID. UpdateRecord
    /// writes the current record back, and the second search shows the commission was stored. The
    /// barcode is trimmed because the stored field is padded.
    /// </summary>
    [Fact]
    public void StaffLogonFindsTheMemberByBarcodeAndTheDefaultById()
    {
        DataFolder.Reset();
        StaffFile Staff = new StaffFile(Defines.StaffFilename);
        Assert.True(Staff.Open());
        Assert.True(Staff.BinSearchForBarcode("200"));
        Assert.Equal(7, Staff.CurrStaffRec.ID);
        Assert.Equal("Linh", Staff.CurrStaffRec.DocketName);
        Staff.CurrStaffRec.Commission = 3.0;
        Assert.True(Staff.UpdateRecord());
        Assert.True(Staff.BinSearchForBarcode("200"));
        Assert.Equal(3.0, Staff.CurrStaffRec.Commission, 3);
        Assert.False(Staff.BinSearchForBarcode("999"));
        Assert.True(Staff.SeqSearchForStaffID(0));
        Assert.Equal("100", Staff.CurrStaffRec.Barcode.Trim());
        Staff.Close();
        // Called after Close, because this helper does its own lookup on the staff file.
        Assert.Equal("Linh", CalviRia.FormSales.GetStaffDocketName("200"));
    }

    [Fact]
    public void CustomerRecordsCarryTheirAccountFlag()
    {
        DataFolder.Reset();
        Customer2File Customers = new Customer2File(Defines.Customer2Filename);
        Assert.True(Customers.Open());
        // The fixture holds three customers. Customer 2 is an account customer and customer 3 is
        // not, and a missing ID returns false.
        Assert.Equal(3, Customers.RecordCount);
        Assert.True(Customers.SeqSearchForCustomerID(2));
        Assert.Equal("C2002", Customers.CurrCustomerRec.Barcode.Trim());
        Assert.Equal("Brown Builders Pty Ltd", Customers.CurrCustomerRec.Company);
        Assert.True(Customers.CurrCustomerRec.Account);
        Assert.True(Customers.SeqSearchForCustomerID(3));
        Assert.False(Customers.CurrCustomerRec.Account);
        Assert.False(Customers.SeqSearchForCustomerID(9));
        Customers.Close();
    }

    [Fact]
    public void SaleWithDiscountAndCashIsWrittenAndReadBack()
    {
        DataFolder.Reset();
        JointPLUFile Items = OpenItems();
        SalesTransaction Sale = NewSale();
        Assert.Equal(1, Sale.TxnHeaderRec.TxnNb);
        AddItem(Sale, Items, "1001");              // 3.00 taxed
        AddItem(Sale, Items, "1002");              // 2.50 untaxed
        AddItem(Sale, Items, "1003");              // 12.99 a kg
        // Line indexes start at 0, so index 2 is the cheese: 0.5 kg at 12.99 comes to 6.495.
        Assert.True(Sale.UpdateQuantityInTxnItemRecord(2, 0.5));
        Assert.True(Sale.UpdateSalePriceInTxnItemRecord(0, 3.5));
        Assert.True(Sale.DeleteItemRecordFromTxn(1));
        Items.Close();
        // The subtotal is the juice repriced to 3.50 plus 6.495 for the cheese, 9.995 in all.
        // After the 1.00 discount the total is 8.995, which is 8.99 to two places.
        Assert.Equal(3.5 + 6.495, Sale.TxnHeaderRec.SubTotalInc, 4);

        string Error;
        Assert.True(Sale.ApplyDiscount(Defines.DiscountType.DiscountAmount, 1.0, out Error));
        Assert.Equal(8.99, Sale.TxnHeaderRec.TotalInc, 2);

        // Cash has a rounding of 5. The 15.02 tendered is recorded as 15.00, and the total of 8.99
        // moves to 9.00, a rounding of 0.01. The change is 15.00 - 9.00, held as -6.00.
        Assert.True(Sale.AddOrUpdateMOPRecord("Cash", 5, 15.02));
        Assert.Equal(15.0, Sale.GetTenderedAmountByMOPName("Cash"), 2);
        Assert.Equal(9.0, Sale.TxnHeaderRec.TotalInc, 2);
        Assert.Equal(0.01, Sale.GetRoundingDub(), 2);
        Assert.Equal(-6.0, Sale.GetChangeDub(), 2);

        Sale.FinaliseTransactionDetails();
        Sale.TxnHeaderRec.DateTimeStr = "01/02/26 10:00:00";
        SalesFile Sales = new SalesFile(Defines.SalesFilename);
        Assert.True(Sales.Open());
        Assert.True(Sales.WriteTransactionToFile(Sale));
        // The six records are the header, two item lines, the cash payment, the negative change
        // record and the trailer. The length check below shows each record is 175 bytes.
        Assert.Equal(6, Sales.RecordCount);        // header, 2 items, 2 payments, trailer
        Sales.Close();
        Assert.Equal(175 * 6, new FileInfo(Defines.SalesFilename).Length);
        // A new sale now takes the number after the one just written.
        Assert.Equal(2, NewSale().TxnHeaderRec.TxnNb);

        Sales = new SalesFile(Defines.SalesFilename);
        Assert.True(Sales.Open());
        SalesTransaction Read = new SalesTransaction();
        Assert.True(Sales.ReadLastTransactionFromFile(ref Read));
        Assert.Equal(1, Read.TxnHeaderRec.TxnNb);
        Assert.Equal("200", Read.TxnHeaderRec.StaffBarcode);
        Assert.Equal("C2002", Read.TxnHeaderRec.CustomerBarcode);
        Assert.Equal(9.0, Read.TxnHeaderRec.TotalInc, 2);
        Assert.Equal(1.0, Read.TxnHeaderRec.Discount, 2);
        Assert.Equal(0.01, Read.TxnHeaderRec.Rounding, 2);
        Assert.Equal("01/02/26 10:00:00", Read.TxnHeaderRec.DateTimeStr);
        Assert.Equal(2, Read.TxnItemRecList.Count);
        Assert.Equal("Cheese by the kg", Read.TxnItemRecList[1].Description);
        Assert.Equal(0.5, Read.TxnItemRecList[1].Quantity, 3);
        Assert.Equal(2, Read.TxnMOPRecList.Count);
        Assert.Equal(-6.0, Read.TxnMOPRecList[1].Amount, 2);
        // The change is stored as -6.00, and GetChangeStr(true) shows it as a positive currency
        // amount.
        Assert.Equal((6.0).ToString("c2"), Read.GetChangeStr(true));
        Assert.Equal(6, Read.TxnTrailerRec.NbLines);
        Assert.Contains("Apple Juice 1L\r\n    1@    3.50    3.50\r\n", Read.GetTxnLinesAsText());
        // The file holds one sale, so it is both the first and the last: there is no next or
        // previous sale to read.
        Assert.False(Sales.ReadNextTransactionFromFile(ref Read));
        Assert.True(Sales.ReadFirstTransactionFromFile(ref Read));
        Assert.False(Sales.ReadPrevTransactionFromFile(ref Read));
        Sales.Close();
    }

    [Fact]
    public void DiscountsOfEachKindAndTheirLimits()
    {
        DataFolder.Reset();
        JointPLUFile Items = OpenItems();
        SalesTransaction Sale = NewSale();
        AddItem(Sale, Items, "2000");              // 2.00
        AddItem(Sale, Items, "1004");              // 45.00
        Items.Close();
        string Error;

        // Each call works from the 47.00 subtotal (2.00 + 45.00) and replaces the discount already
        // set. A new total of 40 gives a discount of 7.00, and then 10 percent gives 4.70, a total
        // of 42.30 and not 10 percent off 40.
        Assert.True(Sale.ApplyDiscount(Defines.DiscountType.NewTotal, 40.0, out Error));
        Assert.Equal(7.0, Sale.GetDiscountDub(), 2);
        Assert.Equal(40.0, Sale.TxnHeaderRec.TotalInc, 2);
        Assert.True(Sale.ApplyDiscount(Defines.DiscountType.DiscountPercent, 10.0, out Error));
        Assert.Equal(4.7, Sale.GetDiscountDub(), 2);
        Assert.Equal(42.3, Sale.TxnHeaderRec.TotalInc, 2);

        // Each of these is rejected: an amount above the subtotal, a new total above it, a
        // percentage above 100, and the None type. Only the first message is checked.
        Assert.False(Sale.ApplyDiscount(Defines.DiscountType.DiscountAmount, 50.0, out Error));
        Assert.Equal("The Discount cannot be larger than the SubTotal", Error);
        Assert.False(Sale.ApplyDiscount(Defines.DiscountType.NewTotal, 48.0, out Error));
        Assert.False(Sale.ApplyDiscount(Defines.DiscountType.DiscountPercent, 101.0, out Error));
        Assert.False(Sale.ApplyDiscount(Defines.DiscountType.None, 1.0, out Error));

        Sale.ClearDiscount();
        Assert.Equal(47.0, Sale.TxnHeaderRec.TotalInc, 2);
        Assert.True(Sale.ApplyDiscount(Defines.DiscountType.DiscountPercent, 10.0, out Error));
        // Zero percent is accepted and leaves the total at the full 47.00.
        Assert.True(Sale.ApplyDiscount(Defines.DiscountType.DiscountPercent, 0.0, out Error));
        Assert.Equal(47.0, Sale.TxnHeaderRec.TotalInc, 2);
    }

    [Fact]
    public void AccountIsNeverMixedWithOtherPayments()
    {
        DataFolder.Reset();
        MOPFile Methods = new MOPFile(Defines.MOPFilename);
        Assert.True(Methods.Open());
        List<string> Names = new List<string>();
        Assert.True(Methods.ReadFirstRecord());
        // Reads the method-of-payment file from start to end as name/rounding pairs. The expected
        // order is the file's record order.
        do Names.Add(Methods.CurrMOPRec.Name + "/" + Methods.CurrMOPRec.Rounding); while (Methods.ReadNextRecord());
        Methods.Close();
        Assert.Equal(new[] { "Cash/5", "EFTPOS/0", "Account/0" }, Names);

        SalesTransaction Sale = NewSale();
        // Account can be used only while no other payment is on the sale. Once Account is on the
        // sale, Cash is refused, but Account itself can still be used.
        Assert.True(Sale.CanUseThisMOP("Account"));
        Assert.True(Sale.AddOrUpdateMOPRecord("Cash", 5, 2.0));
        Assert.False(Sale.CanUseThisMOP("Account"));
        Assert.True(Sale.CanUseThisMOP("EFTPOS"));

        Sale.DeleteAllTxnMOPRecs();
        Assert.True(Sale.AddOrUpdateMOPRecord("Account", 0, 2.0));
        Assert.True(Sale.CanUseThisMOP("Account"));
        Assert.False(Sale.CanUseThisMOP("Cash"));
    }

    [Fact]
    public void ExactSplitPaymentLeavesNoBalance()
    {
        DataFolder.Reset();
        JointPLUFile Items = OpenItems();
        SalesTransaction Sale = NewSale();
        AddItem(Sale, Items, "1004");
        Items.Close();
        // The line is repriced to 36.24 so that EFTPOS 16.24 plus cash 20.00 match it exactly.
        // Cash rounding to 5 cents has nothing to round, so no change record is added and the sale
        // keeps two payment records after finalising.
        Assert.True(Sale.UpdateSalePriceInTxnItemRecord(0, 36.24));
        Assert.True(Sale.AddOrUpdateMOPRecord("EFTPOS", 0, 16.24));
        Assert.True(Sale.AddOrUpdateMOPRecord("Cash", 5, 20.0));
        Assert.Equal(0.0, Sale.GetRoundingDub(), 2);
        Assert.True(Sale.GetBalanceDub(0) <= 0);
        Sale.FinaliseTransactionDetails();
        Assert.Equal(2, Sale.TxnMOPRecList.Count);
    }

    [Fact]
    public void ReceiptAndDuplicateReachTheBluetoothPrinter()
    {
        DataFolder.Reset();
        JointPLUFile Items = OpenItems();
        SalesTransaction Sale = NewSale();
        AddItem(Sale, Items, "1002");
        Items.Close();
        // Bread at 2.50 paid with 5.00 in cash leaves change of 2.50, the amount checked on the
        // printed text below.
        Assert.True(Sale.AddOrUpdateMOPRecord("Cash", 5, 5.0));
        Sale.FinaliseTransactionDetails();

        BLBTPrinter Printer = new BLBTPrinter("105896342087");
        // A printer built with the string "1" fails to connect, while the one built with the
        // longer string connects.
        Assert.False(new BLBTPrinter("1").Connect(5, false));
        Assert.True(Printer.Connect(5, false));
        Assert.True(Printer.SendList(Receipt.CreateSaleReceipt(Sale, "My Shop", "Linh", false).ReceiptStringList));
        Assert.True(Printer.SendList(Receipt.CreateSaleReceipt(Sale, "My Shop", "Linh", true).ReceiptStringList));
        Printer.Disconnect(3, false);
        // Once disconnected, the printer refuses to send.
        Assert.False(Printer.SendList(new List<string> { "x" }));

        string Printed = File.ReadAllText(BLBTPrinter.OutputFilename);
        Assert.Contains("My Shop", Printed);
        Assert.Contains("Served by Linh", Printed);
        Assert.Contains("*Bread Loaf (no tax)", Printed);
        Assert.Contains("Change           " + string.Format("{0,15}", (2.5).ToString("c2")), Printed);
        Assert.Contains("****** DUPLICATE RECEIPT *******", Printed);
        // Both the receipt and the duplicate print the transaction number, so "Txn Nb 1 " appears
        // exactly twice in the output.
        Assert.Equal(2, Printed.Split(new[] { "Txn Nb 1 " }, System.StringSplitOptions.None).Length - 1);
    }

    /// <summary>
    /// Opens the main item list. The false argument selects it over the new-items file that
    /// StockJobTests opens with true.
    /// </summary>
    static JointPLUFile OpenItems()
    {
        JointPLUFile Items = new JointPLUFile(false);
        Assert.True(Items.Open());
        return Items;
    }
}
