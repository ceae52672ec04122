/*
 * Displays one printer status byte split into its fields: the raw value in hex, five error flags
 * and a battery voltage range. Load reads the static FormMain.printer_status once as the dialog
 * opens, so the boxes show the value stored at that moment and do not refresh while the dialog is
 * open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sample
{
	/// <summary>
	/// ステータス詳細 Form: the fields of the printer's error status byte
	/// </summary>
	public class FormStatus : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtStatus;
		private System.Windows.Forms.TextBox txtPaperOut;
		private System.Windows.Forms.TextBox txtHeadUp;
		private System.Windows.Forms.TextBox txtVpVoltage;
		private System.Windows.Forms.TextBox txtHeadTemperature;
		private System.Windows.Forms.TextBox txtDipSwitch;
		private System.Windows.Forms.TextBox txtBattery;
		private System.Windows.Forms.MainMenu mainMenu1;

		public FormStatus()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.txtStatus = new System.Windows.Forms.TextBox();
			this.txtPaperOut = new System.Windows.Forms.TextBox();
			this.txtHeadUp = new System.Windows.Forms.TextBox();
			this.txtVpVoltage = new System.Windows.Forms.TextBox();
			this.txtHeadTemperature = new System.Windows.Forms.TextBox();
			this.txtDipSwitch = new System.Windows.Forms.TextBox();
			this.txtBattery = new System.Windows.Forms.TextBox();

			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Size = new System.Drawing.Size(105, 14);
			this.label1.Text = "Status";

			this.label2.Location = new System.Drawing.Point(12, 32);
			this.label2.Size = new System.Drawing.Size(105, 14);
			this.label2.Text = "Paper out";

			this.label3.Location = new System.Drawing.Point(12, 55);
			this.label3.Size = new System.Drawing.Size(105, 14);
			this.label3.Text = "Head up";

			this.label4.Location = new System.Drawing.Point(12, 78);
			this.label4.Size = new System.Drawing.Size(105, 14);
			this.label4.Text = "Vp voltage";

			this.label5.Location = new System.Drawing.Point(12, 101);
			this.label5.Size = new System.Drawing.Size(105, 14);
			this.label5.Text = "Head temperature";

			this.label6.Location = new System.Drawing.Point(12, 124);
			this.label6.Size = new System.Drawing.Size(105, 14);
			this.label6.Text = "DIP switch";

			this.label7.Location = new System.Drawing.Point(12, 147);
			this.label7.Size = new System.Drawing.Size(105, 14);
			this.label7.Text = "Battery voltage";

			this.txtStatus.Location = new System.Drawing.Point(127, 5);
			this.txtStatus.ReadOnly = true;
			this.txtStatus.Size = new System.Drawing.Size(100, 21);

			this.txtPaperOut.Location = new System.Drawing.Point(127, 28);
			this.txtPaperOut.ReadOnly = true;
			this.txtPaperOut.Size = new System.Drawing.Size(100, 21);

			this.txtHeadUp.Location = new System.Drawing.Point(127, 51);
			this.txtHeadUp.ReadOnly = true;
			this.txtHeadUp.Size = new System.Drawing.Size(100, 21);

			this.txtVpVoltage.Location = new System.Drawing.Point(127, 74);
			this.txtVpVoltage.ReadOnly = true;
			this.txtVpVoltage.Size = new System.Drawing.Size(100, 21);

			this.txtHeadTemperature.Location = new System.Drawing.Point(127, 97);
			this.txtHeadTemperature.ReadOnly = true;
			this.txtHeadTemperature.Size = new System.Drawing.Size(100, 21);

			this.txtDipSwitch.Location = new System.Drawing.Point(127, 120);
			this.txtDipSwitch.ReadOnly = true;
			this.txtDipSwitch.Size = new System.Drawing.Size(100, 21);

			this.txtBattery.Location = new System.Drawing.Point(127, 143);
			this.txtBattery.ReadOnly = true;
			this.txtBattery.Size = new System.Drawing.Size(100, 21);

			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.txtBattery);
			this.Controls.Add(this.txtDipSwitch);
			this.Controls.Add(this.txtHeadTemperature);
			this.Controls.Add(this.txtVpVoltage);
			this.Controls.Add(this.txtHeadUp);
			this.Controls.Add(this.txtPaperOut);
			this.Controls.Add(this.txtStatus);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Text = "Status detail";
			this.Load += new System.EventHandler(this.FormStatus_Load);
		}

		/// <summary>
		/// Reads the status byte that FormMain's timer stored in FormMain.printer_status.
		/// Bits 0 to 4 are errors, bits 6 and 5 the battery voltage; bit 7 is reserved.
		/// </summary>
		private void FormStatus_Load(object sender, System.EventArgs e)
		{
			int status = FormMain.printer_status;
			// Hex without padding: 0x0A shows as "A", and 0x23 shows as "23".
			txtStatus.Text = status.ToString ("X");
			txtPaperOut.Text = ErrorText (status, 0x01);
			txtHeadUp.Text = ErrorText (status, 0x02);
			txtVpVoltage.Text = ErrorText (status, 0x04);
			txtHeadTemperature.Text = ErrorText (status, 0x08);
			txtDipSwitch.Text = ErrorText (status, 0x10);
			// Moves bits 6 and 5 down to a value from 0 to 3. For 0x23 that value is 1, so the box
			// reads 7.5 to 8.0 V, while bits 0 and 1 of 0x23 give Error for paper out and head up.
			switch ((status >> 5) & 0x03)
			{
				case 0: txtBattery.Text = "8.0 V or higher"; break;
				case 1: txtBattery.Text = "7.5 to 8.0 V"; break;
				case 2: txtBattery.Text = "7.0 to 7.5 V"; break;
				// The two-bit mask leaves only 3 to reach this branch.
				default: txtBattery.Text = "lower than 7.0 V"; break;
			}
		}

		/// <summary>
		/// "OK" when the bit is 0, "Error" when it is 1
		/// </summary>
		private static string ErrorText(int status, int bit)
		{
			// bit is a mask with one bit set; for example, 0x04 tests bit 2, the Vp voltage flag.
			return (status & bit) == 0 ? "OK" : "Error";
		}
	}
}
