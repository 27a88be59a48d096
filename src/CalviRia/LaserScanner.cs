/*
 * Wraps the device's laser scanner in a hidden form and forwards each good read to subscribers.
 * The Laser component starts disabled with a 2500 ms scan timeout, so a caller must call Enable
 * before any reads arrive. Enable and Disable toggle the scanner, show a warning box if that
 * throws, and return whether it worked. Each GoodReadEvent from the laser is repackaged as a
 * GoodReadEventArgs carrying the scanner engine and raised through the GoodRead event.
 * GetScannerData is a ready-made handler that shows the barcode text.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using datalogic.bluetooth;
using datalogic.datacapture;

namespace CalviRia
{
	public class LaserScanner : System.Windows.Forms.Form
	{
        /// <summary> 
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.IContainer components;
		private datalogic.datacapture.Laser laser1;

		public LaserScanner()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
				laser1.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LaserScanner));
            this.laser1 = new datalogic.datacapture.Laser();
            this.SuspendLayout();
            // 
            // laser1
            // 
            this.laser1.ApplyDesignTimeConfiguration = false;
            this.laser1.Configuration = resources.GetString("laser1.Configuration");
            this.laser1.ScannerEnabled = false;
            this.laser1.ScanTimeout = 2500;
            this.laser1.GoodReadEvent += new datalogic.datacapture.ScannerEngine.LaserEventHandler(this.laser1_GoodReadEvent);
            // 
            // LaserScanner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(202, 149);
            this.Name = "LaserScanner";
            this.Text = "ElriRen";
            this.ResumeLayout(false);

        }
		#endregion

		public bool Enable()
		{
			try
			{
				laser1.ScannerEnabled = true;
				return true;
			}
			catch
			{
				MessageBox.Show("Failed to Enable Laser Scanner", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return false;
			}
		}

		public bool Disable()
		{
			try
			{
				laser1.ScannerEnabled = false;
				return true;
			}
			catch
			{
				MessageBox.Show("Failed to Disable Laser Scanner", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return false;
			}
		}

		/// <summary>
		/// Raised once per good read, after laser1_GoodReadEvent has wrapped the scanner engine;
		/// subscribers read the barcode from the args.
		/// </summary>
		public event GoodReadEventHandler GoodRead;
        protected virtual void OnGoodRead(GoodReadEventArgs e)
        {
			if (GoodRead != null)
				GoodRead(this, e);
		}

		/// <summary>
		/// Runs for every laser good read and turns the component's one-argument event into the
		/// standard sender-and-args form.
		/// </summary>
		private void laser1_GoodReadEvent(ScannerEngine sender)
		{
			GoodReadEventArgs eArg = new GoodReadEventArgs(sender);
			OnGoodRead(eArg);
		}
	}

	public class GoodReadEventArgs : System.EventArgs
	{
		/// <summary>
		/// The engine that produced the read, from which handlers take the barcode data.
		/// </summary>
		public readonly datalogic.datacapture.ScannerEngine TheScanner;

		public GoodReadEventArgs(datalogic.datacapture.ScannerEngine LaserScanner)
		{
			TheScanner = LaserScanner;
		} 
    }

	public delegate void GoodReadEventHandler(object sender, GoodReadEventArgs e);

	public class GetScannerData
	{
		/// <summary>
		/// Signature matches GoodReadEventHandler, so it can be attached directly to GoodRead.
		/// </summary>
		public void ScannerReadData(object sender, GoodReadEventArgs e)
		{
			MessageBox.Show(e.TheScanner.BarcodeDataAsText, "ElriRen", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}
	}
}
