/*
 * Lets the user discover nearby Bluetooth devices with a datalogic Bluetooth component and pick
 * one from a list, returning its name and address. Load switches the radio on and Closing switches
 * it off. Search clears the list and starts discovery, after which the component's events report
 * the device count, each device and the end of the inquiry. Those events may arrive off the UI
 * thread, so their handlers go through helper methods that marshal list and progress-bar updates
 * with Invoke. OK or Enter splits the selected "name address" line into DeviceName and DeviceAddr,
 * while Cancel, the X button or Esc close the form without setting them.
 */
using System;
using System.Windows.Forms;

namespace RenroVik
{
    public class FormFindBluetoothDevice : Form
    {
        /// <summary>
        /// Set only by CheckResult when a selection parses, so after a cancel they keep whatever
        /// they held before, which is null on a fresh form.
        /// </summary>
        public string DeviceName;
        public string DeviceAddr;
        /// <summary>
        /// Set by Stop Search and cleared by each new search; btObject1_DeviceFound reads it to
        /// choose its return value to the component.
        /// </summary>
        bool stopSearch;

        /// <summary>
        /// Disposes the designer container, which btObject1 was constructed with, before disposing
        /// the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFindBluetoothDevice));
            this.BtnOK = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.buttonStopSearch = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.btObject1 = new datalogic.bluetooth.Bluetooth(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtnOK
            // 
            this.BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnOK.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.BtnOK.Location = new System.Drawing.Point(128, 285);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(109, 32);
            this.BtnOK.TabIndex = 5;
            this.BtnOK.Text = "Ent - OK";
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.BtnCancel.Location = new System.Drawing.Point(3, 285);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(109, 32);
            this.BtnCancel.TabIndex = 4;
            this.BtnCancel.Text = "Esc - Cancel";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.buttonClose.Location = new System.Drawing.Point(218, 2);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(21, 20);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.TabStop = false;
            this.buttonClose.Text = "X";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Highlight;
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Controls.Add(this.labelTitle);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 24);
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.labelTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelTitle.Location = new System.Drawing.Point(4, 4);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(201, 16);
            this.labelTitle.Text = "Find Bluetooth Device";
            // 
            // listBox1
            // 
            this.listBox1.Location = new System.Drawing.Point(16, 124);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(208, 98);
            this.listBox1.TabIndex = 21;
            // 
            // buttonStopSearch
            // 
            this.buttonStopSearch.Location = new System.Drawing.Point(128, 93);
            this.buttonStopSearch.Name = "buttonStopSearch";
            this.buttonStopSearch.Size = new System.Drawing.Size(96, 22);
            this.buttonStopSearch.TabIndex = 22;
            this.buttonStopSearch.Text = "Stop Search";
            this.buttonStopSearch.Click += new System.EventHandler(this.buttonStopSearch_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(16, 67);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(208, 20);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(16, 33);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 105);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 16);
            this.label2.Text = "Found devices";
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(64, 35);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(160, 24);
            this.buttonSearch.TabIndex = 23;
            this.buttonSearch.Text = "Search for Devices";
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // btObject1
            // 
            this.btObject1.DeviceFound += new datalogic.bluetooth.Bluetooth.BTDeviceFoundHandler(this.btObject1_DeviceFound);
            this.btObject1.InquiryEnd += new datalogic.bluetooth.Bluetooth.BTEventHandler(this.btObject1_InquiryEnd);
            this.btObject1.DevicesCountFound += new datalogic.bluetooth.Bluetooth.BTDevicesCountHandler(this.btObject1_DevicesCountFound);

            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(16, 232 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(208, 43);
            this.label1.Text = "Click on 'Search for Devices'. When it has finished searching, select the required one from the list and press ENTER";
            // 
            // FormFindBluetoothDevice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.buttonStopSearch);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonSearch);                       
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFindBluetoothDevice";
            this.Text = "Options";
            this.Load += new System.EventHandler(this.FormFindBluetoothDevice_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormFindBluetoothDevice_Closing);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormFindBluetoothDevice_KeyPress);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        
        public FormFindBluetoothDevice()
        {
            InitializeComponent();
        }

        //---------------------------------------------------------
        private bool CheckResult()
        {
            if (listBox1.SelectedItem == null)
            {
                MessageBox.Show("No Device Selected", "Error",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning,
                MessageBoxDefaultButton.Button1);
                return false;
            }
            // Items are the strings built in btObject1_DeviceFound: the device name, one space,
            // then the address as a decimal number.
            string SelectedDevice = listBox1.SelectedItem.ToString();
            
            if (SelectedDevice.Length < 8)
            {
                MessageBox.Show("Invalid device", "Error",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning,
                MessageBoxDefaultButton.Button1);
                return false;
            }

            int i;
            string deviceName;
            string deviceAddr;

            // Splitting at the last space lets names contain spaces: "Scan Gun 1234" gives i = 8,
            // name "Scan Gun" and address "1234". The test i < 1 rejects an item with no space
            // (-1) and one whose only space is first (0), which would leave an empty name.
            i = SelectedDevice.LastIndexOf(' ');
            if (i < 1)
            {
          
                MessageBox.Show("Invalid device", "Error",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning,
                MessageBoxDefaultButton.Button1);
                return false;
            }

            deviceAddr = SelectedDevice.Substring(i + 1, SelectedDevice.Length - i - 1);
            deviceName = SelectedDevice.Substring(0, i);

            // The fields are assigned only after every check passes, so a rejected selection never
            // overwrites them.
            DeviceName = deviceName;
            DeviceAddr = deviceAddr;
            return true;
        }

