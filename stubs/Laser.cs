/*
 * Stand-in for the terminal's laser scanner (datalogic.datacapture). It is not the vendor's
 * library: while ScannerEnabled is true, each line on the program's standard input is one read,
 * "SYMBOLOGY DATA" (e.g. "UPC-A 012345678905") or just "DATA". The read reaches GoodReadEvent on
 * the UI thread, with the symbology name ending in a NUL as the device gives it. Lines read while
 * disabled are dropped; at the end of input the reader stops.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace datalogic.datacapture
{
    public class ScannerEngine : Component
    {
        public delegate void LaserEventHandler(ScannerEngine sender);

        public string BarcodeDataAsText { get; protected set; }
        public string BarcodeTypeAsText { get; protected set; }
    }

    public class Laser : ScannerEngine
    {
        static readonly Queue<string> Lines = new Queue<string>();
        static Thread Reader;

        readonly System.Windows.Forms.Timer Poll = new System.Windows.Forms.Timer();

        public bool ApplyDesignTimeConfiguration { get; set; }
        public string Configuration { get; set; }
        public bool ScannerEnabled { get; set; }
        public int ScanTimeout { get; set; }

        public event LaserEventHandler GoodReadEvent;

        public Laser()
        {
            lock (Lines)
            {
                if (Reader == null)
                {
                    Reader = new Thread(ReadInput) { IsBackground = true };
                    Reader.Start();
                }
            }
            Poll.Interval = 50;
            Poll.Tick += Poll_Tick;
            Poll.Start();
        }

        static void ReadInput()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                lock (Lines) Lines.Enqueue(line);
            }
        }

        // Runs on the UI thread, so subscribers may set controls directly.
        void Poll_Tick(object sender, EventArgs e)
        {
            string line;
            lock (Lines)
            {
                if (Lines.Count == 0) return;
                line = Lines.Dequeue();
            }
            line = line.Trim();
            if (!ScannerEnabled || line.Length == 0) return;

            int space = line.IndexOf(' ');
            BarcodeTypeAsText = (space < 0 ? "Unknown" : line.Substring(0, space)) + "\0";
            BarcodeDataAsText = space < 0 ? line : line.Substring(space + 1).Trim();
            if (GoodReadEvent != null) GoodReadEvent(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Poll.Dispose();
            base.Dispose(disposing);
        }
    }
}
