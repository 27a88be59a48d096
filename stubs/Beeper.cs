/*
 * Stand-in for the terminal's beeper (datalogic.device), not the vendor's library: Beep sounds
 * the console bell.
 */
using System;
using System.ComponentModel;

namespace datalogic.device
{
    public class Beeper : Component
    {
        public int Frequency { get; set; }
        public int Time { get; set; }

        public void Beep(int frequency, int milliseconds)
        {
            Console.Write("\a");
        }
    }
}
