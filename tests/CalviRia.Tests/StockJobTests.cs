/*
 * Checks the stock functions through JointPLUFile, the item list, and UserFile, the per-function
 * file of counted or listed items. UserFilename builds that file's path from a function prefix and
 * an identifier. Record copies the item last found by SearchForBarcode into the file, so every
 * call to it must follow a successful search. Several tests close and reopen the files to prove
 * that the changes were written to disk, not just held in memory.
 */
using System.IO;
using Xunit;

/// <summary>
/// The stock functions as FormStocktake, FormCreateItemList, FormEnquiry and FormNewItem drive
/// the item list and the function's file.
/// </summary>
[Collection("DataFolder")]
public class StockJobTests
{
    static string UserFilename(string Prefix, string Identifier)
    {
        // For example, the stocktake prefix with "A1" names a file such as V11_Stocktake_A1.txt,
        // the pattern that SystemJobTests deletes.
        return Defines.DataPath + Prefix + Identifier + Defines.FnameSuffix;
    }

    static JointPLUFile OpenItems(bool UseNewItemsFile)
    {
        JointPLUFile Items = new JointPLUFile(UseNewItemsFile);
        Assert.True(Items.Open());
        return Items;
    }

    /// <summary>
    /// Writes the quantity together with the found item's unit cost ex tax and sale price inc tax.
    /// The file stores the totals, so 3 of item 1001 at 1.50 and 3.00 appear as 4.5000 and 9.0000.
    /// </summary>
    static void Record(JointPLUFile Items, UserFile File, double Qty)
    {
        Defines.PLUMemRecord Rec = Items.CurrJointPLURec;
        Assert.True(File.CreateNewRecord(Rec.Barcode, Rec.StockID, Rec.CostPriceExTax, Rec.SalePriceIncTax, Qty));
    }

    [Fact]
    public void StocktakeRecordsTypedAndScannedItemsInItsFile()
    {
        DataFolder.Reset();
        string Filename = UserFilename(Defines.StocktakeFnamePrefix, "A1");
        JointPLUFile Items = OpenItems(false);
        UserFile Counted = new UserFile(Filename);
        Assert.True(Counted.Open());

        Assert.True(Items.SearchForBarcode(Items.ManipulateBarcode("1001", "Unknown")));
        Record(Items, Counted, 3);
        // The UPC-A type drops the leading zero of the 12-digit code, giving the 11-digit key
        // 12345678905 seen in the second line.
        Assert.True(Items.SearchForBarcode(Items.ManipulateBarcode("012345678905", "UPC-A\0")));
        Assert.Equal(3001, Items.CurrJointPLURec.StockID);
        Record(Items, Counted, 2);
        // An unknown barcode is not found, so nothing is recorded for it.
        Assert.False(Items.SearchForBarcode(Items.ManipulateBarcode("4242", "Unknown")));
        Counted.Close();
        Items.Close();

        string[] Lines = File.ReadAllLines(Filename);
        Assert.Equal(2, Lines.Length);
        // Each line is a set of right-aligned fields split by "|". The length check shows every
        // line takes 84 bytes, line end included.
        Assert.StartsWith("           1001|      1001|      4.5000|      9.0000|      3.000|", Lines[0]);
        Assert.StartsWith("    12345678905|      3001|     18.0000|     36.0000|      2.000|", Lines[1]);
        Assert.Equal(84 * 2, new FileInfo(Filename).Length);

        UserFile Reopened = new UserFile(Filename);
        Assert.True(Reopened.Open());
        Assert.Equal(2, Reopened.RecordCount);
        // The grand totals add the two lines: cost 4.50 + 18.00 = 22.50 and sale 9.00 + 36.00 =
        // 45.00.
        Assert.Equal((22.5).ToString("c2"), Reopened.GetCostPriceExGTString());
        Assert.Equal((45.0).ToString("c2"), Reopened.GetSalePriceIncGTString());
        // A stock ID of 3000000000 is above the 32-bit int maximum, and reading the last record
        // shows it is kept intact.
        Assert.True(Reopened.CreateNewRecord("9", 3000000000, 1.0, 2.0, 1));
        Assert.True(Reopened.ReadLastRecord());
        Assert.Equal(3000000000, Reopened.CurrUserRec.StockID);
        Reopened.Close();
    }

