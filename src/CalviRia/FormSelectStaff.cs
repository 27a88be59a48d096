/*
 * Lists the staff file so that a staff member can be picked by name. Enter or OK closes with
 * DialogResult.OK and the chosen member's barcode in StaffBarcode; Esc or X cancels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalviRia
{
    /// <summary>
    /// Reads the staff file once, on Load, and hands the choice back only through StaffBarcode,
    /// which is filled in just before an OK result.
    /// </summary>
    public class FormSelectStaff : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.ListView listViewStaff;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderBarcode;
        private System.Windows.Forms.Button btnOK;

        /// <summary>
        /// Stays empty unless a row was taken with Enter or OK, so a cancelled dialog leaves an
        /// empty barcode.
        /// </summary>
        private string FStaffBarcode = "";

        public string StaffBarcode
        {
            get { return FStaffBarcode; }
        }

        public FormSelectStaff()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.kbdStatusLabel1 = new KBDStatusLabelLib.KBDStatusLabel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelMessage = new System.Windows.Forms.Label();
            this.listViewStaff = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBarcode = new System.Windows.Forms.ColumnHeader();
            this.btnOK = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Highlight;
            this.panel1.Controls.Add(this.kbdStatusLabel1);
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Controls.Add(this.labelTitle);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 24);
            // 
            // kbdStatusLabel1
            // 
            this.kbdStatusLabel1.BackColor = System.Drawing.Color.White;
            this.kbdStatusLabel1.Location = new System.Drawing.Point(179, 3);
            this.kbdStatusLabel1.Name = "kbdStatusLabel1";
            this.kbdStatusLabel1.Size = new System.Drawing.Size(36, 17);
            this.kbdStatusLabel1.TerminalType = KBDStatusLabelLib.TerminalTypes.ForDatalogic;
            this.kbdStatusLabel1.Text = " xxx";
            this.kbdStatusLabel1.TimerIntervalMS = 300;
            // 
            // buttonClose
            // 
            this.buttonClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.buttonClose.Location = new System.Drawing.Point(217, 2);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(21, 20);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.TabStop = false;
            this.buttonClose.Text = "X";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.labelTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelTitle.Location = new System.Drawing.Point(4, 4);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(170, 16);
            this.labelTitle.Text = "Select Staff";
            // 
            // labelMessage
            // 
            this.labelMessage.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelMessage.Location = new System.Drawing.Point(3, 28);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(234, 36);
            this.labelMessage.Text = "Select a staff member:";
            // 
            // listViewStaff
            // 
            this.listViewStaff.Columns.Add(this.columnHeaderName);
            this.listViewStaff.Columns.Add(this.columnHeaderBarcode);
            this.listViewStaff.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.listViewStaff.FullRowSelect = true;
            this.listViewStaff.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewStaff.Location = new System.Drawing.Point(3, 66);
            this.listViewStaff.Name = "listViewStaff";
            this.listViewStaff.Size = new System.Drawing.Size(234, 222);
            this.listViewStaff.TabIndex = 0;
            this.listViewStaff.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 160;
            // 
            // columnHeaderBarcode
            // 
            this.columnHeaderBarcode.Text = "Barcode";
            this.columnHeaderBarcode.Width = 70;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(164, 290);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(73, 27);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Ent OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FormSelectStaff
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.listViewStaff);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectStaff";
            this.Text = "Select Staff";
            this.Load += new System.EventHandler(this.FormSelectStaff_Load);
            this.Closed += new System.EventHandler(this.FormSelectStaff_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSelectStaff_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void FormSelectStaff_Load(object sender, EventArgs e)
        {
            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();

            StaffFile TheStaffFile = new StaffFile(Defines.StaffFilename);
            // If the staff file does not open, the list stays empty and no message is shown.
            if (TheStaffFile.Open())
            {
                if (TheStaffFile.ReadFirstRecord())
                {
                    // ReadFirstRecord loads the first record into CurrStaffRec and each
                    // ReadNextRecord loads the next, so the do-while adds each record once and
                    // stops when a read fails.
                    do
                    {
                        ListViewItem LVI = new ListViewItem(TheStaffFile.CurrStaffRec.GivenNames + ' ' + TheStaffFile.CurrStaffRec.Surname);
                        // Trimmed because this column's text is what StaffBarcode later returns.
                        LVI.SubItems.Add(TheStaffFile.CurrStaffRec.Barcode.Trim());
                        listViewStaff.Items.Add(LVI);
                    } while (TheStaffFile.ReadNextRecord());
                }
                TheStaffFile.Close();
            }

            if (listViewStaff.Items.Count > 0)
            {
                listViewStaff.Items[0].Selected = true;
                listViewStaff.Items[0].Focused = true;
            }
            listViewStaff.Focus();
        }

        private void SelectItemAndReturn()
        {
            // On an empty list Enter and OK do nothing and the form stays open; only Esc or X
            // leaves it.
            if (listViewStaff.SelectedItems.Count == 0)
            {
                return;
            }
            // SubItems[1] is the barcode column added in Load, not the name.
            FStaffBarcode = listViewStaff.SelectedItems[0].SubItems[1].Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SelectItemAndReturn();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Set explicitly so the caller sees Cancel whether X or Esc was used.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void FormSelectStaff_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Marking Enter handled stops it from going on to the focused list view, since
                // KeyPreview lets the form see it first.
                e.Handled = true;
                SelectItemAndReturn();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        /// The status label started in Load is stopped here when the form closes.
        /// </summary>
        private void FormSelectStaff_Closed(object sender, EventArgs e)
        {
            kbdStatusLabel1.Stop();
        }
    }
}
