/*
 * A Windows Forms form that owns a serial port set to 38400 baud with XOn/XOff flow control and
 * writes text lines to a printer through it. Connect must succeed before SendString or SendList
 * are called. Connect and Disconnect show a warning box and return false on failure instead of
 * throwing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RenroVik
{
    public class SerialPrinter : Form  
    {
        private System.ComponentModel.IContainer components;
        private System.IO.Ports.SerialPort serialPort1;

        public SerialPrinter()
        {
            InitializeComponent();
        }

        public bool Connect()
        {
            try
            {
                serialPort1.Open();
                return true;
            }
            catch
            {
                MessageBox.Show("Failed to open printer serial port", "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
                return false;
            }
            
        }
        public bool Disconnect()
        {
            try
            {
                serialPort1.Close();
                return true;
            }
            catch
            {
                MessageBox.Show("Failed to close printer serial port", "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
                return false;
            }
          
       }

        public bool SendString(string StringToSend, bool AddCrLfToEnd)
        {
            string SendStr;

            // Only a line feed is appended, so "ABC" is sent as "ABC\n".
            if (AddCrLfToEnd)
                SendStr = StringToSend + "\n";
            else
                SendStr = StringToSend;

            // Write throws if the port is not open, so this method returns true whenever it
            // returns at all.
            this.serialPort1.Write(SendStr);
            return true;
        }

        public bool SendList(List<string> TheStringList)
        {
            for (int i = 0; i < TheStringList.Count; ++i)
            {
                // Every entry is sent with a line feed, in list order.
                if (!SendString(TheStringList[i], true))
                    return false;
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // The container owns serialPort1, so disposing the form also disposes the port.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.SuspendLayout();
            // 
            // serialPort1
            // 
            this.serialPort1.BaudRate = 38400;
            this.serialPort1.Handshake = System.IO.Ports.Handshake.XOnXOff;
            // 
            // SerialPrinter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(165, 80);
            this.Name = "SerialPrinter";
            this.Text = "PrivoDex";
            this.ResumeLayout(false);
        }

    }
}
