/*
 * Read-only dialog that shows the current settings of the printer object held in FormMain.printer.
 * Each value is read and turned into text in the Load handler, so FormMain must have created the
 * printer before this dialog is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sample
{
	/// <summary>
	/// FormProperties の概要の説明です。
	/// </summary>
	public class FormProperties : System.Windows.Forms.Form
	{
		/// <summary>
		/// Labels and text boxes are paired row by row in InitializeComponent, each row 23 pixels
		/// below the last; for example, labels sit at 9, 32 and 55. The Country Code row falls
		/// between Flow Control and Byte Size.
		/// </summary>
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox txtPortType;
		private System.Windows.Forms.TextBox txtPortName;
		private System.Windows.Forms.TextBox txtPortOpenStatus;
		private System.Windows.Forms.TextBox txtSendTimeout;
		private System.Windows.Forms.TextBox txtReceiveTimeout;
		private System.Windows.Forms.TextBox txtBaudrate;
		private System.Windows.Forms.TextBox txtFlowControl;
		private System.Windows.Forms.TextBox txtCountryCode;
		private System.Windows.Forms.TextBox txtByteSize;
		private System.Windows.Forms.TextBox txtStopBits;
		private System.Windows.Forms.TextBox txtParity;
		private System.Windows.Forms.MainMenu mainMenu1;
		
		public FormProperties()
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
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txtPortType = new System.Windows.Forms.TextBox();
            this.txtPortName = new System.Windows.Forms.TextBox();
            this.txtPortOpenStatus = new System.Windows.Forms.TextBox();
            this.txtSendTimeout = new System.Windows.Forms.TextBox();
            this.txtReceiveTimeout = new System.Windows.Forms.TextBox();
            this.txtBaudrate = new System.Windows.Forms.TextBox();
            this.txtFlowControl = new System.Windows.Forms.TextBox();
            this.txtCountryCode = new System.Windows.Forms.TextBox();
            this.txtByteSize = new System.Windows.Forms.TextBox();
            this.txtStopBits = new System.Windows.Forms.TextBox();
            this.txtParity = new System.Windows.Forms.TextBox();
            
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Size = new System.Drawing.Size(105, 14);
			this.label1.Text = "PortType";
			
			this.label2.Location = new System.Drawing.Point(12, 32);
			this.label2.Size = new System.Drawing.Size(105, 14);
			this.label2.Text = "PortName";
			
			this.label3.Location = new System.Drawing.Point(12, 55);
			this.label3.Size = new System.Drawing.Size(105, 14);
			this.label3.Text = "PortOpen Status";
			
			this.label4.Location = new System.Drawing.Point(12, 78);
			this.label4.Size = new System.Drawing.Size(105, 14);
			this.label4.Text = "Send Timeout";
			
			this.label5.Location = new System.Drawing.Point(12, 101);
			this.label5.Size = new System.Drawing.Size(105, 14);
			this.label5.Text = "Receive Timeout";
			
			this.label6.Location = new System.Drawing.Point(12, 124);
			this.label6.Size = new System.Drawing.Size(105, 14);
			this.label6.Text = "Baudrate";
			
			this.label7.Location = new System.Drawing.Point(12, 147);
			this.label7.Size = new System.Drawing.Size(105, 14);
			this.label7.Text = "Flow Control";
			
			this.label8.Location = new System.Drawing.Point(12, 193);
			this.label8.Size = new System.Drawing.Size(105, 14);
			this.label8.Text = "Byte Size";
			
			this.label9.Location = new System.Drawing.Point(12, 216);
			this.label9.Size = new System.Drawing.Size(105, 14);
			this.label9.Text = "Stop Bits";
			
			this.label10.Location = new System.Drawing.Point(12, 239);
			this.label10.Size = new System.Drawing.Size(105, 14);
			this.label10.Text = "Parity";
			
			this.label11.Location = new System.Drawing.Point(12, 170);
			this.label11.Size = new System.Drawing.Size(105, 14);
			this.label11.Text = "Country Code";
			
			this.txtPortType.Location = new System.Drawing.Point(127, 5);
			this.txtPortType.ReadOnly = true;
			this.txtPortType.Size = new System.Drawing.Size(100, 21);
			
			this.txtPortName.Location = new System.Drawing.Point(127, 28);
			this.txtPortName.ReadOnly = true;
			this.txtPortName.Size = new System.Drawing.Size(100, 21);
			
			this.txtPortOpenStatus.Location = new System.Drawing.Point(127, 51);
			this.txtPortOpenStatus.ReadOnly = true;
			this.txtPortOpenStatus.Size = new System.Drawing.Size(100, 21);
			
			this.txtSendTimeout.Location = new System.Drawing.Point(127, 74);
			this.txtSendTimeout.ReadOnly = true;
			this.txtSendTimeout.Size = new System.Drawing.Size(100, 21);
			
			this.txtReceiveTimeout.Location = new System.Drawing.Point(127, 97);
			this.txtReceiveTimeout.ReadOnly = true;
			this.txtReceiveTimeout.Size = new System.Drawing.Size(100, 21);
			
			this.txtBaudrate.Location = new System.Drawing.Point(127, 120);
			this.txtBaudrate.ReadOnly = true;
			this.txtBaudrate.Size = new System.Drawing.Size(100, 21);
			
			this.txtFlowControl.Location = new System.Drawing.Point(127, 143);
			this.txtFlowControl.ReadOnly = true;
			this.txtFlowControl.Size = new System.Drawing.Size(100, 21);
			
			this.txtCountryCode.Location = new System.Drawing.Point(127, 166);
			this.txtCountryCode.ReadOnly = true;
			this.txtCountryCode.Size = new System.Drawing.Size(100, 21);
			
			this.txtByteSize.Location = new System.Drawing.Point(127, 189);
			this.txtByteSize.ReadOnly = true;
			this.txtByteSize.Size = new System.Drawing.Size(100, 21);
			
			this.txtStopBits.Location = new System.Drawing.Point(127, 212);
			this.txtStopBits.ReadOnly = true;
			this.txtStopBits.Size = new System.Drawing.Size(100, 21);
			
			this.txtParity.Location = new System.Drawing.Point(127, 235);
			this.txtParity.ReadOnly = true;
			this.txtParity.Size = new System.Drawing.Size(100, 21);
			
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.txtParity);
			this.Controls.Add(this.txtStopBits);
			this.Controls.Add(this.txtByteSize);
			this.Controls.Add(this.txtCountryCode);
			this.Controls.Add(this.txtFlowControl);
			this.Controls.Add(this.txtBaudrate);
			this.Controls.Add(this.txtReceiveTimeout);
			this.Controls.Add(this.txtSendTimeout);
			this.Controls.Add(this.txtPortOpenStatus);
			this.Controls.Add(this.txtPortName);
			this.Controls.Add(this.txtPortType);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Text = "Properties";
			this.Load += new System.EventHandler(this.FormProperties_Load);

		}
		
		/// <summary>
		/// Reads each property straight from the shared static printer through ToString. Nothing is
		/// written back, and every text box is read-only.
		/// </summary>
		private void FormProperties_Load(object sender, System.EventArgs e)
		{
				// Initilize Control
				txtPortType.Text = FormMain.printer.PortType.ToString ();
				txtPortName.Text = FormMain.printer.PortName.ToString ();
				txtPortOpenStatus.Text = FormMain.printer.IsOpen.ToString ();
				txtSendTimeout.Text = FormMain.printer.SendTimeout.ToString ();
				txtReceiveTimeout.Text = FormMain.printer.ReceiveTimeout.ToString ();
				txtBaudrate.Text= FormMain.printer.BaudRate.ToString ();
				txtFlowControl.Text= FormMain.printer.Handshake.ToString ();
				txtCountryCode.Text = FormMain.printer.CountryCode.ToString ();
				txtByteSize.Text = FormMain.printer.ByteSize.ToString ();
				txtStopBits.Text = FormMain.printer.StopBits.ToString ();
				txtParity.Text = FormMain.printer.Parity.ToString ();
		}
	}
}
