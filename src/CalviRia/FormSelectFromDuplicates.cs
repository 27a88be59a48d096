/*
 * Lists the item-list records that share one barcode, from the first match to the last that
 * JointPLUFile.CheckForDuplicates found, and leaves the chosen one as the current record through
 * ReadMainPLUFileRecord. Enter or OK takes the selected row; Esc or X takes the first match, so
 * the caller, which ignores the result, always finds a valid current record.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalviRia
{
    /// <summary>
    /// Shows one row per record in the matching range, each tagged with its record number, and on
    /// closing leaves ItemJointPLUFile positioned on the chosen record or the first one.
    /// </summary>
    public class FormSelectFromDuplicates : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private KBDStatusLabelLib.KBDStatusLabel kbdStatusLabel1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.ListView listViewItems;
        private System.Windows.Forms.ColumnHeader columnHeaderDescription;
        private System.Windows.Forms.ColumnHeader columnHeaderSell;
        private System.Windows.Forms.Button btnOK;

        /// <summary>
        /// Shared with the caller: every ReadMainPLUFileRecord call here moves the caller's current
        /// record, which is how the choice is handed back.
        /// </summary>
        private JointPLUFile ItemJointPLUFile;

        public FormSelectFromDuplicates(JointPLUFile TheItemJointPLUFile)
        {
            InitializeComponent();

            ItemJointPLUFile = TheItemJointPLUFile;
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
            this.listViewItems = new System.Windows.Forms.ListView();
            this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSell = new System.Windows.Forms.ColumnHeader();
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
            this.labelTitle.Text = "Select Item";
            // 
            // labelMessage
            // 
            this.labelMessage.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelMessage.Location = new System.Drawing.Point(3, 28);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(234, 36);
            this.labelMessage.Text = "This barcode is on several items. Select one:";
            // 
            // listViewItems
            // 
            this.listViewItems.Columns.Add(this.columnHeaderDescription);
            this.listViewItems.Columns.Add(this.columnHeaderSell);
            this.listViewItems.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.listViewItems.FullRowSelect = true;
            this.listViewItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewItems.Location = new System.Drawing.Point(3, 66);
            this.listViewItems.Name = "listViewItems";
            this.listViewItems.Size = new System.Drawing.Size(234, 222);
            this.listViewItems.TabIndex = 0;
            this.listViewItems.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderDescription
            // 
            this.columnHeaderDescription.Text = "Description";
            this.columnHeaderDescription.Width = 160;
            // 
            // columnHeaderSell
            // 
            this.columnHeaderSell.Text = "Sell";
            this.columnHeaderSell.Width = 70;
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
            // FormSelectFromDuplicates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.listViewItems);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectFromDuplicates";
            this.Text = "Select Item";
            this.Load += new System.EventHandler(this.FormSelectFromDuplicates_Load);
            this.Closed += new System.EventHandler(this.FormSelectFromDuplicates_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSelectFromDuplicates_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void FormSelectFromDuplicates_Load(object sender, EventArgs e)
        {
            kbdStatusLabel1.AlphaModeOff();
            kbdStatusLabel1.Start();

            long FirstRecNo = ItemJointPLUFile.GetMainPluFileFirstMatchRecNo();
            long LastRecNo = ItemJointPLUFile.GetMainPluFileLastMatchRecNo();
            // The range is inclusive, so a first of 12 and a last of 14 give three rows tagged 12,
            // 13 and 14; a last below the first gives no rows.
            for (long RecNo = FirstRecNo; RecNo <= LastRecNo; RecNo++)
            {
                // A failed read ends the list early, so the rows stay in record order with no
                // gaps.
                if (!ItemJointPLUFile.ReadMainPLUFileRecord(RecNo)) break;
                ListViewItem LVI = new ListViewItem(ItemJointPLUFile.GetDescString());
                LVI.SubItems.Add(ItemJointPLUFile.GetSalePriceIncString(true));
                // The record number is stored boxed as a long, which is the type the cast in
                // SelectItemAndReturn unboxes.
                LVI.Tag = RecNo;
                listViewItems.Items.Add(LVI);
            }
            // Until a choice is made the first match is the current record.
            ItemJointPLUFile.ReadMainPLUFileRecord(FirstRecNo);

            // Selecting and focusing the first row lets Enter take it without the cursor being
            // moved first.
            if (listViewItems.Items.Count > 0)
            {
                listViewItems.Items[0].Selected = true;
                listViewItems.Items[0].Focused = true;
            }
            listViewItems.Focus();
        }

        private void SelectItemAndReturn()
        {
            // With no row selected, the current record stays the first match that Load read, and
            // the form still closes with OK.
            if (listViewItems.SelectedItems.Count > 0)
            {
                ItemJointPLUFile.ReadMainPLUFileRecord((long)listViewItems.SelectedItems[0].Tag);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SelectItemAndReturn();
        }

        /// <summary>
        /// Closes without setting DialogResult; the current record is still the one Load read last,
        /// the first match.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormSelectFromDuplicates_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // KeyPreview is set, so the form sees Enter first; marking it handled keeps the
                // key from also going on to the list view.
                e.Handled = true;
                SelectItemAndReturn();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void FormSelectFromDuplicates_Closed(object sender, EventArgs e)
        {
            kbdStatusLabel1.Stop();
        }
    }
}
