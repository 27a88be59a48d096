/*
 * Checks the System menu's jobs: Options settings written to the ini file and loaded by
 * Defines.ReadOptions, file deletion by wildcard pattern, and the date and time checks of Set
 * Clock.
 */
using System.IO;
using Xunit;

/// <summary>
/// The System menu's jobs through the code its forms call: the settings that Options saves,
/// Delete All Data, and the date and time checks of Set Clock.
/// </summary>
[Collection("DataFolder")]
public class SystemJobTests
{
    [Fact]
    public void SavedOptionsReachTheRunningProgram()
    {
        DataFolder.Reset();
        Assert.False(Defines.OptionsRec.ShowCostPrice);
        Assert.Equal(10.0, Defines.OptionsRec.TaxRatePercent, 6);

        BLXMLIniFile IniFile = new BLXMLIniFile(Defines.IniFilePath, Defines.IniFileAppName);
        IniFile.SaveSetting("General", "ShowCostPrice", true);
        IniFile.SaveSetting("General", "PromptForQty", false);
        IniFile.SaveSetting("NewItems", "AllowCreateItemsNOF", true);
        IniFile.SaveSetting("NewItems", "TaxRatePercent", string.Format("{0:f2}", 12.5));
        // ReadOptions is what copies the saved values into Defines.OptionsRec. The tax rate is
        // saved as text with two decimals, "12.50".
        Defines.ReadOptions();

        Assert.True(Defines.OptionsRec.ShowCostPrice);
        Assert.False(Defines.OptionsRec.PromptForQty);
        Assert.True(Defines.OptionsRec.AllowCreateItemsNOF);
        Assert.Equal(12.5, Defines.OptionsRec.TaxRatePercent, 6);
        // Resets again so that the changed options do not reach other tests that share the data
        // folder.
        DataFolder.Reset();
    }

    [Fact]
    public void DeleteAllDataRemovesFilesByPattern()
    {
        DataFolder.Reset();
        File.WriteAllText(Defines.DataPath + "V11_Stocktake_A1.txt", "x");
        File.WriteAllText(Defines.DataPath + "V11_Stocktake_B2.txt", "x");
        File.WriteAllText(Defines.DataPath + "V11_Quote_Q1.txt", "x");

        Assert.True(GenFuncs.DeleteFiles(Defines.DataPath + "V11_Stocktake_*.txt", false, false));
        // A pattern that matches no file still returns true, while deleting a single file that is
        // not there returns false.
        Assert.True(GenFuncs.DeleteFiles(Defines.DataPath + "V11_Labels_*.txt", false, false));
        Assert.False(GenFuncs.DeleteOneFile(Defines.DataPath + "V11-Sales.txt", false, false));

        Assert.False(File.Exists(Defines.DataPath + "V11_Stocktake_A1.txt"));
        Assert.False(File.Exists(Defines.DataPath + "V11_Stocktake_B2.txt"));
        Assert.True(File.Exists(Defines.DataPath + "V11_Quote_Q1.txt"));
        Assert.True(File.Exists(Defines.PLUFilename));
    }

    [Fact]
    public void SetClockAcceptsOnlyRealDatesAndTimes()
    {
        // 2028 is a leap year and 2027 is not. Month 13 and a string shorter than eight digits are
        // both refused.
        Assert.True(DateTimeFuncs.ValidateDDMMYYYYDateString("29022028"));
        Assert.False(DateTimeFuncs.ValidateDDMMYYYYDateString("29022027"));
        Assert.False(DateTimeFuncs.ValidateDDMMYYYYDateString("01131999"));
        Assert.False(DateTimeFuncs.ValidateDDMMYYYYDateString("0101"));
        Assert.Equal("29/02/2028", DateTimeFuncs.DDMMYYYYToDateStr("29022028"));

        Assert.True(DateTimeFuncs.ValidateHHMMTimeString("2359"));
        // Hour 24 and minute 60 are both out of range.
        Assert.False(DateTimeFuncs.ValidateHHMMTimeString("2400"));
        Assert.False(DateTimeFuncs.ValidateHHMMTimeString("1260"));
        Assert.Equal("07:05", DateTimeFuncs.HHMMToTimeStr("0705"));
    }
}
