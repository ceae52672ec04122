/*
 * Holds the serial settings the caller reads after the dialog closes with OK: baud rate, send and
 * receive timeouts in milliseconds, and flow control. Each Load refills the controls from the
 * stored fields. OK writes the fields back only after both timeout boxes parse, so a Cancel or a
 * refused value leaves the earlier settings in force. The flow-control list maps by index to
 * Handshake values.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Windows.Forms;

namespace Sample
{
	/// <summary>
	/// 通信設定 Form: baud rate, timeouts and flow control
	/// </summary>
	public class FormSettings : System.Windows.Forms.Form
	{
		/// <summary>
		/// 115200 is one of the baud list items, so Load can select it by its text.
		/// </summary>
		private int m_Baudrate = 115200;
		private int m_SendTimeout = 1000;
		private int m_ReceiveTimeout = 1000;
		private Handshake m_Handshake = Handshake.None;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cmbBaudrate;
		private System.Windows.Forms.TextBox txtSendTimeout;
		private System.Windows.Forms.TextBox txtReceiveTimeout;
		private System.Windows.Forms.ComboBox cmbFlowControl;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.MainMenu mainMenu1;

		public FormSettings()
		{
			InitializeComponent();
		}

		/// <summary>
		/// ボーレート
		/// </summary>
		public int Baudrate
		{
			get { return m_Baudrate; }
		}

		/// <summary>
		/// 送信タイムアウト (ms)
		/// </summary>
		public int SendTimeout
		{
			get { return m_SendTimeout; }
		}

		/// <summary>
		/// 受信タイムアウト (ms)
		/// </summary>
		public int ReceiveTimeout
		{
			get { return m_ReceiveTimeout; }
		}

		/// <summary>
		/// フロー制御
		/// </summary>
		public Handshake Handshake
		{
			get { return m_Handshake; }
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
			this.cmbBaudrate = new System.Windows.Forms.ComboBox();
			this.txtSendTimeout = new System.Windows.Forms.TextBox();
			this.txtReceiveTimeout = new System.Windows.Forms.TextBox();
			this.cmbFlowControl = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();

			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Size = new System.Drawing.Size(105, 14);
			this.label1.Text = "Baudrate";

			this.label2.Location = new System.Drawing.Point(12, 32);
			this.label2.Size = new System.Drawing.Size(105, 14);
			this.label2.Text = "Send Timeout";

			this.label3.Location = new System.Drawing.Point(12, 55);
			this.label3.Size = new System.Drawing.Size(105, 14);
			this.label3.Text = "Receive Timeout";

			this.label4.Location = new System.Drawing.Point(12, 78);
			this.label4.Size = new System.Drawing.Size(105, 14);
			this.label4.Text = "Flow Control";

			this.cmbBaudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBaudrate.Items.Add("9600");
			this.cmbBaudrate.Items.Add("19200");
			this.cmbBaudrate.Items.Add("38400");
			this.cmbBaudrate.Items.Add("57600");
			this.cmbBaudrate.Items.Add("115200");
			this.cmbBaudrate.Location = new System.Drawing.Point(127, 5);
			this.cmbBaudrate.Size = new System.Drawing.Size(100, 22);

			this.txtSendTimeout.Location = new System.Drawing.Point(127, 28);
			this.txtSendTimeout.Size = new System.Drawing.Size(100, 21);

			this.txtReceiveTimeout.Location = new System.Drawing.Point(127, 51);
			this.txtReceiveTimeout.Size = new System.Drawing.Size(100, 21);

			// The order of System.IO.Ports.Handshake, so the index is the value.
			this.cmbFlowControl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFlowControl.Items.Add("None");
			this.cmbFlowControl.Items.Add("XOnXOff");
			this.cmbFlowControl.Items.Add("RequestToSend");
			this.cmbFlowControl.Items.Add("RequestToSendXOnXOff");
			this.cmbFlowControl.Location = new System.Drawing.Point(127, 74);
			this.cmbFlowControl.Size = new System.Drawing.Size(100, 22);

			this.btnOK.Location = new System.Drawing.Point(12, 235);
			this.btnOK.Size = new System.Drawing.Size(100, 22);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);

			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(127, 235);
			this.btnCancel.Size = new System.Drawing.Size(100, 22);
			this.btnCancel.Text = "Cancel";

			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.cmbFlowControl);
			this.Controls.Add(this.txtReceiveTimeout);
			this.Controls.Add(this.txtSendTimeout);
			this.Controls.Add(this.cmbBaudrate);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Text = "Settings";
			this.Load += new System.EventHandler(this.FormSettings_Load);
		}

		/// <summary>
		/// The boxes show the values in force, so what was typed before a Cancel is gone.
		/// </summary>
		private void FormSettings_Load(object sender, System.EventArgs e)
		{
			cmbBaudrate.SelectedItem = m_Baudrate.ToString ();
			txtSendTimeout.Text = m_SendTimeout.ToString ();
			txtReceiveTimeout.Text = m_ReceiveTimeout.ToString ();
			// The cast gives the list index: RequestToSend, value 2, selects the third item.
			cmbFlowControl.SelectedIndex = (int)m_Handshake;
		}

		/// <summary>
		/// btnOK Click: the values are taken only when both timeouts are whole numbers of 0 or more
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			int sendTimeout;
			int receiveTimeout;
			// The || stops at the first failure, so a bad send timeout shows one message and the
			// receive box is not checked.
			if (!ReadTimeout (txtSendTimeout, label2.Text, out sendTimeout) || !ReadTimeout (txtReceiveTimeout, label3.Text, out receiveTimeout))
			{
				return;
			}
			// The items are numeric strings, so the selected "57600" parses to 57600.
			m_Baudrate = Int32.Parse (cmbBaudrate.SelectedItem.ToString ());
			m_SendTimeout = sendTimeout;
			m_ReceiveTimeout = receiveTimeout;
			// This index-to-enum cast is the reverse of the one in Load, so both depend on the
			// same list order.
			m_Handshake = (Handshake)cmbFlowControl.SelectedIndex;
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Reads a timeout box; digits only, so signs, blanks and an empty box are refused.
		/// </summary>
		private bool ReadTimeout(TextBox box, string name, out int value)
		{
			// NumberStyles.None allows digits only: "2500" passes, while " 2500", "-1", "+5" and
			// "" fail, and so does a value above Int32.MaxValue.
			if (Int32.TryParse (box.Text, NumberStyles.None, CultureInfo.InvariantCulture, out value))
			{
				return true;
			}
			// name is the label text, so an empty receive box gives "Receive Timeout must be a
			// whole number of 0 or more."
			MessageBox.Show(name + " must be a whole number of 0 or more.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return false;
		}
	}
}