    [Fact]
    public void DuplicateBarcodeOffersEveryMatchAndKeepsTheChosenOne()
    {
        DataFolder.Reset();
        JointPLUFile Items = OpenItems(false);

        Assert.True(Items.SearchForBarcode(Items.ManipulateBarcode("2000", "Unknown")));
        // Barcode 2000 is on main-file records 4 and 5. Reading record 5 makes the second match
        // current, as when the user picks from the list that is offered.
        Assert.True(Items.CheckForDuplicates(Items.ManipulateBarcode("2000", "Unknown")));
        Assert.Equal(4, Items.GetMainPluFileFirstMatchRecNo());
        Assert.Equal(5, Items.GetMainPluFileLastMatchRecNo());
        Assert.True(Items.ReadMainPLUFileRecord(5));
        Assert.Equal("Chocolate Bar Milk", Items.GetDescString());

        Assert.True(Items.SearchForBarcode(Items.ManipulateBarcode("1002", "Unknown")));
        Assert.False(Items.CheckForDuplicates(Items.ManipulateBarcode("1002", "Unknown")));
        Assert.Equal("Bread Loaf (no tax)", Items.GetDescString());
        Items.Close();
    }

    [Fact]
    public void PromotionTakesEachItemOnce()
    {
        DataFolder.Reset();
        JointPLUFile Items = OpenItems(false);
        UserFile Promotion = new UserFile(UserFilename(Defines.PromotionsFnamePrefix, "P1"));
        Assert.True(Promotion.Open());

        Assert.True(Items.SearchForBarcode(Items.ManipulateBarcode("1003", "Unknown")));
        // The promotion form checks for the stock ID first and records only when it is missing, so
        // the item ends up on one line.
        Assert.False(Promotion.SeqSearchForFirstStockID(Items.CurrJointPLURec.StockID));
        Record(Items, Promotion, 1);
        Assert.True(Promotion.SeqSearchForFirstStockID(Items.CurrJointPLURec.StockID));
        Assert.Equal(1, Promotion.RecordCount);
        Promotion.Close();
        Items.Close();
    }

    [Fact]
    public void PriceChangeWritesTheItemListAndTheFile()
    {
        DataFolder.Reset();
        JointPLUFile Items = OpenItems(false);
        UserFile Changes = new UserFile(UserFilename(Defines.PriceChangeFnamePrefix, "C1"));
        Assert.True(Changes.Open());

        // Taxed item: the ex-tax price follows the tax rate.
        Assert.True(Items.SearchForBarcode(Items.ManipulateBarcode("1001", "Unknown")));
        Assert.False(Changes.SeqSearchForFirstStockID(Items.CurrJointPLURec.StockID));
        Record(Items, Changes, 1);
        // ReadCurrentRecord reloads the line just written so that the ByStockID changes start from
        // that line.
        Assert.True(Changes.ReadCurrentRecord());
        Assert.True(Changes.ChangeSellPriceByStockID(3.3));
        // The same price goes into the file line and the item list. At the 10 percent tax rate, a
        // price of 3.30 inc is 3.00 ex, and a cost of 2.00 ex is 2.20 inc.
        Assert.True(Items.ChangeSellPriceInExistingRecord(3.3));
        Assert.True(Changes.ChangeCostPriceByStockID(2.0));
        Assert.True(Items.ChangeCostPriceInExistingRecord(2.0));

        // Untaxed item: ex and inc stay equal.
        Assert.True(Items.SearchForBarcode(Items.ManipulateBarcode("1002", "Unknown")));
        Assert.True(Items.ChangeSellPriceInExistingRecord(2.75));
        Items.Close();
        Changes.Close();

        // Reopening shows that both prices were saved and the description was left unchanged.
        Items = OpenItems(false);
        Assert.True(Items.SearchForBarcode(Items.ManipulateBarcode("1001", "Unknown")));
        Assert.Equal(3.3, Items.CurrJointPLURec.SalePriceIncTax, 4);
        Assert.Equal(3.0, Items.CurrJointPLURec.SalePriceExTax, 4);
        Assert.Equal(2.0, Items.CurrJointPLURec.CostPriceExTax, 4);
        Assert.Equal(2.2, Items.CurrJointPLURec.CostPriceIncTax, 4);
        Assert.Equal("Apple Juice 1L", Items.GetDescString());
        Assert.True(Items.SearchForBarcode(Items.ManipulateBarcode("1002", "Unknown")));
        Assert.Equal(2.75, Items.CurrJointPLURec.SalePriceExTax, 4);
        Items.Close();

        Changes = new UserFile(UserFilename(Defines.PriceChangeFnamePrefix, "C1"));
        Assert.True(Changes.Open());
        Assert.True(Changes.ReadFirstRecord());
        Assert.Equal(3.3, Changes.CurrUserRec.SalePriceIncTot, 4);
        Assert.Equal(2.0, Changes.CurrUserRec.CostPriceExTot, 4);
        Changes.Close();
    }

