// Replacement for the MSComm control (MSCOMM32.OCX, outside code): the members MSSerialEntity uses.
// COM port n opens the device named by the environment variable MSCOMM_PORT_<n> (default
// /dev/ttyS<n-1>), so a socat pty pair can stand in for a serial scanner.
// The port is driven through Mono's own serial layer (MonoPosixHelper, as System.IO.Ports.SerialPort
// uses it on Linux) without SerialPort itself: Mono's SerialPort.Open always sets the DTR line,
// which a pty refuses ("Inappropriate ioctl for device").
using System;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;

namespace MSCommLib
{
	public enum HandshakeConstants
	{
		comNone = 0,
		comXOnXOff = 1,
		comRTS = 2,
		comRTSXOnXOff = 3
	}

	public class MSCommClass
	{
		private string _device;
		private int _fd = -1;
		private int _baudRate = 9600;
		private Parity _parity = Parity.None;
		private int _dataBits = 8;
		private StopBits _stopBits = StopBits.One;
		private Handshake _handshake = Handshake.None;

		public short _CommPort
		{
			set { _device = Environment.GetEnvironmentVariable("MSCOMM_PORT_" + value) ?? "/dev/ttyS" + (value - 1); }
		}

		public HandshakeConstants Handshaking
		{
			set { _handshake = (Handshake)value; }
		}

		/// <summary>"speed,parity,data,stop", e.g. "9600,N,8,1".</summary>
		public string Settings
		{
			set
			{
				string[] s = value.Split(',');
				_baudRate = int.Parse(s[0]);
				_parity = (Parity)"NOEMS".IndexOf(s[1].ToUpper()[0]);
				_dataBits = int.Parse(s[2]);
				_stopBits = s[3] == "2" ? StopBits.Two : s[3] == "1.5" ? StopBits.OnePointFive : StopBits.One;
			}
		}

		/// <summary>The driver's own buffers are used; the sizes are only taken.</summary>
		public short OutBufferSize { set { } }

		public short InBufferSize { set { } }

		public bool PortOpen
		{
			get { return _fd != -1; }
			set
			{
				if (!value)
				{
					close_serial(_fd);
					_fd = -1;
					return;
				}
				int fd = open_serial(_device);
				if (fd == -1) throw new IOException("cannot open " + _device);
				if (!set_attributes(fd, _baudRate, _parity, _dataBits, _stopBits, _handshake))
				{
					close_serial(fd);
					throw new IOException("cannot set " + _device + " to " + _baudRate + "," + _parity + "," + _dataBits + "," + _stopBits);
				}
				_fd = fd;
			}
		}

		/// <summary>Bytes waiting; setting 0 discards them.</summary>
		public short InBufferCount
		{
			get { return (short)get_bytes_in_buffer(_fd, 1); }
			set { discard_buffer(_fd, true); }
		}

		/// <summary>Everything received so far, as text; it is taken out of the buffer.</summary>
		public object Input
		{
			get
			{
				byte[] buffer = new byte[Math.Max(0, get_bytes_in_buffer(_fd, 1))];
				int read = buffer.Length == 0 ? 0 : read_serial(_fd, buffer, 0, buffer.Length);
				return Encoding.ASCII.GetString(buffer, 0, Math.Max(0, read));
			}
		}

		[DllImport("MonoPosixHelper", SetLastError = true)]
		private static extern int open_serial(string portName);

		[DllImport("MonoPosixHelper", SetLastError = true)]
		private static extern bool set_attributes(int fd, int baudRate, Parity parity, int dataBits, StopBits stopBits, Handshake handshake);

		[DllImport("MonoPosixHelper", SetLastError = true)]
		private static extern int get_bytes_in_buffer(int fd, int input);

		[DllImport("MonoPosixHelper", SetLastError = true)]
		private static extern int read_serial(int fd, byte[] buffer, int offset, int count);

		[DllImport("MonoPosixHelper", SetLastError = true)]
		private static extern int discard_buffer(int fd, bool inputBuffer);

		[DllImport("MonoPosixHelper", SetLastError = true)]
		private static extern int close_serial(int fd);
	}
}
