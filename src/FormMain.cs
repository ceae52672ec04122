/*
 * Windows Forms front end that drives one DPU_S245 printer object. The user picks a port and a
 * country, connects, sends text, binary data or a file, aborts, disconnects, and can turn on
 * status polling by timer. The printer is created in the constructor and kept in a static field so
 * that the properties dialog can read it. The settings, properties, status and input dialogs are
 * also created once and reused. Each printer call returns an int that is compared with
 * SII_RET.SII_SUCCESS and shown to the user in a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SII.SII_Print;

namespace Sample
{ 
        /// <summary>
        /// メインForm
        /// </summary>
        public class FormMain : System.Windows.Forms.Form
        {
        		/// <summary>
				/// プリントコンポーネント
				/// </summary>
				public static DPU_S245  printer;
				/// <summary>
				/// Last status word read by the timer. It is public and static so other forms can
				/// read it, and it is forced to 0 whenever polling is off or a read fails.
				/// </summary>
				public static  int  printer_status;
				/// <summary>
				/// The baud rate is held here rather than on the printer until Connect runs. The
				/// timeouts and handshake, by contrast, are pushed straight into the printer by the
				/// settings dialog.
				/// </summary>
				public int m_Baudrate = 115200;
				/// <summary>
				/// status, msgIcon and msgText are shared scratch fields that every button handler
				/// overwrites. They are not state kept between clicks.
				/// </summary>
				int status;
				MessageBoxIcon msgIcon;
				String  msgText;
				private String msgTitle = "DPU-S245 NetCF1.0 Sample";

				private System.Windows.Forms.Button btnDisconnect;
				private System.Windows.Forms.Button btnAbort;
				private System.Windows.Forms.Button btnSendDataFile;
				private System.Windows.Forms.Button btnSendBinary;
				private System.Windows.Forms.Button btnSendText;
				private System.Windows.Forms.Button btnGetStatus;
				private System.Windows.Forms.Button btnConnect;
				private System.Windows.Forms.Button btnDetail;
				private System.Windows.Forms.ListBox lstPortName;
				private System.Windows.Forms.ListBox lstCountryCode;
				private System.Windows.Forms.Label label1;
				private System.Windows.Forms.Label label2;
				private System.Windows.Forms.Button btnSettings;
				private System.Windows.Forms.Button btnProperties;
				public  FormSettings m_Settings;
				public  FormProperties m_Properties;
				public  FormStatus m_Status;
				public  FormInput m_Input;
				private System.Windows.Forms.Timer timerStatus;
				/// <summary>
				/// Polling switch toggled by the GetStatus button. The timer runs from Load onward
				/// but queries the printer only while this is true.
				/// </summary>
				private bool bTimerStatus;
				private System.Windows.Forms.TextBox txtStatus;
				private System.Windows.Forms.OpenFileDialog openFileDialog1;
				private System.Windows.Forms.MainMenu mainMenu1;
        		
        		/// <summary>
        		/// コンストラクタ
        		/// </summary>
                public FormMain()
                {
                        InitializeComponent();
                        bTimerStatus = false;
                        // Must be created before any dialog is shown, because FormProperties reads
                        // FormMain.printer directly when it loads.
                        printer = new DPU_S245 ();
                        // Each dialog is built once here and reused on every ShowDialog call.
                        m_Settings = new FormSettings ();
                        m_Properties = new FormProperties ();
                        m_Status = new FormStatus ();
	                    m_Input = new FormInput();
                        // プリンタが固まっている時エラーを無しにして
                        // 一応 プリンタの状態を0 にしておきます。
                        printer_status = 0;
                }

                protected override void Dispose(bool disposing)
                {
                        base.Dispose(disposing);
                }
                
                /// <summary>
                /// デザイナで作られたクラス
                /// </summary>
                private void InitializeComponent()
                {
                    this.mainMenu1 = new System.Windows.Forms.MainMenu();
                    this.btnDisconnect = new System.Windows.Forms.Button();
                    this.btnAbort = new System.Windows.Forms.Button();
                    this.btnSendDataFile = new System.Windows.Forms.Button();
                    this.btnSendBinary = new System.Windows.Forms.Button();
                    this.btnSendText = new System.Windows.Forms.Button();
                    this.btnGetStatus = new System.Windows.Forms.Button();
                    this.btnConnect = new System.Windows.Forms.Button();
                    this.btnDetail = new System.Windows.Forms.Button();
                    this.lstPortName = new System.Windows.Forms.ListBox();
                    this.lstCountryCode = new System.Windows.Forms.ListBox();
                    this.label1 = new System.Windows.Forms.Label();
                    this.label2 = new System.Windows.Forms.Label();
                    this.btnSettings = new System.Windows.Forms.Button();
                    this.btnProperties = new System.Windows.Forms.Button();
                    this.timerStatus = new System.Windows.Forms.Timer();
                    this.txtStatus = new System.Windows.Forms.TextBox();
                    this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();

                    this.btnDisconnect.Location = new System.Drawing.Point(130, 92);
                    this.btnDisconnect.Size = new System.Drawing.Size(107, 20);
                    this.btnDisconnect.Text = "Disconnect";
                    this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);

                    this.btnAbort.Location = new System.Drawing.Point(130, 150);
                    this.btnAbort.Size = new System.Drawing.Size(107, 20);
                    this.btnAbort.Text = "Abort";
                    this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);

                    this.btnSendDataFile.Location = new System.Drawing.Point(4, 150);
                    this.btnSendDataFile.Size = new System.Drawing.Size(107, 20);
                    this.btnSendDataFile.Text = "SendDataFile";
                    this.btnSendDataFile.Click += new System.EventHandler(this.btnSendDataFile_Click);

                    this.btnSendBinary.Location = new System.Drawing.Point(130, 121);
                    this.btnSendBinary.Size = new System.Drawing.Size(107, 20);
                    this.btnSendBinary.Text = "SendBinary";
                    this.btnSendBinary.Click += new System.EventHandler(this.btnSendBinary_Click);

                    this.btnSendText.Location = new System.Drawing.Point(4, 121);
                    this.btnSendText.Size = new System.Drawing.Size(107, 20);
                    this.btnSendText.Text = "SendText";
                    this.btnSendText.Click += new System.EventHandler(this.btnSendText_Click);

                    this.btnGetStatus.Location = new System.Drawing.Point(4, 179);
                    this.btnGetStatus.Size = new System.Drawing.Size(107, 20);
                    this.btnGetStatus.Text = "GetStatus(OFF)";
                    this.btnGetStatus.Click += new System.EventHandler(this.btnGetStatus_Click);

                    this.btnConnect.Location = new System.Drawing.Point(3, 92);
                    this.btnConnect.Size = new System.Drawing.Size(107, 20);
                    this.btnConnect.Text = "Connect";
                    this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);

                    this.btnDetail.Location = new System.Drawing.Point(149, 235);
                    this.btnDetail.Size = new System.Drawing.Size(88, 20);
                    this.btnDetail.Text = "status detail";
                    this.btnDetail.Click += new System.EventHandler(this.btnDetail_Click);

                    this.lstPortName.Items.Add("COM1:");
                    this.lstPortName.Items.Add("COM2:");
                    this.lstPortName.Items.Add("COM3:");
                    this.lstPortName.Items.Add("COM4:");
                    this.lstPortName.Items.Add("COM5:");
                    this.lstPortName.Items.Add("COM6:");
                    this.lstPortName.Items.Add("COM7:");
                    this.lstPortName.Items.Add("COM8:");
                    this.lstPortName.Items.Add("COM9:");
                    this.lstPortName.Items.Add("LPT1:");
                    this.lstPortName.Items.Add("LPT2:");
                    this.lstPortName.Items.Add("IR:");
                    this.lstPortName.Location = new System.Drawing.Point(3, 22);
                    this.lstPortName.Size = new System.Drawing.Size(108, 58);

                    this.lstCountryCode.Items.Add("ENGLISH_USA");
                    this.lstCountryCode.Items.Add("FRANCE");
                    this.lstCountryCode.Items.Add("GERMAN");
                    this.lstCountryCode.Items.Add("ENGLISH_UK");
                    this.lstCountryCode.Items.Add("DANISH1");
                    this.lstCountryCode.Items.Add("SWEDISH");
                    this.lstCountryCode.Items.Add("ITALIAN");
                    this.lstCountryCode.Items.Add("SPANISH1");
                    this.lstCountryCode.Items.Add("JAPANESE");
                    this.lstCountryCode.Items.Add("NORWEGIAN");
                    this.lstCountryCode.Items.Add("DANISH2");
                    this.lstCountryCode.Items.Add("SPANISH2");
                    this.lstCountryCode.Items.Add("LATIN_AMERICA");
                    this.lstCountryCode.Location = new System.Drawing.Point(130, 22);
                    this.lstCountryCode.Size = new System.Drawing.Size(107, 58);
                    this.lstCountryCode.SelectedIndexChanged += new System.EventHandler(this.lstCountryCode_SelectedIndexChanged);

                    this.label1.Location = new System.Drawing.Point(3, 5);
                    this.label1.Size = new System.Drawing.Size(107, 14);
                    this.label1.Text = "Port";

                    this.label2.Location = new System.Drawing.Point(128, 5);
                    this.label2.Size = new System.Drawing.Size(107, 14);
                    this.label2.Text = "Country";

                    this.btnSettings.Location = new System.Drawing.Point(149, 179);
                    this.btnSettings.Size = new System.Drawing.Size(88, 20);
                    this.btnSettings.Text = "settings";
                    this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);

                    this.btnProperties.Location = new System.Drawing.Point(149, 207);
                    this.btnProperties.Size = new System.Drawing.Size(88, 20);
                    this.btnProperties.Text = "properties";
                    this.btnProperties.Click += new System.EventHandler(this.btnProperties_Click);
                    
                    this.timerStatus.Interval = 500;
                    this.timerStatus.Tick += new System.EventHandler(this.timerStatus_Tick);

                    this.txtStatus.Location = new System.Drawing.Point(5, 207);
                    this.txtStatus.Multiline = true;
                    this.txtStatus.Size = new System.Drawing.Size(105, 48);
                    this.txtStatus.Text = "status";
                    
                    this.openFileDialog1.FileName = "openFileDialog1";

                    this.ClientSize = new System.Drawing.Size(240, 268);
                    this.Controls.Add(this.txtStatus);
                    this.Controls.Add(this.btnProperties);
                    this.Controls.Add(this.btnSettings);
                    this.Controls.Add(this.label2);
                    this.Controls.Add(this.label1);
                    this.Controls.Add(this.lstCountryCode);
                    this.Controls.Add(this.btnDetail);
                    this.Controls.Add(this.lstPortName);
                    this.Controls.Add(this.btnDisconnect);
                    this.Controls.Add(this.btnAbort);
                    this.Controls.Add(this.btnSendDataFile);
                    this.Controls.Add(this.btnSendBinary);
                    this.Controls.Add(this.btnSendText);
                    this.Controls.Add(this.btnGetStatus);
                    this.Controls.Add(this.btnConnect);
                    this.Menu = this.mainMenu1;
                    this.MinimizeBox = false;
                    this.Text = "Sample10";
                    this.Load += new System.EventHandler(this.FormMain_Load);
                }

				/// <summary>
				/// アプリケーションのメイン エントリ ポイントです。
				/// </summary>
                static void Main()
                {
                        Application.Run(new FormMain());
                }
                
                /// <summary>
                /// FormLoad
                /// </summary>
                /// <param name="sender"></param>
                /// <param name="e"></param>
                private void FormMain_Load(object sender, System.EventArgs e)
                {
                        // 初期化
                        lstPortName.SelectedIndex = 0;
                        // Selecting index 0 in both lists ensures PortName has a SelectedItem. It
                        // also raises SelectedIndexChanged, which pushes the first country code
                        // into the printer.
                        lstCountryCode.SelectedIndex = 0;
						
						// ステータス表示用タイマー On
						timerStatus.Enabled = true;
						
						txtStatus.Text = "Status";
                }
                
                /// <summary>
                /// btnSettings Click
                /// </summary>
                /// <param name="sender"></param>
                /// <param name="e"></param>
                private void btnSettings_Click(object sender, System.EventArgs e)
				{
					DialogResult dlgResult = m_Settings.ShowDialog ();
					if (dlgResult == DialogResult.OK)
					{
						// Cancel leaves both m_Baudrate and the printer untouched.
						m_Baudrate = m_Settings.Baudrate;
						printer.SendTimeout = m_Settings.SendTimeout;
						printer.ReceiveTimeout = m_Settings.ReceiveTimeout;
						printer.Handshake = m_Settings.Handshake;
					}
				}
				
				/// <summary>
				/// btn Properties Click
				/// </summary>
				/// <param name="sender"></param>
				/// <param name="e"></param>
				private void btnProperties_Click(object sender, System.EventArgs e)
				{
					m_Properties.ShowDialog ();
				}

				/// <summary>
                /// btn Status detail Click
                /// </summary>
                /// <param name="sender"></param>
                /// <param name="e"></param>
				private void btnDetail_Click(object sender, System.EventArgs e){
					m_Status.ShowDialog ();
				}
				
				/// <summary>
				/// タイマー Tick
				/// TimerMode ON の時のみ有効
				/// </summary>
				/// <param name="sender"></param>
				/// <param name="e"></param>
				private void timerStatus_Tick(object sender, System.EventArgs e)
				{
					// Clearing both values on every tick means that while polling is off,
					// printer_status stays 0.
					status = 0;
					printer_status = 0;
					if( bTimerStatus )
					{
						// The printer writes its status into printer_status through the ref
						// argument. The return value only says whether the read worked.
						status = printer.GetStatus (ref printer_status);
						if (status == (int)SII_RET.SII_SUCCESS)
						{
							// Shown in hex, so a status value of 26 appears as 1A.
							txtStatus.Text = "Status\r\n-Received: "+printer_status.ToString("X");
						}
						else
						{
							// A failed read stops polling and resets the button caption, so the
							// user must press GetStatus again to resume.
							txtStatus.Text = "Status\r\n-GetStatus failed. status : " + status;
							btnGetStatus.Text = "GetStatus(OFF)";
							bTimerStatus = false;
							printer_status = 0;
						}
					}
				}

				/// <summary>
				/// プリンタの接続国コード
				/// </summary>
				private SPS_COUNTRY CountryCode
				{
						// The cast turns the list position into an SPS_COUNTRY value, so the items
						// in lstCountryCode must stay in the enum's numeric order. An empty
						// selection would give -1.
						get { return (SPS_COUNTRY)lstCountryCode.SelectedIndex; }
				}
				/// <summary>
				/// プリンタのポート名
				/// </summary>
				private string PortName
				{
						// Passes the list text, such as COM1:, including the colon. It throws if
						// no item is selected, which Load prevents by selecting the first entry.
						get { return lstPortName.SelectedItem.ToString (); }
				}
				
				
				private void btnConnect_Click(object sender, System.EventArgs e)
				{
					// Each handler starts with a warning icon and upgrades to information only
					// when the call returns SII_SUCCESS. The message always shows the raw return
					// code.
					status = 0;
					msgIcon = MessageBoxIcon.Warning;

					#region DPU-S245 COM Parameter
					// Country, baud rate and timeouts are written just before Connect; this is
					// where the stored m_Baudrate reaches the printer. Handshake is not reapplied
					// and keeps whatever the settings dialog last set.
					printer.CountryCode = CountryCode;
					printer.BaudRate = m_Baudrate;
					printer.SendTimeout = m_Settings.SendTimeout;
					printer.ReceiveTimeout = m_Settings.ReceiveTimeout;
					#endregion

					status = printer.Connect(PortName);

					if (status == (int)SII_RET.SII_SUCCESS)
					{
						msgIcon = MessageBoxIcon.Information;
					}

					msgText = " Connect = "+status.ToString();
					MessageBox.Show(msgText, msgTitle, MessageBoxButtons.OK, msgIcon, MessageBoxDefaultButton.Button1);
				}

				private void btnDisconnect_Click(object sender, System.EventArgs e)
				{
					status = 0;
					msgIcon = MessageBoxIcon.Warning;
		
					status = printer.Disconnect ();
					if (status == (int)SII_RET.SII_SUCCESS)
					{
						msgIcon = MessageBoxIcon.Information;
					}

					msgText = " Disconnect = "+status.ToString();
					MessageBox.Show(msgText, msgTitle, MessageBoxButtons.OK, msgIcon, MessageBoxDefaultButton.Button1);
				}

				private void btnSendText_Click(object sender, System.EventArgs e)
				{
						status = 0;
						msgIcon = MessageBoxIcon.Warning;					
						// The shared input dialog is switched to text mode before it is shown; the
						// binary handler sets the opposite mode.
						m_Input.BinaryInputMode = false;
						DialogResult dlgResult = m_Input.ShowDialog ();

						if (dlgResult == DialogResult.OK)
						{
							status = printer.SendText (m_Input.GetTextData ());							
							if (status == (int)SII_RET.SII_SUCCESS)
							{
								msgIcon = MessageBoxIcon.Information;
							}

							msgText = " SendText = "+status.ToString();
							MessageBox.Show(msgText, msgTitle, MessageBoxButtons.OK, msgIcon, MessageBoxDefaultButton.Button1);
						}											
				}

				private void btnSendBinary_Click(object sender, System.EventArgs e)
				{
						status = 0;
						msgIcon = MessageBoxIcon.Warning;
						
						m_Input.BinaryInputMode = true;
						DialogResult dlgResult = m_Input.ShowDialog ();

						if (dlgResult == DialogResult.OK)
						{
							// The buffer is sized from the dialog's reported length and filled
							// through the ref argument. With a length of 0 the fill is skipped and
							// an empty array is still sent.
							int dataLen = m_Input.DataLength;
							byte[] data = new byte[dataLen];
							if (dataLen != 0)
							{
								m_Input.GetBinaryData (ref data,dataLen);
							}
							
							status = printer.SendBinary (data);
							if (status == (int)SII_RET.SII_SUCCESS)
							{
								msgIcon = MessageBoxIcon.Information;
							}

							msgText = " SendBinary = "+status.ToString();
							MessageBox.Show(msgText, msgTitle, MessageBoxButtons.OK, msgIcon, MessageBoxDefaultButton.Button1);
						}						
				}

				private void btnSendDataFile_Click(object sender, System.EventArgs e)
				{
						status = 0;
						msgIcon = MessageBoxIcon.Warning;

						string selFile="";
						openFileDialog1.Filter = "Text Files|*.txt|Binary Files|*.bin;*.dat|Bitmap Files|*.bmp|All Files|*.*||";
						if (openFileDialog1.ShowDialog() == DialogResult.OK)
						{
								selFile = openFileDialog1.FileName;
								
								// SendDataFile runs on the UI thread, so the wait cursor stays up
								// for the whole call.
								Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
								
								status = printer.SendDataFile (selFile);
								
								Cursor.Current = System.Windows.Forms.Cursors.Default;

								if (status == (int)SII_RET.SII_SUCCESS)
								{
									msgIcon = MessageBoxIcon.Information;
								}

						        msgText = " SendDataFile = "+status.ToString();
						        MessageBox.Show(msgText, msgTitle, MessageBoxButtons.OK, msgIcon, MessageBoxDefaultButton.Button1);
						}
						
				}

				private void btnAbort_Click(object sender, System.EventArgs e)
				{
						status = 0;
						msgIcon = MessageBoxIcon.Warning;					
						
						status =  printer.Abort ();
						if (status == (int)SII_RET.SII_SUCCESS)
						{
							msgIcon = MessageBoxIcon.Information;
						}

						msgText = " Abort = "+status.ToString();
						MessageBox.Show(msgText, msgTitle, MessageBoxButtons.OK, msgIcon, MessageBoxDefaultButton.Button1);
				}

				private void btnGetStatus_Click(object sender, System.EventArgs e)
				{			
						// The button caption mirrors bTimerStatus. The timer tick also resets both
						// when a read fails, so any change must keep the two in step.
						bTimerStatus = !bTimerStatus;
						if( bTimerStatus )
						{
							btnGetStatus.Text = "GetStatus(ON)";
						}
						else
						{
							btnGetStatus.Text = "GetStatus(OFF)";
						}
				}

				private void lstCountryCode_SelectedIndexChanged(object sender, System.EventArgs e)
				{
					// Pushes the country to the printer as soon as the selection changes, using
					// the same index-to-enum cast as CountryCode.
					printer.CountryCode = (SPS_COUNTRY)lstCountryCode.SelectedIndex;
				}
		}
}