    [Fact]
    public void PriceChangeByStockIdReachesEveryLineOfTheItem()
    {
        DataFolder.Reset();
        JointPLUFile Items = OpenItems(false);
        UserFile Received = new UserFile(UserFilename(Defines.GoodsReceivedFnamePrefix, "G1"));
        Assert.True(Received.Open());
        Assert.True(Items.SearchForBarcode(Items.ManipulateBarcode("1001", "Unknown")));
        Record(Items, Received, 2);
        Assert.True(Items.SearchForBarcode(Items.ManipulateBarcode("1002", "Unknown")));
        Record(Items, Received, 1);
        Assert.True(Items.SearchForBarcode(Items.ManipulateBarcode("1001", "Unknown")));
        Record(Items, Received, 3);

        // Both lines of 1001, quantities 2 and 3, take the new cost, 2.00 × 5 = 10.00. The 1002
        // line keeps its 1.20, making the total 11.20. The current record is left on a 1001 line.
        Assert.True(Received.ChangeCostPriceByStockID(2.0));
        Assert.Equal(1001, Received.CurrUserRec.StockID);
        Assert.Equal((2.0 * 5 + 1.2).ToString("c2"), Received.GetCostPriceExGTString());
        Received.Close();
        Items.Close();
    }

    [Fact]
    public void EnquiryQuantityChangeAndDeleteRewriteTheFile()
    {
        DataFolder.Reset();
        string Filename = UserFilename(Defines.SalesOrdersFnamePrefix, "S1");
        JointPLUFile Items = OpenItems(false);
        UserFile Order = new UserFile(Filename);
        Assert.True(Order.Open());
        Assert.True(Items.SearchForBarcode(Items.ManipulateBarcode("1003", "Unknown")));
        Record(Items, Order, 1.5);

        // FormEnquiry adds the difference between the new and the recorded quantity.
        Assert.True(Order.SeqSearchForFirstBarcode(Items.ManipulateBarcode("1003", "Unknown")));
        // The change passed in is the new quantity minus the recorded one: 0.25 - 1.5 = -1.25,
        // which leaves 0.25. The cost total becomes 2.00, so the unit cost is 8.00.
        Assert.True(Order.AddToExistingRecord(Items.CurrJointPLURec.CostPriceExTax, Items.CurrJointPLURec.SalePriceIncTax, 0.25 - Order.CurrUserRec.Quantity));
        Order.Close();
        Assert.True(Order.Open());
        Assert.True(Order.ReadFirstRecord());
        Assert.Equal(0.25, Order.CurrUserRec.Quantity, 3);
        Assert.Equal("0.250", Order.GetQtyString(true));
        Assert.Equal(2.0, Order.CurrUserRec.CostPriceExTot, 4);

        Order.Close();
        // The file must be closed before Delete. Opening again then gives a new, empty file.
        Order.Delete();
        Assert.False(File.Exists(Filename));
        Assert.True(Order.Open());
        Assert.Equal(0, Order.RecordCount);
        Order.Close();
        Items.Close();
    }

    [Fact]
    public void NewItemIsFoundAgainInTheNewItemsFile()
    {
        DataFolder.Reset();
        JointPLUFile Items = OpenItems(true);
        // The new-items file is opened with true. ManipulateBarcode turns "0777" and "777" into
        // the same key, which is why the search below finds the item.
        string Barcode = Items.ManipulateBarcode("0777", "Unknown");
        Assert.False(Items.SearchForBarcode(Barcode));
        Assert.True(Items.CreateNewRecord(Barcode.Trim(), "Test Item", 1.0, 1.1, 2.0, 2.2, false));
        Items.Close();

        Items = OpenItems(true);
        Assert.True(Items.SearchForBarcode(Items.ManipulateBarcode("777", "Unknown")));
        // The item is stored with a stock ID of -2. It has no duplicates, and its new price of
        // 4.40 inc is saved as 4.00 ex at the 10 percent rate.
        Assert.Equal(-2, Items.CurrJointPLURec.StockID);
        Assert.Equal("Test Item", Items.GetDescString());
        Assert.False(Items.CheckForDuplicates(Barcode));
        Assert.True(Items.ChangeSellPriceInExistingRecord(4.4));
        Items.Close();

        Items = OpenItems(true);
        Assert.True(Items.SearchForBarcode(Barcode));
        Assert.Equal(4.0, Items.CurrJointPLURec.SalePriceExTax, 4);
        Items.Close();
        // One record in the new-items file takes 185 bytes. The main item list, opened with false,
        // does not contain the item.
        Assert.Equal(185, new FileInfo(Defines.NewItemsFilename).Length);

        Items = OpenItems(false);
        Assert.False(Items.SearchForBarcode(Barcode));
        Items.Close();
    }
}
