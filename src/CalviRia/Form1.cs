using System;
using System.Windows.Forms;
using KBDStatusLabelLib;
using Microsoft.WindowsCE.Forms;
using datalogic.device2005;
using datalogic.datacapture;


using datalogic.bluetooth;
namespace CalviRia
{
    public delegate void GoodReadEventHandler(object o, GoodReadEventArgs e);

}


    [Flags]
    public enum FullScreenFlags
    {
        SwHide = 0x0,	// Hides the Taskbar.
        ShowTaskbar = 0x1,	// Shows the Taskbar.
        HideTaskbar = 0x2,	// Hides the Taskbar.
        ShowSipButton = 0x4,	// Shows the SIP flyout button.
        HideSipButton = 0x8,	// Hides the SIP flyout button.
        SwRestore = 0x9,	// Shows the Taskbar.
        ShowStartIcon = 0x10,	// Shows start icon.
        HideStartIcon = 0x20	// Hides start icon.
    }
