/*
 * A Windows Forms window that collects purchase, cashout or refund amounts, passes them to an
 * ActiveX control and shows what the control reports back. Clicking the button sets the control's
 * properties from the chosen amount boxes and calls DoTransaction. When the control raises
 * TransactionEvent, its Success, ResponseCode and ResponseText are copied into the result boxes.
 * PrintReceiptEvent appends receipt text to the receipts box. Both radio buttons share one
 * handler, which enables only the amount fields of the chosen type.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace CSharpDemo
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Carries the request in through its properties and the response back out; both of its
		/// events are wired in InitializeComponent.
		/// </summary>
		private AxCSDEFTLib.AxCsdEft axCsdEft;
		private System.Windows.Forms.TextBox txtAmtPurchase;
		private System.Windows.Forms.TextBox txtAmtCashout;
		private System.Windows.Forms.GroupBox grpTxnType;
		private System.Windows.Forms.RadioButton rbPurchaseCash;
		private System.Windows.Forms.RadioButton rbRefund;
		private System.Windows.Forms.TextBox txtAmtRefund;
		private System.Windows.Forms.TextBox txtReceipts;
		private System.Windows.Forms.Button btnDoTxn;
		private System.Windows.Forms.Label lblRespCode;
		private System.Windows.Forms.TextBox txtRespCode;
		private System.Windows.Forms.Label lblRespSuccess;
		private System.Windows.Forms.TextBox txtRespSuccess;
		private System.Windows.Forms.Label lblRespText;
		private System.Windows.Forms.TextBox txtRespText;
		private System.Windows.Forms.Label lblAmtPurchase;
		private System.Windows.Forms.Label lblAmtCashout;



		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblAmtRefund;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Form Designer support.
		/// Do not change the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( Form1 ) );
			this.axCsdEft = new AxCSDEFTLib.AxCsdEft();
			this.txtAmtPurchase = new System.Windows.Forms.TextBox();
			this.lblAmtPurchase = new System.Windows.Forms.Label();
			this.lblAmtCashout = new System.Windows.Forms.Label();
			this.txtAmtCashout = new System.Windows.Forms.TextBox();
			this.grpTxnType = new System.Windows.Forms.GroupBox();
			this.rbRefund = new System.Windows.Forms.RadioButton();
			this.rbPurchaseCash = new System.Windows.Forms.RadioButton();
			this.lblAmtRefund = new System.Windows.Forms.Label();
			this.txtAmtRefund = new System.Windows.Forms.TextBox();
			this.txtReceipts = new System.Windows.Forms.TextBox();
			this.btnDoTxn = new System.Windows.Forms.Button();
			this.lblRespCode = new System.Windows.Forms.Label();
			this.txtRespCode = new System.Windows.Forms.TextBox();
			this.lblRespSuccess = new System.Windows.Forms.Label();
			this.txtRespSuccess = new System.Windows.Forms.TextBox();
			this.lblRespText = new System.Windows.Forms.Label();
			this.txtRespText = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.axCsdEft)).BeginInit();
			this.grpTxnType.SuspendLayout();
			this.SuspendLayout();
			// 
			// axCsdEft
			// 
			this.axCsdEft.Enabled = true;
			this.axCsdEft.Location = new System.Drawing.Point(120, 184);
			this.axCsdEft.Name = "axCsdEft";
			this.axCsdEft.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axCsdEft.OcxState")));
			this.axCsdEft.Size = new System.Drawing.Size(32, 32);
			this.axCsdEft.TabIndex = 0;
			this.axCsdEft.TransactionEvent += new System.EventHandler(this.axCsdEft_TransactionEvent);
			this.axCsdEft.PrintReceiptEvent += new AxCSDEFTLib._DCsdEftEvents_PrintReceiptEventEventHandler(this.axCsdEft_PrintReceiptEvent);
			// 
			// txtAmtPurchase
			// 
			this.txtAmtPurchase.Location = new System.Drawing.Point(112, 96);
			this.txtAmtPurchase.Name = "txtAmtPurchase";
			this.txtAmtPurchase.Size = new System.Drawing.Size(88, 20);
			this.txtAmtPurchase.TabIndex = 1;
			this.txtAmtPurchase.Text = "1.08";
			// 
			// lblAmtPurchase
			// 
			this.lblAmtPurchase.Location = new System.Drawing.Point(8, 96);
			this.lblAmtPurchase.Name = "lblAmtPurchase";
			this.lblAmtPurchase.TabIndex = 2;
			this.lblAmtPurchase.Text = "Amount Purchase";
			// 
			// lblAmtCashout
			// 
			this.lblAmtCashout.Location = new System.Drawing.Point(8, 120);
			this.lblAmtCashout.Name = "lblAmtCashout";
			this.lblAmtCashout.TabIndex = 4;
			this.lblAmtCashout.Text = "Amount Cashout";
			// 
			// txtAmtCashout
			// 
			this.txtAmtCashout.Location = new System.Drawing.Point(112, 120);
			this.txtAmtCashout.Name = "txtAmtCashout";
			this.txtAmtCashout.Size = new System.Drawing.Size(88, 20);
			this.txtAmtCashout.TabIndex = 3;
			this.txtAmtCashout.Text = "0.00";
			// 
			// grpTxnType
			// 
			this.grpTxnType.Controls.Add(this.rbRefund);
			this.grpTxnType.Controls.Add(this.rbPurchaseCash);
			this.grpTxnType.Location = new System.Drawing.Point(8, 8);
			this.grpTxnType.Name = "grpTxnType";
			this.grpTxnType.Size = new System.Drawing.Size(192, 80);
			this.grpTxnType.TabIndex = 5;
			this.grpTxnType.TabStop = false;
			this.grpTxnType.Text = "Transaction Type";
			// 
			// rbRefund
			// 
			this.rbRefund.Location = new System.Drawing.Point(8, 48);
			this.rbRefund.Name = "rbRefund";
			this.rbRefund.TabIndex = 1;
			this.rbRefund.Text = "Refund";
			this.rbRefund.CheckedChanged += new System.EventHandler(this.control_CheckedChanged);
			// 
			// rbPurchaseCash
			// 
			this.rbPurchaseCash.Checked = true;
			this.rbPurchaseCash.Location = new System.Drawing.Point(8, 24);
			this.rbPurchaseCash.Name = "rbPurchaseCash";
			this.rbPurchaseCash.Size = new System.Drawing.Size(136, 24);
			this.rbPurchaseCash.TabIndex = 0;
			this.rbPurchaseCash.TabStop = true;
			this.rbPurchaseCash.Text = "Purchase\\Cashout";
			this.rbPurchaseCash.CheckedChanged += new System.EventHandler(this.control_CheckedChanged);
			// 
			// lblAmtRefund
			// 
			this.lblAmtRefund.Enabled = false;
			this.lblAmtRefund.Location = new System.Drawing.Point(8, 144);
			this.lblAmtRefund.Name = "lblAmtRefund";
			this.lblAmtRefund.TabIndex = 7;
			this.lblAmtRefund.Text = "Amount Refund";
			// 
			// txtAmtRefund
			// 
			this.txtAmtRefund.Enabled = false;
			this.txtAmtRefund.Location = new System.Drawing.Point(112, 144);
			this.txtAmtRefund.Name = "txtAmtRefund";
			this.txtAmtRefund.Size = new System.Drawing.Size(88, 20);
			this.txtAmtRefund.TabIndex = 6;
			this.txtAmtRefund.Text = "1.00";
			// 
			// txtReceipts
			// 
			this.txtReceipts.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtReceipts.AutoSize = false;
			this.txtReceipts.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtReceipts.Location = new System.Drawing.Point(256, 8);
			this.txtReceipts.Multiline = true;
			this.txtReceipts.Name = "txtReceipts";
			this.txtReceipts.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtReceipts.Size = new System.Drawing.Size(192, 336);
			this.txtReceipts.TabIndex = 8;
			this.txtReceipts.Text = "";
			// 
			// btnDoTxn
			// 
			this.btnDoTxn.Location = new System.Drawing.Point(8, 184);
			this.btnDoTxn.Name = "btnDoTxn";
			this.btnDoTxn.Size = new System.Drawing.Size(104, 32);
			this.btnDoTxn.TabIndex = 9;
			this.btnDoTxn.Text = "Do Txn";
			this.btnDoTxn.Click += new System.EventHandler(this.btnDoTxn_Click);
			// 
			// lblRespCode
			// 
			this.lblRespCode.Location = new System.Drawing.Point(8, 296);
			this.lblRespCode.Name = "lblRespCode";
			this.lblRespCode.TabIndex = 13;
			this.lblRespCode.Text = "Response Code";
			// 
			// txtRespCode
			// 
			this.txtRespCode.Location = new System.Drawing.Point(112, 296);
			this.txtRespCode.Name = "txtRespCode";
			this.txtRespCode.Size = new System.Drawing.Size(136, 20);
			this.txtRespCode.TabIndex = 12;
			this.txtRespCode.Text = "";
			// 
			// lblRespSuccess
			// 
			this.lblRespSuccess.Location = new System.Drawing.Point(8, 272);
			this.lblRespSuccess.Name = "lblRespSuccess";
			this.lblRespSuccess.Size = new System.Drawing.Size(104, 23);
			this.lblRespSuccess.TabIndex = 11;
			this.lblRespSuccess.Text = "Response Success";
			// 
			// txtRespSuccess
			// 
			this.txtRespSuccess.Location = new System.Drawing.Point(112, 272);
			this.txtRespSuccess.Name = "txtRespSuccess";
			this.txtRespSuccess.Size = new System.Drawing.Size(136, 20);
			this.txtRespSuccess.TabIndex = 10;
			this.txtRespSuccess.Text = "";
			// 
			// lblRespText
			// 
			this.lblRespText.Location = new System.Drawing.Point(8, 320);
			this.lblRespText.Name = "lblRespText";
			this.lblRespText.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblRespText.TabIndex = 15;
			this.lblRespText.Text = "Response Text";
			// 
			// txtRespText
			// 
			this.txtRespText.Location = new System.Drawing.Point(112, 320);
			this.txtRespText.Name = "txtRespText";
			this.txtRespText.Size = new System.Drawing.Size(136, 20);
			this.txtRespText.TabIndex = 14;
			this.txtRespText.Text = "";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(456, 357);
			this.Controls.Add(this.lblRespText);
			this.Controls.Add(this.txtRespText);
			this.Controls.Add(this.lblRespCode);
			this.Controls.Add(this.txtRespCode);
			this.Controls.Add(this.lblRespSuccess);
			this.Controls.Add(this.txtRespSuccess);
			this.Controls.Add(this.btnDoTxn);
			this.Controls.Add(this.axCsdEft);
			this.Controls.Add(this.txtReceipts);
			this.Controls.Add(this.lblAmtRefund);
			this.Controls.Add(this.txtAmtRefund);
			this.Controls.Add(this.grpTxnType);
			this.Controls.Add(this.lblAmtCashout);
			this.Controls.Add(this.txtAmtCashout);
			this.Controls.Add(this.lblAmtPurchase);
			this.Controls.Add(this.txtAmtPurchase);
			this.Name = "Form1";
			this.Text = "Form1";
			((System.ComponentModel.ISupportInitialize)(this.axCsdEft)).EndInit();
			this.grpTxnType.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void btnDoTxn_Click(object sender, System.EventArgs e)
		{
			// These fixed options and the reference "1" are set again on every click, so every
			// transaction sends the same TxnRef.
			axCsdEft.CutReceipt = false;
			axCsdEft.ReceiptAutoPrint = false;
			axCsdEft.TxnRef = "1";

			try
			{
				// Only the checked radio button decides which boxes are read. For example, a
				// refund of 1.00 is sent as AmtPurchase with type "R", and the purchase boxes are
				// ignored.
				if (rbPurchaseCash.Checked)
				{
					axCsdEft.TxnType = "P";
					// Amounts are read with a point for the decimals, as the fields show them, whatever
					// the locale; a comma is refused rather than read as a group separator.
					axCsdEft.AmtPurchase = decimal.Parse(txtAmtPurchase.Text, NumberStyles.Float, CultureInfo.InvariantCulture);
					axCsdEft.AmtCash = decimal.Parse(txtAmtCashout.Text, NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				else
				{
					axCsdEft.TxnType = "R";
					// AmtCash is not assigned in this branch.
					axCsdEft.AmtPurchase = decimal.Parse(txtAmtRefund.Text, NumberStyles.Float, CultureInfo.InvariantCulture);
				}
			}
			catch (Exception ex) when (ex is FormatException || ex is OverflowException)
			{
				// An empty, non-numeric or too large amount is reported, and DoTransaction is then
				// not reached.
				MessageBox.Show(ex.Message);
				return;
			}

			// Reached only when every amount read above parsed.
			axCsdEft.DoTransaction();
		}


		/// <summary>
		/// The outcome is read from the control's properties, not from e.
		/// </summary>
		private void axCsdEft_TransactionEvent(object sender, System.EventArgs e)
		{
			if (axCsdEft.Success)
			{
				txtRespSuccess.Text = "TRUE";
				txtRespSuccess.BackColor = Color.LimeGreen;
			}
			else
			{
				txtRespSuccess.Text = "FALSE";
				txtRespSuccess.BackColor = Color.Red;
			}

			txtRespCode.Text = axCsdEft.ResponseCode;
			txtRespText.Text = axCsdEft.ResponseText;
		}

		private void axCsdEft_PrintReceiptEvent(object sender, AxCSDEFTLib._DCsdEftEvents_PrintReceiptEventEvent e)
		{
			// An empty receiptType would make the [0] index below throw, so it is skipped.
			if (e.receiptType.Length < 1)
				return;

			// Only the first character is checked. 'R' appends the control's Receipt text, and
			// every other letter appends a fixed heading.
			switch (e.receiptType[0])
			{
				case 'R':
					// Text is only appended here and the box is never cleared, so receipts from
					// successive transactions pile up.
					txtReceipts.Text += axCsdEft.Receipt + "\r\n";
					break;

				case 'C':
					txtReceipts.Text += "Customer Receipt\r\n";
					break;

				case 'M':
					txtReceipts.Text += "Merchant Receipt\r\n";
					break;

				case 'S':
					txtReceipts.Text += "Settlement Receipt\r\n";
					break;

				case 'L':
					txtReceipts.Text += "Logon Receipt\r\n";
					break;

				case 'A':
					txtReceipts.Text += "Audit Receipt\r\n";
					break;

				default:
					txtReceipts.Text += "Unknown Receipt\r\n";
					break;
			}

		}

		/// <summary>
		/// The handler reads rbPurchaseCash.Checked rather than sender, so a change on either
		/// button gives the same result. The purchase/cashout fields and the refund fields are
		/// always set to opposite states.
		/// </summary>
		private void control_CheckedChanged(object sender, System.EventArgs e)
		{
			txtAmtCashout.Enabled
				= lblAmtCashout.Enabled
				= txtAmtPurchase.Enabled
				= lblAmtPurchase.Enabled
				= rbPurchaseCash.Checked;
			txtAmtRefund.Enabled
				= lblAmtRefund.Enabled
				= !rbPurchaseCash.Checked;
		}
	}
}