        //---------------------------------------------------------
        private void BtnOK_Click(object sender, EventArgs e)
        {
            // BtnOK's DialogResult is OK, so a failed check resets the form's result to None,
            // which keeps the dialog open for another choice.
            if (CheckResult())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else this.DialogResult = DialogResult.None;  
        }

        //---------------------------------------------------------
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// KeyPreview is on, so the form sees Enter and Esc before the focused control; setting
        /// Handled keeps the key from also being processed by that control.
        /// </summary>
        private void FormFindBluetoothDevice_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                if (CheckResult())
                {                  
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            // 27 is the Escape character code.
            if (e.KeyChar == (char)(27))
            {
                e.Handled = true;  
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }
      
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button BtnOK;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button buttonStopSearch;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonSearch;
        private datalogic.bluetooth.Bluetooth btObject1;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// The progress value is deviceIndex + 1, which matches the range set in
        /// btObject1_DevicesCountFound. The method returns true while stopSearch is clear and false
        /// once Stop Search has been pressed, and that value goes back to the component.
        /// </summary>
        private bool btObject1_DeviceFound(datalogic.bluetooth.Bluetooth sender,
            		uint deviceIndex, 
					string deviceName, 
					ulong deviceAddress)
        {
            upgradeProgress((int)deviceIndex + 1);
            addElementToList(deviceName + " " + deviceAddress);
            if (!stopSearch)
                return true;
            return false;
        }

        /// <summary>
        /// Fills the bar and re-enables Search for Devices, which buttonSearch_Click disabled when
        /// discovery started.
        /// </summary>
        private void btObject1_InquiryEnd(datalogic.bluetooth.Bluetooth sender)
        {
            upgradeProgressMax();
            EnableInquiryButton();

        }

        /// <summary>
        /// The range 0 to numDevices + 1 leaves room for a starting step, one step per device and a
        /// final step. With 3 devices the bar goes to 1 here, then to 1, 2 and 3 as devices with
        /// index 0, 1 and 2 arrive, and to 4 when the inquiry ends.
        /// </summary>
        private void btObject1_DevicesCountFound(datalogic.bluetooth.Bluetooth sender, uint numDevices)
        {
            SetupProgressBar(0, (int)numDevices + 1);
            upgradeProgress(1);
        }


        /// <summary>
        /// These delegate signatures let each UI helper below pass itself to Control.Invoke.
        /// </summary>
        private delegate void ProgressBarSetupParameterDelegate(int min, int max);
        private delegate void ProgressParameterDelegate(int value);
        private delegate void StringParameterDelegate(string value);
        private delegate void VoidParameterDelegate();

        /// <summary>
        /// Resets the state before discovery. The search button stays disabled until
        /// btObject1_InquiryEnd calls EnableInquiryButton.
        /// </summary>
        private void buttonSearch_Click(object sender, EventArgs e)
        {                        
                btObject1.ClearDiscoveredDevices();
                stopSearch = false;
                progressBar1.Value = 0;
                buttonSearch.Enabled = false;
                listBox1.Items.Clear();
                btObject1.StartDiscovery(true);
        }

        private void buttonStopSearch_Click(object sender, EventArgs e)
        {

            stopSearch = true;
        }

        /// <summary>
        /// Invoke runs the same method on the thread that owns the form and waits for it, so the
        /// else branch touches listBox1 only on the UI thread.
        /// </summary>
        public void addElementToList(string s)
        {
            if (this.InvokeRequired)
            {
                // Its on a different thread, so use Invoke.
                StringParameterDelegate function = new StringParameterDelegate(addElementToList);
                this.Invoke(function, new object[] { s });
            }
            else
            {
                listBox1.Items.Add( s );
            }
        }
        public void upgradeProgress(int value)
        {
            if (this.InvokeRequired)
            {
                // Its on a different thread, so use Invoke.
                ProgressParameterDelegate function = new ProgressParameterDelegate(upgradeProgress);
                this.Invoke(function, new object[] { value });
            }
            else
            {
                progressBar1.Value = value;
            }


        }
        /// <summary>
        /// The component handler calls this before upgradeProgress, so the value it then sets falls
        /// inside the new range.
        /// </summary>
        public void SetupProgressBar(int min, int max)
        {
            if (this.InvokeRequired)
            {
                ProgressBarSetupParameterDelegate function = new ProgressBarSetupParameterDelegate(SetupProgressBar);
                this.Invoke(function, new object[] {min, max });
            }
            else
            {
                progressBar1.Minimum = min;
                progressBar1.Maximum = max;
            }
        }
        public void EnableInquiryButton()
        {
            if (this.InvokeRequired)
            {
                VoidParameterDelegate function = new VoidParameterDelegate(EnableInquiryButton);
                this.Invoke(function, new object[] { });
            }
            else
            {
                buttonSearch.Enabled = true;
            }
        }

        public void EnablePanel()
        {
            if (this.InvokeRequired)
            {
                VoidParameterDelegate function = new VoidParameterDelegate(EnablePanel);
                this.Invoke(function, new object[] { });
            }
            else
            {
                panel1.Enabled = true;
            }
        }
        public void upgradeProgressMax()
        {
            if (this.InvokeRequired)
            {
                VoidParameterDelegate function = new VoidParameterDelegate(upgradeProgressMax);
                this.Invoke(function, new object[] { });

            }
            else
            {

                progressBar1.Value = progressBar1.Maximum;
            }
        }

        /// <summary>
        /// The radio is powered for the life of the dialog: it is switched on at Load and off in
        /// Closing, whichever button or key closes the form.
        /// </summary>
        private void FormFindBluetoothDevice_Load(object sender, EventArgs e)
        {
            btObject1.RadioOn();
        }

        private void FormFindBluetoothDevice_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            btObject1.RadioOff(); //power down the BT Radio
        }

    }
}
