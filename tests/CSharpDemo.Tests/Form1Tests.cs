using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using AxCSDEFTLib;
using Xunit;

namespace CSharpDemo.Tests
{
	// Every test opens Form1 as Main does and works it through its own controls.
	public class Form1Tests
	{
		private static Form1 Open()
		{
			Form1 form = new Form1();
			form.Show();
			return form;
		}

		private static Control Get(Form1 form, string name)
		{
			// Searches nested containers as well; a name that matches nothing leaves an empty
			// array, so indexing it throws IndexOutOfRangeException.
			return form.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Only the named box is set, and the other boxes keep their earlier text, which the refund
		/// test relies on.
		/// </summary>
		private static void DoTxn(Form1 form, string amountBox, string amount)
		{
			Get(form, amountBox).Text = amount;
			((Button)Get(form, "btnDoTxn")).PerformClick();
		}

		private static void AssertPurchaseChosen(Form1 form, bool purchase)
		{
			Assert.Equal(purchase, ((RadioButton)Get(form, "rbPurchaseCash")).Checked);
			foreach (string name in new string[] { "txtAmtPurchase", "lblAmtPurchase", "txtAmtCashout", "lblAmtCashout" })
				Assert.Equal(purchase, Get(form, name).Enabled);
			Assert.Equal(!purchase, Get(form, "txtAmtRefund").Enabled);
			Assert.Equal(!purchase, Get(form, "lblAmtRefund").Enabled);
		}

		[Fact]
		public void TransactionTypeSwapsTheAmountFields()
		{
			using (Form1 form = Open())
			{
				AssertPurchaseChosen(form, true);
				((RadioButton)Get(form, "rbRefund")).Checked = true;
				AssertPurchaseChosen(form, false);
				((RadioButton)Get(form, "rbPurchaseCash")).Checked = true;
				AssertPurchaseChosen(form, true);
			}
		}

		[Fact]
		public void PurchaseWithCashoutIsApprovedAndItsReceiptsShown()
		{
			using (Form1 form = Open())
			{
				Get(form, "txtAmtCashout").Text = "0.50";
				DoTxn(form, "txtAmtPurchase", "1.08");

				Assert.Equal("TRUE", Get(form, "txtRespSuccess").Text);
				Assert.Equal("00", Get(form, "txtRespCode").Text);
				Assert.Equal("APPROVED", Get(form, "txtRespText").Text);
				string receipts = Get(form, "txtReceipts").Text;
				foreach (string part in new string[] { "Merchant Receipt", "Customer Receipt", "1.08", "0.50", "1.58" })
					Assert.Contains(part, receipts);

				// Under a locale with a decimal comma the same amount reaches the terminal.
				CultureInfo culture = CultureInfo.CurrentCulture;
				// Under de-DE the text "1.08" must still become 1.08m, so the form must not parse
				// it with the current culture; the finally block restores the culture so later
				// tests are unaffected.
				CultureInfo.CurrentCulture = new CultureInfo("de-DE");
				try
				{
					DoTxn(form, "txtAmtPurchase", "1.08");
					Assert.Equal(1.08m, ((AxCsdEft)Get(form, "axCsdEft")).AmtPurchase);
				}
				finally
				{
					CultureInfo.CurrentCulture = culture;
				}
			}
		}

		[Fact]
		public void RefundUsesOnlyTheRefundAmount()
		{
			using (Form1 form = Open())
			{
				// Cashout stays at 0.50 while refunding, and the assertions below prove it never
				// reaches the receipt.
				Get(form, "txtAmtCashout").Text = "0.50";
				((RadioButton)Get(form, "rbRefund")).Checked = true;
				DoTxn(form, "txtAmtRefund", "2.25");

				Assert.Equal("TRUE", Get(form, "txtRespSuccess").Text);
				string receipts = Get(form, "txtReceipts").Text;
				Assert.Contains("REFUND", receipts);
				Assert.Contains("2.25", receipts);
				Assert.DoesNotContain("1.08", receipts);
				Assert.DoesNotContain("0.50", receipts);
			}
		}

		[Fact]
		public void DeclineIsShownInRedAndOverwrittenByTheNextResult()
		{
			using (Form1 form = Open())
			{
				DoTxn(form, "txtAmtPurchase", "0.00");
				Assert.Equal("FALSE", Get(form, "txtRespSuccess").Text);
				Assert.Equal(Color.Red, Get(form, "txtRespSuccess").BackColor);
				Assert.Equal("13", Get(form, "txtRespCode").Text);
				Assert.Equal("INVALID AMOUNT", Get(form, "txtRespText").Text);
				string declined = Get(form, "txtReceipts").Text;

				DoTxn(form, "txtAmtPurchase", "1.08");
				Assert.Equal("TRUE", Get(form, "txtRespSuccess").Text);
				Assert.Equal(Color.LimeGreen, Get(form, "txtRespSuccess").BackColor);
				Assert.Equal("APPROVED", Get(form, "txtRespText").Text);
				// The receipts box accumulates: the approved receipts are appended after the
				// declined ones instead of replacing them.
				Assert.StartsWith(declined, Get(form, "txtReceipts").Text);
				Assert.NotEqual(declined, Get(form, "txtReceipts").Text);
			}
		}

		// Clicks Do Txn and closes the message box that a bad amount raises; returns how many were shown.
		private static int DoTxnClosingMessages(Form1 form, string amountBox, string amount)
		{
			int shown = 0;
			// A Windows Forms timer ticks only while a message loop runs; the modal message box
			// runs one, so the tick can close it.
			Timer closer = new Timer();
			closer.Interval = 50;
			closer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
					if (open != form)
					{
						shown++;
						open.Close();
						// Closing a form changes Application.OpenForms, so enumeration stops after
						// one close.
						break;
					}
			};
			closer.Start();
			try
			{
				DoTxn(form, amountBox, amount);
			}
			finally
			{
				// Disposing the timer stops it, so it cannot close forms opened by later tests.
				closer.Dispose();
			}
			return shown;
		}

		[Fact]
		public void BadAmountIsReportedBeforeTheTransaction()
		{
			using (Form1 form = Open())
			{
				// The last case is 10^30, which is beyond decimal's maximum of about 7.9 × 10^28.
				foreach (string amount in new string[] { "", "abc", "1,08", "1" + new string('0', 30) })
				{
					Assert.Equal(1, DoTxnClosingMessages(form, "txtAmtPurchase", amount));
					// Empty result and receipts boxes show that no transaction ran.
					Assert.Equal("", Get(form, "txtRespSuccess").Text);
					Assert.Equal("", Get(form, "txtReceipts").Text);
				}
			}
		}

		[Fact]
		public void ReceiptHeadingsFollowTheReceiptType()
		{
			using (Form1 form = Open())
			{
				MethodInfo handler = typeof(Form1).GetMethod("axCsdEft_PrintReceiptEvent", BindingFlags.NonPublic | BindingFlags.Instance);
				string[,] cases = { { "S", "Settlement Receipt\r\n" }, { "L", "Logon Receipt\r\n" },
					{ "A", "Audit Receipt\r\n" }, { "X", "Unknown Receipt\r\n" }, { "", "" } };
				for (int i = 0; i < cases.GetLength(0); i++)
				{
					string before = Get(form, "txtReceipts").Text;
					handler.Invoke(form, new object[] { null, new _DCsdEftEvents_PrintReceiptEventEvent(cases[i, 0]) });
					Assert.Equal(before + cases[i, 1], Get(form, "txtReceipts").Text);
				}
			}
		}
	}
}
