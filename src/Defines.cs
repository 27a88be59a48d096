/*
 * Holds the app's shared constants, record types and enums, and loads user options from the XML
 * settings file. Every data and output file path is built at compile time from DataPath, and the
 * settings file is read from the same folder. The static constructor calls ReadOptions, so
 * OptionsRec is filled before any code reads it, and ReadOptions can be called again to reload the
 * same instance. GetFuncNameByFunc turns a Func value into its display text.
 */
using System;
using System.Windows.Forms;

using Microsoft.Win32;

using RenroVik;


static public class Defines
/* This class holds all global defines
 */
{
    /// <summary>
    /// One item as held in memory. Its fields are public and not initialised, so numbers start at
    /// zero, strings at null and flags at false until a loader sets them.
    /// </summary>
    public class PLUMemRecord
    {
        public string Barcode;
        public long StockID;								// Stock Item ID from V11 tPrice
        public string Description;
        public double CostPriceExTax;
        public double CostPriceIncTax;
        public double SalePriceExTax;
        public double SalePriceIncTax;
        public double StockOnHand;
        public double LaybyQty;
        public double SalesOrderQty;
        public double MinQty;
        public double MaxQty;
        public bool AllowFractions;
        public bool Package;								// Indicates package code (no price/qty allowed)
    }

    /// <summary>
    /// Filled by ReadOptions: PromptForQty through AllowPriceChanges come from the General section,
    /// and the other fields come from the NewItems section.
    /// </summary>
    public class OptionsRecord
    {
        public bool PromptForQty;
	    public bool ShowSOH;
	    public bool ShowTotalValue;
	    public bool ShowSellPrice;
	    public bool ShowCostPrice;
	    public bool ShowGPPercent;
        public bool AddLeadingZero;
        public bool AllowStocktakePackages;
        public bool AllowCreateItemsNOF;
        public bool AllowPriceChanges;
        public bool AskForCostPriceEx;
        public bool AskForSalePriceEx;
        public double TaxRatePercent;
    }

	/// <summary>
	/// None is 0 and the rest follow in declaration order, so DiscountAmount is 1, NewTotal is 2
	/// and DiscountPercent is 3; any stored or compared integer depends on this order.
	/// </summary>
	public enum DiscountType
	{
		None = 0,						// No discount
		DiscountAmount,				    // Discount amount e.g. $5.95 off the total price
		NewTotal,						// New total price e.g. $15.95 for all 
        DiscountPercent					// Discount percent e.g. 10% off
	}

	/// <summary>
	/// Values run from Stocktake = 0 to Sale = 9 in declaration order, so inserting a member would
	/// renumber every member after it.
	/// </summary>
	public enum Func
	{
		Stocktake = 0,
		PurchaseOrder,
		GoodsReceived,
		ReturnedGoods,
		SalesOrder,
		Quote,
		Promotion,
		Labels,
        PriceChange,
        Sale
	}

    public enum SalesTxnMenuOption
    {
        None = 0,
        ChangeQty,
        PriceOverride,
        DeleteItem
    }


	
	public const string ApplicationName = "CalviRia";
    public const string RMMobileName = "RMMobileCE";

    public const string ExitPassword = "EXIT_PASSWORD_PLACEHOLDER";
    public const string AdminPassword = "ADMIN_PASSWORD_PLACEHOLDER";
    public const int MINCHARSTOSEARCH = 2;
    public const int MAXSEARCHRESULTS = 50;
    public const int MAXLISTITEMS = 500;                            // Limit total items in item list to reduce memory problems on PDA's

    /// <summary>
    /// Ends with a backslash so file names can be appended directly; for example, PLUFilename
    /// becomes \Backup\BLData\V12_Download.txt.
    /// </summary>
    public const string DataPath = @"\Backup\BLData\";          // Where RMStock and data files are kept

    public const string AppName = "RMStock";
    public const string AppVer = "12.8";

    public const string TxnTypeSale = "Sale";
    public const string TxnTypeReturn = "Retn";
    public const string TxnTypeVoidedSale = "VSal";
    public const string TxnTypeVoidedReturn = "VRet";

	public const string MutexFilename = DataPath + "CalviRiaMutex.txt";

	// PLU file set
	public const string PLUFilename = DataPath + "V12_Download.txt";
    public const string StaffFilename = DataPath + "V11_DownloadStaff.txt";
    public const string CustomerFilename = DataPath + "V11_DownloadCustomer.txt";
    public const string Customer2Filename = DataPath + "V11_DownloadCustomer2.txt";
    public const string MOPFilename = DataPath + "V11_DownloadMOP.txt";

    // New items file
    public const string NewItemsFilename = DataPath + "V12-NewItems.txt";
    // Sales file
    public const string SalesFilename = DataPath + "V11-Sales.txt";

	// Function output file name prefixes
	public const string StocktakeFnamePrefix =			"V11_Stocktake_";
	public const string PurchaseOrdersFnamePrefix =		"V11_PurchaseOrder_";
	public const string GoodsReceivedFnamePrefix =		"V11_GoodsReceived_";
	public const string ReturnedGoodsFnamePrefix =		"V11_ReturnedGoods_";
	public const string SalesOrdersFnamePrefix =		"V11_SalesOrder_";
	public const string QuotesFnamePrefix =				"V11_Quote_";
	public const string PromotionsFnamePrefix =			"V11_Promotion_";
	public const string LabelsFnamePrefix =				"V11_Labels_";
    public const string PriceChangeFnamePrefix =        "V11_PriceChange_";

    public const string FnameSuffix =                   ".txt";


	// array field widths
	public const int	BARCODELEN =			15;
	public const int	ITEMCODELEN =			10;
	public const int	DESCLEN =				40;
	public const int	PRICELEN =				12;
	public const int	QUANTLEN =				11;
	public const int	FLAGLEN =				1;
	public const int	PLURECLEN =				185;
    public const int    DATETIMELEN =           17;

    public const string IniFileAppName = ApplicationName;
    /// <summary>
    /// Same folder as DataPath but without the trailing backslash; it is passed to BLXMLIniFile
    /// together with IniFileAppName.
    /// </summary>
    public const string IniFilePath = @"\Backup\BLData";
    public const string IniFileGenSectName = "General";
    public const string IniFileNewItemsSectName = "NewItems";
    public const string IniFileSalesSectName = "Sales";

    /// <summary>
    /// Created once when the class is initialised. ReadOptions overwrites its fields in place, so
    /// callers holding this reference see reloaded values.
    /// </summary>
    public static OptionsRecord OptionsRec = new OptionsRecord();

    /// <summary>
    /// Runs once, before the first use of OptionsRec or of a static method. Reading a const does
    /// not trigger it, because constants are copied into the calling code at compile time.
    /// </summary>
    static Defines()
    {
        ReadOptions();
    }

    public static void ReadOptions()
    {
        BLXMLIniFile IniFile = new BLXMLIniFile(IniFilePath, IniFileAppName);
        OptionsRec.PromptForQty = IniFile.GetSetting(IniFileGenSectName, "PromptForQty", true);
        OptionsRec.ShowSOH = IniFile.GetSetting(IniFileGenSectName, "ShowSOH", true);
        OptionsRec.ShowTotalValue = IniFile.GetSetting(IniFileGenSectName, "ShowTotalValue", true);
        OptionsRec.ShowSellPrice = IniFile.GetSetting(IniFileGenSectName, "ShowSellPrice", true);
        OptionsRec.ShowCostPrice = IniFile.GetSetting(IniFileGenSectName, "ShowCostPrice", false);
        OptionsRec.ShowGPPercent = IniFile.GetSetting(IniFileGenSectName, "ShowGPPercent", false);
        OptionsRec.AddLeadingZero = IniFile.GetSetting(IniFileGenSectName, "AddLeadingZero", false);
        OptionsRec.AllowStocktakePackages = IniFile.GetSetting(IniFileGenSectName, "AllowStocktakePackages", false);
        OptionsRec.AllowPriceChanges = IniFile.GetSetting(IniFileGenSectName, "AllowPriceChanges", false);

        OptionsRec.AllowCreateItemsNOF = IniFile.GetSetting(IniFileNewItemsSectName, "AllowCreateItemsNOF", false);
        OptionsRec.AskForCostPriceEx = IniFile.GetSetting(IniFileNewItemsSectName, "AskForCostPriceEx", true);
        OptionsRec.AskForSalePriceEx = IniFile.GetSetting(IniFileNewItemsSectName, "AskForSalePriceEx", false);
        // Double.Parse uses the current culture and throws FormatException for text that is not a
        // number. When this runs from the static constructor, that exception surfaces as a
        // TypeInitializationException.
        OptionsRec.TaxRatePercent = Double.Parse(IniFile.GetSetting(IniFileNewItemsSectName, "TaxRatePercent", "10.00"));
    }	

	/// <summary>
	/// Any value without a case below falls to the default and gets the error text rather than an
	/// exception.
	/// </summary>
	public static string GetFuncNameByFunc(Func TheFunc)
	{
		switch (TheFunc)
		{
			case Func.Stocktake:
				return "Stocktake";
			case Func.PurchaseOrder:
				return "Purchase Order";
			case Func.GoodsReceived:
				return "Goods Received";
			case Func.ReturnedGoods:
				return "Returned Goods";
			case Func.SalesOrder:
				return "Sales Order";
			case Func.Quote:
				return "Quote";
			case Func.Promotion:
				return "Promotion";
			case Func.Labels:
				return "Labels";
            case Func.PriceChange:
                return "Price Change";
            case Func.Sale:
                return "Sale";
            default:
				return "Error - unknown function";
		}

	}

}
