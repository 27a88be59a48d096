/*
 * Stand-in for KBDStatusLabelLib, the terminal's keypad-mode status label; not the vendor's
 * library. A Label that shows whether the keypad is in alpha or numeric mode: AlphaModeOn/Off
 * switch the mode, Start/Stop run and stop the timer that refreshes the text.
 */
using System;
using System.Windows.Forms;

namespace KBDStatusLabelLib
{
    public enum TerminalTypes
    {
        None, Unknown, DEFAULT, NotUsed, ForDatalogic, CipherLab8001, tt700X, Intermec,
        ttSeries1AndRoadRunner, Falcon4410, PPT2700, Norand600, DLM8000, ProConnect
    }

    public class KBDStatusLabel : Label
    {
        readonly Timer RefreshTimer = new Timer();
        bool AlphaMode;

        public TerminalTypes TerminalType { get; set; }

        public int TimerIntervalMS
        {
            get { return RefreshTimer.Interval; }
            set { RefreshTimer.Interval = value; }
        }

        public KBDStatusLabel()
        {
            RefreshTimer.Tick += delegate { ShowMode(); };
        }

        public void AlphaModeOn() { AlphaMode = true; ShowMode(); }
        public void AlphaModeOff() { AlphaMode = false; ShowMode(); }
        public void Start() { RefreshTimer.Start(); }
        public void Stop() { RefreshTimer.Stop(); }

        void ShowMode()
        {
            Text = AlphaMode ? " ABC" : " 123";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) RefreshTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
