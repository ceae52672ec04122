// STAND-IN: not the printer's driver library, and no printer behind it. It takes the place of the
// SII.SII_Print library and the printer so that the sample builds and runs here.
// A port is a file in the folder that the environment variable SII_PORTS names (the current
// folder when it is unset): "COM1:" is the file COM1. What is sent is appended to that file, and
// the printer's status reply is the first byte of the file COM1.status, which whoever plays the
// printer writes.
using System;
using System.IO;
using System.IO.Ports;
using System.Text;

namespace SII.SII_Print
{
	/// <summary>
	/// Return codes
	/// </summary>
	public enum SII_RET
	{
		SII_SUCCESS = 0,
		SII_ERR_NOT_OPEN = -1,
		SII_ERR_ALREADY_OPEN = -2,
		SII_ERR_NO_PORT = -3,
		SII_ERR_FILE = -4,
		SII_ERR_TIMEOUT = -5,
	}

	/// <summary>
	/// International character sets, in the order of the sample's country list
	/// </summary>
	public enum SPS_COUNTRY
	{
		ENGLISH_USA,
		FRANCE,
		GERMAN,
		ENGLISH_UK,
		DANISH1,
		SWEDISH,
		ITALIAN,
		SPANISH1,
		JAPANESE,
		NORWEGIAN,
		DANISH2,
		SPANISH2,
		LATIN_AMERICA,
	}

	/// <summary>
	/// The printer on a port; the port is a file (see the top of this file)
	/// </summary>
	public class DPU_S245
	{
		private FileStream port;
		private string portPath;
		private SPS_COUNTRY countryCode;

		public DPU_S245()
		{
			PortName = "";
			PortType = "";
			BaudRate = 9600;
			SendTimeout = 1000;
			ReceiveTimeout = 1000;
			Handshake = Handshake.None;
		}

		public string PortName { get; private set; }
		public string PortType { get; private set; }
		public bool IsOpen { get { return port != null; } }
		public int BaudRate { get; set; }
		public int SendTimeout { get; set; }
		public int ReceiveTimeout { get; set; }
		public Handshake Handshake { get; set; }
		public int ByteSize { get { return 8; } }
		public StopBits StopBits { get { return StopBits.One; } }
		public Parity Parity { get { return Parity.None; } }

		/// <summary>
		/// Kept while closed and sent at the next Connect; sent at once while open
		/// </summary>
		public SPS_COUNTRY CountryCode
		{
			get { return countryCode; }
			set
			{
				countryCode = value;
				if (IsOpen)
				{
					SendCountry ();
				}
			}
		}

		/// <summary>
		/// Opens the port file, which must already exist, and sends the country in force
		/// </summary>
		public int Connect(string portName)
		{
			if (IsOpen)
			{
				return (int)SII_RET.SII_ERR_ALREADY_OPEN;
			}
			string folder = Environment.GetEnvironmentVariable ("SII_PORTS");
			string path = Path.Combine (String.IsNullOrEmpty (folder) ? "." : folder, portName.TrimEnd (':'));
			if (!File.Exists (path))
			{
				return (int)SII_RET.SII_ERR_NO_PORT;
			}
			port = new FileStream (path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
			portPath = path;
			PortName = portName;
			int letters = 0;
			while (letters < portName.Length && Char.IsLetter (portName[letters]))
			{
				letters++;
			}
			PortType = portName.Substring (0, letters);
			return SendCountry ();
		}

		public int Disconnect()
		{
			if (!IsOpen)
			{
				return (int)SII_RET.SII_ERR_NOT_OPEN;
			}
			port.Close ();
			port = null;
			return (int)SII_RET.SII_SUCCESS;
		}

		public int SendText(string text)
		{
			return SendBinary (Encoding.ASCII.GetBytes (text));
		}

		public int SendBinary(byte[] data)
		{
			if (!IsOpen)
			{
				return (int)SII_RET.SII_ERR_NOT_OPEN;
			}
			port.Write (data, 0, data.Length);
			port.Flush ();
			return (int)SII_RET.SII_SUCCESS;
		}

		public int SendDataFile(string path)
		{
			if (!IsOpen)
			{
				return (int)SII_RET.SII_ERR_NOT_OPEN;
			}
			byte[] data;
			try
			{
				data = File.ReadAllBytes (path);
			}
			catch (Exception)
			{
				return (int)SII_RET.SII_ERR_FILE;
			}
			return SendBinary (data);
		}

		/// <summary>
		/// CAN clears the line that the printer has not printed yet
		/// </summary>
		public int Abort()
		{
			return SendBinary (new byte[] { 0x18 });
		}

		/// <summary>
		/// The printer's reply is the first byte of the port's ".status" file
		/// </summary>
		public int GetStatus(ref int status)
		{
			if (!IsOpen)
			{
				return (int)SII_RET.SII_ERR_NOT_OPEN;
			}
			try
			{
				using (FileStream reply = new FileStream (portPath + ".status", FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
				{
					int first = reply.ReadByte ();
					if (first < 0)
					{
						return (int)SII_RET.SII_ERR_TIMEOUT;
					}
					status = first;
				}
			}
			catch (FileNotFoundException)
			{
				return (int)SII_RET.SII_ERR_TIMEOUT;
			}
			return (int)SII_RET.SII_SUCCESS;
		}

		/// <summary>
		/// ESC 'R' n: international character set
		/// </summary>
		private int SendCountry()
		{
			return SendBinary (new byte[] { 0x1B, 0x52, (byte)countryCode });
		}
	}
}
