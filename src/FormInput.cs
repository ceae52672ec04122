/*
 * Collects the data for a send job: in text mode the typed text is returned as it is, and in
 * binary mode OK parses whitespace-separated hex tokens into bytes before closing with
 * DialogResult.OK. The caller sets BinaryInputMode, which also clears earlier input, then shows
 * the dialog and reads either GetTextData or DataLength and GetBinaryData. A refused token keeps
 * the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sample
{
	/// <summary>
	/// 送信データ入力 Form: text for SendText, hex bytes for SendBinary
	/// </summary>
	public class FormInput : System.Windows.Forms.Form
	{
		private bool m_BinaryInputMode;
		/// <summary>
		/// Bytes from the last accepted binary OK; empty at first, so DataLength is 0 before any
		/// input.
		/// </summary>
		private byte[] m_Data = new byte[0];

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtData;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.MainMenu mainMenu1;

		public FormInput()
		{
			InitializeComponent();
		}

		/// <summary>
		/// true: hex bytes, false: text. Setting it clears what was typed.
		/// </summary>
		public bool BinaryInputMode
		{
			get { return m_BinaryInputMode; }
			set
			{
				m_BinaryInputMode = value;
				m_Data = new byte[0];
				txtData.Text = "";
				label1.Text = value ? "Binary (hex)" : "Text";
				this.Text = label1.Text;
			}
		}

		/// <summary>
		/// 入力バイト数 (Binary)
		/// </summary>
		public int DataLength
		{
			get { return m_Data.Length; }
		}

		/// <summary>
		/// 入力テキスト
		/// </summary>
		public string GetTextData()
		{
			return txtData.Text;
		}

		/// <summary>
		/// 入力バイトの先頭 length バイトを data にコピー
		/// </summary>
		public void GetBinaryData(ref byte[] data, int length)
		{
			// length must not exceed DataLength or the size of data, because Array.Copy throws
			// otherwise.
			Array.Copy (m_Data, data, length);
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
			this.txtData = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();

			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Size = new System.Drawing.Size(215, 14);
			this.label1.Text = "Text";

			this.txtData.AcceptsReturn = true;
			this.txtData.Location = new System.Drawing.Point(12, 28);
			this.txtData.Multiline = true;
			this.txtData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtData.Size = new System.Drawing.Size(215, 195);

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
			this.Controls.Add(this.txtData);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Text = "Text";
		}

		/// <summary>
		/// btnOK Click: in Binary mode every token must be one or two hex digits
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (m_BinaryInputMode)
			{
				// Bytes may span lines because line breaks are separators: "1B 40\r\n41" gives the
				// three tokens 1B, 40 and 41.
				string[] tokens = txtData.Text.Split (new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				byte[] data = new byte[tokens.Length];
				for (int i = 0; i < tokens.Length; i++)
				{
					string token = tokens[i];
					// A token has at most two characters, so checking the first and last
					// characters covers every digit; "4G" fails on G.
					if (token.Length > 2 || !Uri.IsHexDigit (token[0]) || !Uri.IsHexDigit (token[token.Length - 1]))
					{
						MessageBox.Show("Not a hex byte: " + token, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return;
					}
					data[i] = Convert.ToByte (token, 16);
				}
				// The bytes are stored only after every token has parsed, so a refused input
				// leaves the earlier bytes in place.
				m_Data = data;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
