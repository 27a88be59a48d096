using System;
using System.Text;
using Datalogic.API;
using System.Windows.Forms;

public static class BarcodeDecoder
{
    //static class init
    public static void Load()
    {
        //Open decoder class
        try
        {
            hDcd = new DecodeHandle(DecodeDeviceCap.Exists | DecodeDeviceCap.Barcode);
        }
        catch (Datalogic.API.DecodeException)
        {
            MessageBox.Show("Exception loading barcode decoder.", "Decoder Error");
            // Leaves hDcd and dcdEvent null, so no scans are ever reported; Unload still works
            // because it checks both for null.
            return;
        }

        // NewRequest plus Listen makes the event start listening at once and raise Scanned for
        // every new decode until StopScanListener is called in Unload.
        DecodeRequest DCR = DecodeRequest.NewRequest | DecodeRequest.Listen;
        dcdEvent = new DecodeEvent(hDcd, DCR);
        dcdEvent.Scanned += new DecodeScanned(dcdEvent_Scanned);
    }


    //static class de-init
    public static void Unload()
    {
        // Stop listening before disposing the handle the event was built on.
        if (dcdEvent != null && dcdEvent.IsListening) dcdEvent.StopScanListener();
        if (hDcd != null) hDcd.Dispose();
    }

    /// <summary>
    /// Enables the scanner-change the trigger input type to attributed-based config mode
    /// </summary>
    public static void ScannerEnable()
    {
        //enable all scanner trigger buttons
        Device.SetTriggerType(Device.TriggerId.Pistol, Device.TriggerInputType.AttributeBased);
        // Every trigger button is switched, so any one of them can start a scan.
        Device.SetTriggerType(Device.TriggerId.Right, Device.TriggerInputType.AttributeBased);
        Device.SetTriggerType(Device.TriggerId.Top, Device.TriggerInputType.AttributeBased);
        Device.SetTriggerType(Device.TriggerId.Left, Device.TriggerInputType.AttributeBased);

    }

    /// <summary>
    /// Disables the scanner-change the trigger input type to disabled
    /// </summary>
    public static void ScannerDisable()
    {
        //disable scanner trigger buttons
        Device.SetTriggerType(Device.TriggerId.Pistol, Device.TriggerInputType.Disabled);
        Device.SetTriggerType(Device.TriggerId.Right, Device.TriggerInputType.Disabled);
        Device.SetTriggerType(Device.TriggerId.Top, Device.TriggerInputType.Disabled);
        Device.SetTriggerType(Device.TriggerId.Left, Device.TriggerInputType.Disabled);

    }

    //define Delegate type
    public delegate void ScannedEventHandler(string BarcodeStr, string Symbology);

    public static event ScannedEventHandler Scanned;     //define/declare event

    public static void OnScanned(string BarcodeStr, string Symbology)
    {
        // With no subscribers a scan is dropped silently rather than throwing.
        if (Scanned != null) Scanned(BarcodeStr, Symbology);
    }


    /// <summary>
    /// the Scanned event that gets posted
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public static void dcdEvent_Scanned(object sender, DecodeEventArgs e)
    {
        //do what's needed when scanned event happens (show barcode)
        CodeId codeId = 0;
        string s = string.Empty;
        try
        {
            //do something with the read string, trim excess \r\n chars (often read but not desired)
            s = hDcd.ReadString(e.RequestID, ref codeId);
            // Decoder output often ends in carriage return or line feed; strip them so listeners
            // and lookups see only the code itself. Inner characters are kept.
            s = s.TrimEnd('\r', '\n');
        }
        catch (Exception)
        {
            // On a read failure no Scanned event is raised for this decode.
            MessageBox.Show("Error reading string!");
            return;
        }

        OnScanned(s, codeId.ToString());
    }

    static DecodeEvent dcdEvent = null;
    static DecodeHandle hDcd = null;

 
}
