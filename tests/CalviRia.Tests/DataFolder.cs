using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The program's data folder (\Backup\BLData\) filled with the sample download from stubs/.
/// Whatever the folder held before the tests is put back afterwards.
/// </summary>
public sealed class DataFolder : IDisposable
{
    static readonly string Saved = Path.Combine(Path.GetTempPath(), "CalviRiaTestsSaved");

    public DataFolder()
    {
        Directory.CreateDirectory(Defines.IniFilePath);
        if (Directory.Exists(Saved)) Directory.Delete(Saved, true);
        Directory.CreateDirectory(Saved);
        foreach (string f in Directory.GetFiles(Defines.IniFilePath))
            File.Move(f, Path.Combine(Saved, Path.GetFileName(f)));
    }

    public static void Reset()
    {
        foreach (string f in Directory.GetFiles(Defines.IniFilePath)) File.Delete(f);
        foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleData")))
            File.Copy(f, Defines.DataPath + Path.GetFileName(f));
        Defines.ReadOptions();
    }

    public void Dispose()
    {
        foreach (string f in Directory.GetFiles(Defines.IniFilePath)) File.Delete(f);
        foreach (string f in Directory.GetFiles(Saved))
            File.Move(f, Defines.DataPath + Path.GetFileName(f));
    }
}

[CollectionDefinition("DataFolder")]
public class DataFolderCollection : ICollectionFixture<DataFolder> { }
