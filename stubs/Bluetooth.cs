/*
 * Stand-in for the terminal's Bluetooth radio (datalogic.bluetooth), not the vendor's library.
 * Discovery runs on a background thread, as a radio's does, and reports the devices listed in
 * BluetoothDevices.txt beside the program (a line each: name, a space, decimal address).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;

namespace datalogic.bluetooth
{
    public class Bluetooth : Component
    {
        public delegate void BTDevicesCountHandler(Bluetooth sender, uint numDevices);
        public delegate bool BTDeviceFoundHandler(Bluetooth sender, uint deviceIndex, string deviceName, ulong deviceAddress);
        public delegate void BTEventHandler(Bluetooth sender);

        public event BTDevicesCountHandler DevicesCountFound;
        public event BTDeviceFoundHandler DeviceFound;
        public event BTEventHandler InquiryEnd;

        bool RadioIsOn;

        public Bluetooth(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        /// <summary>The devices in range: the lines of BluetoothDevices.txt beside the program.</summary>
        public static List<KeyValuePair<string, ulong>> DevicesInRange()
        {
            var devices = new List<KeyValuePair<string, ulong>>();
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BluetoothDevices.txt");
            if (!File.Exists(path)) return devices;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int i = line.LastIndexOf(' ');
                ulong address;
                if (i > 0 && ulong.TryParse(line.Substring(i + 1), out address))
                    devices.Add(new KeyValuePair<string, ulong>(line.Substring(0, i).Trim(), address));
            }
            return devices;
        }

        public void RadioOn() { RadioIsOn = true; }
        public void RadioOff() { RadioIsOn = false; }
        // Each discovery starts afresh from the device list, so there is nothing to clear.
        public void ClearDiscoveredDevices() { }

        public void StartDiscovery(bool getNames)
        {
            new Thread(Discover) { IsBackground = true }.Start();
        }

        void Discover()
        {
            List<KeyValuePair<string, ulong>> devices = RadioIsOn ? DevicesInRange() : new List<KeyValuePair<string, ulong>>();
            if (DevicesCountFound != null) DevicesCountFound(this, (uint)devices.Count);
            for (int i = 0; i < devices.Count; i++)
            {
                Thread.Sleep(300);
                if (DeviceFound != null && !DeviceFound(this, (uint)i, devices[i].Key, devices[i].Value)) break;
            }
            if (InquiryEnd != null) InquiryEnd(this);
        }
    }
}
