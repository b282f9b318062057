// Stand-in for the vendor library's file-socket client (outside code): a real TCP file transfer.
// Each file travels as [int32 name length][UTF-8 name][int64 content length][content], little-endian;
// the base-code server stand-in (stubs/Servers/BaseCodeServer.cs) speaks the same framing.
// Connect works on a socket thread: ConnectedServer (or OnError) is raised there, then the files the
// server sends are saved under FileSocketConstants.LogPath until it closes the connection, and
// ClientReceiveFile lists their paths.
using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Dorvilix.Commerce.Comlib
{
	public delegate void SocketEvent(object sender, SocketFileListEventArgs e);

	public delegate void OnErrorEvent(object sender, SocketException socketException);

	public delegate void NetEvent(object sender, NetEventArgs e);

	public class NetEventArgs : EventArgs
	{
	}

	public class SocketFileListEventArgs : EventArgs
	{
		public SocketFileListEventArgs(ArrayList fileList)
		{
			FileList = fileList;
		}

		public ArrayList FileList { get; private set; }
	}

	public static class FileSocketConstants
	{
		/// <summary>Folder the received files are saved in ('\' is taken as the folder separator).</summary>
		public static string LogPath { get; set; }

		public static string ZipFilePath { get; set; }
	}

	public class FileSocketClient
	{
		private readonly string _serverIP;
		private readonly int _port;
		private readonly TcpClient _client = new TcpClient();

		public event SocketEvent ClientReceiveFile;
		public event OnErrorEvent OnError;
		public event NetEvent ConnectedServer;

		public FileSocketClient(string serverIP, int port)
		{
			_serverIP = serverIP;
			_port = port;
		}

		public void Connect()
		{
			Thread thread = new Thread(Run);
			thread.IsBackground = true;
			thread.Start();
		}

		public void SendFile(string filePath)
		{
			byte[] name = Encoding.UTF8.GetBytes(Path.GetFileName(filePath.Replace('\\', '/')));
			byte[] content = File.ReadAllBytes(filePath);
			BinaryWriter writer = new BinaryWriter(_client.GetStream());
			writer.Write(name.Length);
			writer.Write(name);
			writer.Write((long)content.Length);
			writer.Write(content);
			writer.Flush();
		}

		public void Close()
		{
			_client.Close();
		}

		private void Run()
		{
			try
			{
				_client.Connect(_serverIP, _port);
				if (ConnectedServer != null) ConnectedServer(this, new NetEventArgs());
				Stream stream = _client.GetStream();
				BinaryReader reader = new BinaryReader(stream);
				string folder = (FileSocketConstants.LogPath ?? ".").Replace('\\', Path.DirectorySeparatorChar);
				Directory.CreateDirectory(folder);
				ArrayList files = new ArrayList();
				int first;
				while ((first = stream.ReadByte()) >= 0)
				{
					int nameLength = first | reader.ReadByte() << 8 | reader.ReadByte() << 16 | reader.ReadByte() << 24;
					string name = Path.GetFileName(Encoding.UTF8.GetString(ReadExactly(reader, nameLength)));
					byte[] content = ReadExactly(reader, (int)reader.ReadInt64());
					string path = Path.Combine(folder, name);
					File.WriteAllBytes(path, content);
					files.Add(path);
				}
				if (ClientReceiveFile != null) ClientReceiveFile(this, new SocketFileListEventArgs(files));
			}
			catch (SocketException e)
			{
				RaiseError(e);
			}
			catch (IOException e)
			{
				RaiseError(e.InnerException as SocketException ?? new SocketException((int)SocketError.ConnectionReset));
			}
			catch (ObjectDisposedException)
			{
				// Closed by Close().
			}
		}

		private static byte[] ReadExactly(BinaryReader reader, int count)
		{
			byte[] bytes = reader.ReadBytes(count);
			if (bytes.Length != count) throw new EndOfStreamException();
			return bytes;
		}

		private void RaiseError(SocketException e)
		{
			if (OnError != null) OnError(this, e);
		}
	}
}
