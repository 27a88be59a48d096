/*
 * Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the Windows CE soft keyboard; this desktop
 * has a real keyboard, so it only keeps its Enabled state.
 */
namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        public bool Enabled { get; set; }
    }
}
