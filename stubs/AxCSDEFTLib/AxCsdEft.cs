// Stand-in for the ActiveX EFT control (AxCSDEFTLib.AxCsdEft) and the card terminal behind it,
// neither of which can run here: it works out the response and the receipt from the values set
// on it, and raises the control's events on the caller's thread.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxCSDEFTLib
{
	public delegate void _DCsdEftEvents_PrintReceiptEventEventHandler(object sender, _DCsdEftEvents_PrintReceiptEventEvent e);

	public class _DCsdEftEvents_PrintReceiptEventEvent
	{
		public string receiptType;

		public _DCsdEftEvents_PrintReceiptEventEvent(string receiptType)
		{
			this.receiptType = receiptType;
		}
	}

	public class AxCsdEft : Control, ISupportInitialize
	{
		public AxHost.State OcxState;
		// There is no printer: the receipt is handed to the form through PrintReceiptEvent.
		public bool CutReceipt;
		public bool ReceiptAutoPrint;
		public string TxnRef;
		public string TxnType;
		public decimal AmtPurchase;
		public decimal AmtCash;
		public bool Success;
		public string ResponseCode;
		public string ResponseText;
		public string Receipt;

		public event EventHandler TransactionEvent;
		public event _DCsdEftEvents_PrintReceiptEventEventHandler PrintReceiptEvent;

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void DoTransaction()
		{
			// A refund's amount is in AmtPurchase; AmtCash is left over from the last purchase.
			bool refund = (TxnType == "R");
			decimal amount = refund ? AmtPurchase : AmtPurchase + AmtCash;

			Success = amount > 0 && AmtPurchase >= 0 && (refund || AmtCash >= 0);
			ResponseCode = Success ? "00" : "13";
			ResponseText = Success ? "APPROVED" : "INVALID AMOUNT";

			Receipt = "REF " + TxnRef + "\r\n" + (refund ? "REFUND" : "PURCHASE")
				+ "\r\nAMOUNT   " + AmtPurchase.ToString("0.00") + "\r\n";
			if (!refund)
				Receipt += "CASHOUT  " + AmtCash.ToString("0.00") + "\r\nTOTAL    " + amount.ToString("0.00") + "\r\n";
			Receipt += ResponseText;

			PrintReceipt("M");
			PrintReceipt("C");

			if (TransactionEvent != null)
				TransactionEvent(this, EventArgs.Empty);
		}

		// A heading of the given type, then the receipt text in Receipt as type "R".
		private void PrintReceipt(string type)
		{
			if (PrintReceiptEvent == null)
				return;

			PrintReceiptEvent(this, new _DCsdEftEvents_PrintReceiptEventEvent(type));
			PrintReceiptEvent(this, new _DCsdEftEvents_PrintReceiptEventEvent("R"));
		}
	}
}
