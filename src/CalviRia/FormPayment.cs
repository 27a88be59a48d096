/*
 * Handles payment of the shared sales transaction: the user splits the amount across methods of
 * payment, can apply a discount, and commits. On load the form wipes any tender and discount
 * already on the transaction, lists the methods from the MOP file and shows the totals. Enter on a
 * row asks for an amount, records it on the transaction, then refreshes the list and labels; once
 * the balance is zero or less the user is offered a commit that closes with OK. Escape or X closes
 * with Cancel after a confirmation, and F1 or the button runs the discount flow.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using KBDStatusLabelLib;

namespace CalviRia
{
	public partial class FormPayment : System.Windows.Forms.Form
	{
		/// <summary>
		/// A new instance is made on each list fill and closed before FillMOPListFromMOPFile
		/// returns, on every path after a successful Open.
		/// </summary>
		MOPFile TheMOPFile;
        //
        // Global current sales transaction
        //
        SalesTransaction CurrSalesTxn;

        /// <summary>
        /// When false, records named "Account" are left out of the method list.
        /// </summary>
        bool FAccountMOPAllowed;

        //
        // FormStates - tell the state of the form
        //
		private enum FormStates 
		{
			/// <summary>
			/// The only state, and the one case DoFormState handles.
			/// </summary>
			ClearAll 
		}

		/// <summary>
		/// The ref argument is only read and stored; the caller's variable is never reassigned.
		/// </summary>
		public FormPayment(ref SalesTransaction SalesTxn, bool AccountMOPAllowed)
		{
			InitializeComponent();

			CurrSalesTxn = SalesTxn;
            FAccountMOPAllowed = AccountMOPAllowed;
            
		}

        private void buttonClose_Click(object sender, System.EventArgs e)
		{
            if (PaymentFormCanClose())
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
		}

		private void FormPayment_Load(object sender, System.EventArgs e)
		{
			// The status label is started here and stopped in Closed; the discount flow also stops
			// it and restarts it on each exit.
			this.kbdStatusLabel1.AlphaModeOff();
			this.kbdStatusLabel1.Start();

			// Because ClearAll runs on every load, tender and discount left on the transaction
			// from earlier are discarded when the form opens.
			DoFormState(FormStates.ClearAll);
		}

		private void FormPayment_Closed(object sender, System.EventArgs e)
		{
			this.kbdStatusLabel1.Stop();
		}

		#region Code

        private void DoFormState(FormStates State)
        {
            switch (State)
            {
                case FormStates.ClearAll:
                    this.CurrSalesTxn.DeleteAllTxnMOPRecs();
                    this.CurrSalesTxn.ClearDiscount();

                    this.FillMOPListFromMOPFile();
                    DisplayTotals();
                    break;
            }
        }

        private bool PaymentFormCanClose()
        {
            // Confirmation is only asked when something was entered (any tender above zero or a
            // non-zero discount); on Yes the tender and discount are wiped so the caller gets the
            // transaction back without them.
            if (this.CurrSalesTxn.GetTotalTenderedDub() > 0 || this.CurrSalesTxn.GetDiscountDub() != 0)
            {
                if (MessageBox.Show("Cancel this payment?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return false;
                }
                this.CurrSalesTxn.DeleteAllTxnMOPRecs();
                this.CurrSalesTxn.ClearDiscount();
            }
            return true;
        }

        public bool FillMOPListFromMOPFile()
        {
            this.TheMOPFile = new MOPFile("\\Backup\\BLData\\V11_DownloadMOP.txt");
            // If Open fails this returns false with no message and leaves the list untouched.
            if (!TheMOPFile.Open()) return false;

            this.listViewMOPs.Items.Clear();

            // An empty file closes the file, shows an error and leaves the list empty.
            if (!TheMOPFile.ReadFirstRecord())
            {
                if (this.TheMOPFile != null)
                    this.TheMOPFile.Close();

                MessageBox.Show("No methods of payment on file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            do
            {
                // Exact, case-sensitive match; the continue in a do-while jumps to the
                // ReadNextRecord condition, so the next record is still read.
                if (this.TheMOPFile.CurrMOPRec.Name == "Account")
                {
                    if (false == this.FAccountMOPAllowed)
                        continue;
                }

                // Sub-items: 0 name, 1 blank tendered column, 2 SeqNb, 3 Rounding; only the first
                // two have columns, so 2 and 3 are hidden data, and 3 is later parsed with
                // Convert.ToInt32.
                ListViewItem LVItem = new ListViewItem();
                LVItem.Text = this.TheMOPFile.CurrMOPRec.Name;
                LVItem.SubItems.Add("");
                LVItem.SubItems.Add(this.TheMOPFile.CurrMOPRec.SeqNb.ToString());
                LVItem.SubItems.Add(this.TheMOPFile.CurrMOPRec.Rounding.ToString());
                this.listViewMOPs.Items.Add(LVItem);
            }

            while (this.TheMOPFile.ReadNextRecord());

            if (this.listViewMOPs.Items.Count > 0)
            {
                // Preselecting the first row lets Enter work at once without touching the list.
                this.listViewMOPs.Items[0].Selected = true;
                this.listViewMOPs.Items[0].Focused = true;
            }

            if (this.TheMOPFile != null)
                this.TheMOPFile.Close();

            return true;
        }

        private void DisplayTotals()
        {
            this.labelSubtotal.Text = this.CurrSalesTxn.GetSubTotalStr(true);
            this.labelDiscount.Text = this.CurrSalesTxn.GetDiscountStr(true);
            this.labelRounding.Text = this.CurrSalesTxn.GetRoundingStr(true);
            this.labelTotal.Text = this.CurrSalesTxn.GetTotalStr(true);
            this.labelTendered.Text = this.CurrSalesTxn.GetTenderedStr(true);
            // Passes 0.00 here, whereas the Enter handler passes the amount already tendered by
            // the selected method.
            this.labelBalance.Text = this.CurrSalesTxn.GetBalanceStr(true,0.00);
        }
        #endregion events


        private void FormPayment_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees Escape and F1 before the list does.
            if (e.KeyCode == Keys.Escape)
            {
                if (PaymentFormCanClose())
                {
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                }
                else { return; }
            }
            else if (e.KeyCode == Keys.F1)
            {
                // KeyEventArgs is passed as plain EventArgs to the click handler.
                BtnDiscount_Click(sender, e);
            }
        }

        private void listViewMOPs_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                int ItemIndex;
                ListView.SelectedIndexCollection LVSelectedIndices = this.listViewMOPs.SelectedIndices;
                // Only the first selected index is used.
                if (LVSelectedIndices.Count == 0)
                {
                    MessageBox.Show("No MOP Selected", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                else
                {
                    ItemIndex = LVSelectedIndices[0];
                }

                // The transaction decides; the message assumes the refusal concerns "Account".
                if (false == this.CurrSalesTxn.CanUseThisMOP(this.listViewMOPs.Items[ItemIndex].Text.Trim()))
                {
                    MessageBox.Show("'Account' cannot be combined with other methods of payment", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    return;
                }
                // This amount feeds both the balance shown in the prompt and the preloaded value,
                // so the default reflects what this method already covers.
                double PaidAlready = this.CurrSalesTxn.GetTenderedAmountByMOPName(this.listViewMOPs.Items[ItemIndex].Text.Trim());

                RenroVik.FormGetNumber FormGetNb = new RenroVik.FormGetNumber();
                FormGetNb.Message = "\r\nBalance: " + this.CurrSalesTxn.GetBalanceStr(true, PaidAlready) + "\r\n\r\n" + this.listViewMOPs.Items[ItemIndex].Text.Trim() + "\r\nPaying:";
                FormGetNb.NumDecimalPlaces = 2;
                FormGetNb.TheDoubleValue = this.CurrSalesTxn.GetBalanceDub(PaidAlready);

                // Cancel leaves the transaction unchanged.
                if (FormGetNb.ShowDialog() == DialogResult.Cancel)
                {
                    FormGetNb.Dispose();
                    return;
                }

                double NumericString = FormGetNb.TheDoubleValue;
                FormGetNb.Dispose();

                // The name is passed untrimmed here although the lookups above trim it;
                // SubItems[3] must parse as an integer or Convert.ToInt32 throws.
                this.CurrSalesTxn.AddOrUpdateMOPRecord(this.listViewMOPs.Items[ItemIndex].Text, Convert.ToInt32(this.listViewMOPs.Items[ItemIndex].SubItems[3].Text), NumericString);

                // The list is rebuilt by the transaction from the methods it holds, so later Enter
                // presses act on those rows.
                this.CurrSalesTxn.FillMOPListViewWithMOPsUsed(ref this.listViewMOPs);
                this.DisplayTotals();

                // Commit is offered at a balance of zero or less, for example after tendering
                // 12.00 against a total of 10.00; answering No keeps the tender and the form open.
                if (this.CurrSalesTxn.GetBalanceDub(0) <= 0)
                {
                    RenroVik.FormQuestion FormDispPaymt = new RenroVik.FormQuestion("\r\n\r\nCommit Transaction?\r\n\r\nCash Change " + CurrSalesTxn.GetChangeStr(true));
                    if (FormDispPaymt.ShowDialog() == DialogResult.No)
                    {
                        FormDispPaymt.Dispose();
                        return;
                    }
                    else
                    {
                        FormDispPaymt.Dispose();
                        // OK with tender still on the transaction is what the caller receives as a
                        // committed payment.
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
            }
        }

        private void BtnDiscount_Click(object sender, EventArgs e)
        {
            RenroVik.FormMenuDiscount FormMD;
            Defines.DiscountType NbType = Defines.DiscountType.DiscountAmount;
            double NumericString = 0.00;
            string errMsg = "";
            string DiscAmountOrPctString = "";

            // The label stays stopped while the discount dialogs are shown.
            this.kbdStatusLabel1.Stop();

            FormMD = new RenroVik.FormMenuDiscount("\r\nTotal: " + this.CurrSalesTxn.GetTotalStr(true));
            if (FormMD.ShowDialog() == DialogResult.Cancel)
            {
                FormMD.Dispose();
                this.kbdStatusLabel1.AlphaModeOff();
                this.kbdStatusLabel1.Start();
                return;
            }
            NbType = FormMD.MenuOption;
            FormMD.Dispose();

            // A type outside these three leaves the prompt empty.
            switch (NbType)
            {
                case Defines.DiscountType.DiscountAmount:
                    DiscAmountOrPctString = "\r\nSubtotal: " + this.CurrSalesTxn.GetSubTotalStr(true) + "\r\n\r\nEnter the discount amount:";
                    break;
                case Defines.DiscountType.NewTotal:
                    DiscAmountOrPctString = "\r\nSubtotal: " + this.CurrSalesTxn.GetSubTotalStr(true) + "\r\n\r\nEnter the new total amount:";
                    break;
                case Defines.DiscountType.DiscountPercent:
                    DiscAmountOrPctString = "\r\nSubtotal: " + this.CurrSalesTxn.GetSubTotalStr(true) + "\r\n\r\nEnter the discount percentage:";
                    break;
            }

            RenroVik.FormGetNumber FormGetNb = new RenroVik.FormGetNumber();
            FormGetNb.Message = DiscAmountOrPctString;
            FormGetNb.TheDoubleValue = 0.00;
            FormGetNb.NumDecimalPlaces = 2;

            if (FormGetNb.ShowDialog() == DialogResult.Cancel)
            {
                FormGetNb.Dispose();
                this.kbdStatusLabel1.AlphaModeOff();
                this.kbdStatusLabel1.Start();
                return;
            }

            NumericString = FormGetNb.TheDoubleValue;
            FormGetNb.Dispose();


            // On failure the totals are not refreshed and errMsg from ApplyDiscount is shown.
            if (this.CurrSalesTxn.ApplyDiscount(NbType, NumericString, out errMsg))
            {
                this.DisplayTotals();
            }
            else
            {
                MessageBox.Show(errMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }

            this.kbdStatusLabel1.AlphaModeOff();
            this.kbdStatusLabel1.Start();
        }
	}
}
