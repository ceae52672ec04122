/*
 * Drives FormMain through its buttons and dialogs on the UI thread and checks the bytes written to
 * the COM1 port file and the message texts. Each test gets a new temporary port folder that holds
 * an empty COM1, set through SII_PORTS. Dispose stops the status timer, disconnects and deletes
 * the folder. Private controls are reached by reflection through Field. Click adds an
 * Application.Idle handler that closes message boxes, keeps their text, and passes any other
 * dialog to a callback. Every successful Connect first sends the country command, so the expected
 * bytes begin with 1B-52-00.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SII.SII_Print;
using Xunit;

namespace Sample
{
	/// <summary>
	/// Each job through FormMain as Main builds it, with the stand-in printer on port files in a
	/// temporary SII_PORTS folder. Dialogs are answered from Application.Idle, which Mono raises
	/// while a modal dialog runs.
	/// </summary>
	public class FormMainTests : IDisposable
	{
		private readonly string ports;
		private readonly FormMain main;
		private readonly List<string> messages = new List<string> ();

		public FormMainTests()
		{
			// A random folder name keeps each test's port files apart.
			ports = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
			Directory.CreateDirectory (ports);
			// Only COM1 exists, so connecting to the second port in the list fails with -3.
			File.WriteAllBytes (Path.Combine (ports, "COM1"), new byte[0]);
			Environment.SetEnvironmentVariable ("SII_PORTS", ports);
			main = new FormMain ();
			main.Show ();
			Application.DoEvents ();
		}

		public void Dispose()
		{
			// The timer is stopped first so that no tick polls the printer while teardown runs.
			Field<System.Windows.Forms.Timer> (main, "timerStatus").Enabled = false;
			// printer is static and shared by every test, so it must be closed here for the next
			// test to connect.
			FormMain.printer.Disconnect ();
			// Dialogs left to the finalizer reach for their owner's disposed fonts under Mono.
			main.m_Settings.Dispose ();
			main.m_Properties.Dispose ();
			main.m_Status.Dispose ();
			main.m_Input.Dispose ();
			main.Close ();
			Directory.Delete (ports, true);
		}

		private static T Field<T>(object owner, string name)
		{
			// Walks up the base types because GetField does not return private fields that a base
			// class declares.
			for (Type type = owner.GetType (); ; type = type.BaseType)
			{
				FieldInfo field = type.GetField (name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (field != null)
				{
					return (T)field.GetValue (owner);
				}
			}
		}

		/// <summary>
		/// Clicks a button of FormMain. A MessageBox that opens meanwhile is closed and its text
		/// kept in messages; any other dialog is handed to answer.
		/// </summary>
		private void Click(string button, Action<Form> answer = null)
		{
			// seen handles each dialog only once, though Idle fires many times while the dialog
			// stays open, for example after a refused OK.
			HashSet<Form> seen = new HashSet<Form> ();
			EventHandler idle = delegate
			{
				// ToList takes a copy because closing a form inside the loop changes OpenForms.
				foreach (Form form in Application.OpenForms.Cast<Form> ().ToList ())
				{
					if (form == main || !form.Visible || !seen.Add (form))
					{
						continue;
					}
					if (form.GetType ().Name == "MessageBoxForm")
					{
						// The text is read from the message box's msgbox_text field so tests can
						// compare exact strings.
						messages.Add (Field<string> (form, "msgbox_text"));
						form.Close ();
					}
					else
					{
						answer (form);
					}
				}
			};
			Application.Idle += idle;
			try
			{
				// PerformClick returns only after any modal dialog it opens has closed, so the
				// Idle handling runs inside this call.
				Field<Button> (main, button).PerformClick ();
			}
			finally
			{
				// The handler is removed even when an assertion inside answer throws.
				Application.Idle -= idle;
			}
		}

		private static void Press(Form form, string button)
		{
			Field<Button> (form, button).PerformClick ();
		}

		private string Port(string name)
		{
			return Path.Combine (ports, name);
		}

		private string Sent()
		{
			// BitConverter.ToString gives dash-separated hex, such as 1B-52-00.
			return BitConverter.ToString (File.ReadAllBytes (Port ("COM1")));
		}

		/// <summary>
		/// Pumps messages, so timers tick and views fill, until done or five seconds have passed
		/// </summary>
		private static void PumpUntil(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds (5);
			while (!done () && DateTime.Now < end)
			{
				Application.DoEvents ();
				// The short sleep keeps the loop from spinning while timers and background work
				// catch up.
				Thread.Sleep (20);
			}
		}

		/// <summary>
		/// Pumps messages, so the status timer ticks, until the status box holds the text
		/// </summary>
		private void WaitForStatus(string text)
		{
			TextBox box = Field<TextBox> (main, "txtStatus");
			PumpUntil (() => box.Text.Contains (text));
			// This assertion reports the missing text if the five seconds ran out.
			Assert.Contains (text, box.Text);
		}

		[Fact]
		public void StartSelectsFirstPortAndCountry()
		{
			Assert.Equal ("COM1:", Field<ListBox> (main, "lstPortName").SelectedItem);
			Assert.Equal ("ENGLISH_USA", Field<ListBox> (main, "lstCountryCode").SelectedItem);
			Assert.Equal (SPS_COUNTRY.ENGLISH_USA, FormMain.printer.CountryCode);
		}

		[Fact]
		public void ConnectSendsCountryAndMissingPortFails()
		{
			// Index 1 names a port with no file behind it.
			Field<ListBox> (main, "lstPortName").SelectedIndex = 1;
			Click ("btnConnect");
			Assert.False (FormMain.printer.IsOpen);

			Field<ListBox> (main, "lstPortName").SelectedIndex = 0;
			Click ("btnConnect");
			Assert.True (FormMain.printer.IsOpen);
			// Only the country command appears, because the failed connect wrote nothing.
			Assert.Equal ("1B-52-00", Sent ());
			Assert.Equal (new[] { " Connect = -3", " Connect = 0" }, messages);
		}

		[Fact]
		public void CountryIsSentWhileConnected()
		{
			Click ("btnConnect");
			Field<ListBox> (main, "lstCountryCode").SelectedIndex = 2;
			// Selecting index 2 while connected appends 1B-52-02 at once.
			Assert.Equal ("1B-52-00-1B-52-02", Sent ());
		}

		[Fact]
		public void DisconnectClosesThePort()
		{
			Click ("btnConnect");
			Click ("btnDisconnect");
			Assert.False (FormMain.printer.IsOpen);
			Assert.Equal (" Disconnect = 0", messages[1]);
		}

		[Fact]
		public void SettingsApplyAndEmptyTimeoutIsRefused()
		{
			Click ("btnSettings", delegate (Form form)
			{
				Field<ComboBox> (form, "cmbBaudrate").SelectedItem = "57600";
				Field<TextBox> (form, "txtSendTimeout").Text = "2500";
				Field<TextBox> (form, "txtReceiveTimeout").Text = "3000";
				Field<ComboBox> (form, "cmbFlowControl").SelectedIndex = 2;
				Press (form, "btnOK");
			});
			Assert.Equal (2500, FormMain.printer.SendTimeout);
			Assert.Equal (3000, FormMain.printer.ReceiveTimeout);
			Assert.Equal (System.IO.Ports.Handshake.RequestToSend, FormMain.printer.Handshake);
			// The timeouts and flow control reach the printer as soon as OK is pressed, but the
			// baud rate only reaches it at Connect.
			Assert.NotEqual (57600, FormMain.printer.BaudRate);
			Click ("btnConnect");
			Assert.Equal (57600, FormMain.printer.BaudRate);

			Click ("btnSettings", delegate (Form form)
			{
				Field<TextBox> (form, "txtReceiveTimeout").Text = "";
				Press (form, "btnOK");
				// The refused value keeps the dialog open.
				Assert.True (form.Visible);
				Press (form, "btnCancel");
			});
			Assert.Equal ("Receive Timeout must be a whole number of 0 or more.", messages[1]);
			Assert.Equal (3000, main.m_Settings.ReceiveTimeout);
			Click ("btnSettings", delegate (Form form)
			{
				// Load refills the box from the stored 3000, so the empty text typed before Cancel
				// is gone.
				Assert.Equal ("3000", Field<TextBox> (form, "txtReceiveTimeout").Text);
				Press (form, "btnCancel");
			});
		}

		[Fact]
		public void PropertiesShowThePrinter()
		{
			Click ("btnConnect");
			Dictionary<string, string> shown = new Dictionary<string, string> ();
			Click ("btnProperties", delegate (Form form)
			{
				foreach (string box in new[] { "txtPortType", "txtPortName", "txtPortOpenStatus", "txtBaudrate", "txtCountryCode" })
				{
					shown[box] = Field<TextBox> (form, box).Text;
				}
				form.Close ();
			});
			Assert.Equal ("COM", shown["txtPortType"]);
			Assert.Equal ("COM1:", shown["txtPortName"]);
			Assert.Equal ("True", shown["txtPortOpenStatus"]);
			Assert.Equal ("115200", shown["txtBaudrate"]);
			Assert.Equal ("ENGLISH_USA", shown["txtCountryCode"]);
		}

		[Fact]
		public void SendTextSendsTypedLines()
		{
			Click ("btnConnect");
			Click ("btnSendText", delegate (Form form)
			{
				Field<TextBox> (form, "txtData").Text = "Hi\r\nthere";
				Press (form, "btnOK");
			});
			// "Hi\r\nthere" in ASCII is 48 69 0D 0A 74 68 65 72 65, after the country bytes.
			Assert.Equal ("1B-52-00-48-69-0D-0A-74-68-65-72-65", Sent ());
		}

		[Fact]
		public void SendBinarySendsHexBytesAndRefusesBadToken()
		{
			Click ("btnConnect");
			Click ("btnSendBinary", delegate (Form form)
			{
				Field<TextBox> (form, "txtData").Text = "1B 40\r\n41";
				Press (form, "btnOK");
			});
			Assert.Equal ("1B-52-00-1B-40-41", Sent ());

			Click ("btnSendBinary", delegate (Form form)
			{
				Field<TextBox> (form, "txtData").Text = "0A 4G";
				Press (form, "btnOK");
				Press (form, "btnCancel");
			});
			// The refused input sent nothing, so the file is unchanged.
			Assert.Equal ("1B-52-00-1B-40-41", Sent ());
			Assert.Equal ("Not a hex byte: 4G", messages[2]);
		}

		[Fact]
		public void SendDataFileListsAndSendsTheBinaryFile()
		{
			File.WriteAllBytes (Port ("data.bin"), new byte[] { 0x41, 0x00, 0xFF });
			Click ("btnConnect");
			List<string> listed = new List<string> ();
			Click ("btnSendDataFile", delegate (Form form)
			{
				OpenFileDialog dialog = Field<OpenFileDialog> (main, "openFileDialog1");
				// Entering the folder path and pressing Open moves the dialog into the port
				// folder.
				Field<ComboBox> (dialog, "fileNameComboBox").Text = ports;
				Field<Button> (dialog, "openSaveButton").PerformClick ();
				// The Binary Files filter should leave data.bin as the only item, which hides
				// COM1.
				Field<ComboBox> (dialog, "fileTypeComboBox").SelectedItem = "Binary Files";
				// The file view fills in the background.
				ListView view = Field<ListView> (dialog, "mwfFileView");
				PumpUntil (() => view.Items.Count != 0);
				foreach (ListViewItem item in view.Items)
				{
					listed.Add (item.Text);
				}
				Field<ComboBox> (dialog, "fileNameComboBox").Text = "data.bin";
				Field<Button> (dialog, "openSaveButton").PerformClick ();
			});
			Assert.Equal (new[] { "data.bin" }, listed);
			Assert.Equal ("1B-52-00-41-00-FF", Sent ());
			Assert.Equal (" SendDataFile = 0", messages[1]);
		}

		[Fact]
		public void AbortSendsCancel()
		{
			Click ("btnConnect");
			Click ("btnAbort");
			Assert.Equal ("1B-52-00-18", Sent ());
		}

		[Fact]
		public void GetStatusPollsUntilNoReply()
		{
			// The printer reply is the single byte 0x1A.
			File.WriteAllBytes (Port ("COM1.status"), new byte[] { 0x1A });
			Click ("btnConnect");
			Click ("btnGetStatus");
			Assert.Equal ("GetStatus(ON)", Field<Button> (main, "btnGetStatus").Text);
			WaitForStatus ("-Received: 1A");

			// Without the reply file GetStatus returns -5, which ends the polling and turns the
			// button back to OFF.
			File.Delete (Port ("COM1.status"));
			WaitForStatus ("GetStatus failed. status : -5");
			Assert.Equal ("GetStatus(OFF)", Field<Button> (main, "btnGetStatus").Text);
		}

		[Fact]
		public void StatusDetailShowsTheFields()
		{
			// 0x23 has bits 0, 1 and 5 set: paper out and head up are errors, and the battery
			// field is 1.
			File.WriteAllBytes (Port ("COM1.status"), new byte[] { 0x23 });
			Click ("btnConnect");
			Click ("btnGetStatus");
			WaitForStatus ("-Received: 23");
			List<string> shown = new List<string> ();
			Click ("btnDetail", delegate (Form form)
			{
				foreach (string box in new[] { "txtStatus", "txtPaperOut", "txtHeadUp", "txtVpVoltage", "txtHeadTemperature", "txtDipSwitch", "txtBattery" })
				{
					shown.Add (Field<TextBox> (form, box).Text);
				}
				form.Close ();
			});
			Assert.Equal (new[] { "23", "Error", "Error", "OK", "OK", "OK", "7.5 to 8.0 V" }, shown);
		}
	}
}
