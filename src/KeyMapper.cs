/*
 * Maps a key to the terminal's special key when the program runs under a remote desktop (RD).
 * This program runs on the terminal itself, never under RD, so every key stays as it is.
 */
using System.Windows.Forms;

namespace RMStockMobileCE.Globals
{
    public static class KeyMapper
    {
        public static Keys CheckAndChangeKey(Keys TheKey)
        {
            return TheKey;
        }
    }
}
