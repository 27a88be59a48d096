/*
 * Stand-in for the Bluetooth receipt printer (a device), not the printer's driver library.
 * Connect succeeds only for an address that BluetoothDevices.txt holds; SendList appends the
 * lines it is sent to \Backup\BLData\BTPrinterOutput.txt, the paper roll of this stand-in.
 */
using System.Collections.Generic;
using System.IO;
using datalogic.bluetooth;

public class BLBTPrinter
{
    public const string OutputFilename = @"\Backup\BLData\BTPrinterOutput.txt";

    readonly string Address;
    bool Connected;

    public BLBTPrinter(string decimalBTAddress)
    {
        Address = decimalBTAddress;
    }

    public bool Connect(int tries, bool showErrors)
    {
        ulong address;
        Connected = false;
        if (ulong.TryParse(Address, out address))
            foreach (KeyValuePair<string, ulong> device in Bluetooth.DevicesInRange())
                if (device.Value == address) Connected = true;
        return Connected;
    }

    public void Disconnect(int tries, bool showErrors)
    {
        Connected = false;
    }

    public void RadioOff()
    {
        Connected = false;
    }

    public bool SendList(List<string> lines)
    {
        if (!Connected) return false;
        File.AppendAllLines(OutputFilename, lines);
        return true;
    }
}
