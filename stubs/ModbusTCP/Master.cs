// Replacement for the outside ModbusTCP library's Master (outside code): a Modbus/TCP client
// that sends real "write multiple registers" (function 16) requests and reads the replies.
using System;
using System.IO;
using System.Net.Sockets;

namespace ModbusTCP
{
	public class Master : IDisposable
	{
		private readonly TcpClient _client;
		private ushort _transaction;

		public Master(string ip, ushort port)
		{
			_client = new TcpClient(ip, port);
			_client.ReceiveTimeout = 5000;
		}

		/// <summary>
		/// Writes numBytes bytes of values (big-endian words) from startAddress on unit id.
		/// An exception reply from the device is thrown as an exception.
		/// </summary>
		public void WriteMultipleRegister(int id, int startAddress, byte numBytes, byte[] values)
		{
			int length = 7 + numBytes;
			byte[] frame = new byte[6 + length];
			_transaction++;
			frame[0] = (byte)(_transaction >> 8);
			frame[1] = (byte)_transaction;
			frame[4] = (byte)(length >> 8);
			frame[5] = (byte)length;
			frame[6] = (byte)id;
			frame[7] = 16;
			frame[8] = (byte)(startAddress >> 8);
			frame[9] = (byte)startAddress;
			frame[10] = (byte)(numBytes / 2 >> 8);
			frame[11] = (byte)(numBytes / 2);
			frame[12] = numBytes;
			Array.Copy(values, 0, frame, 13, numBytes);
			NetworkStream stream = _client.GetStream();
			stream.Write(frame, 0, frame.Length);

			byte[] header = Read(stream, 8);
			byte[] rest = Read(stream, ((header[4] << 8) | header[5]) - 2);
			if ((header[7] & 0x80) != 0)
			{
				throw new IOException("Modbus exception " + rest[0] + " on function 16");
			}
		}

		public void Dispose()
		{
			_client.Close();
		}

		private static byte[] Read(NetworkStream stream, int count)
		{
			byte[] buffer = new byte[count];
			for (int read = 0; read < count; )
			{
				int n = stream.Read(buffer, read, count - read);
				if (n == 0) throw new IOException("Modbus connection closed");
				read += n;
			}
			return buffer;
		}
	}
}
