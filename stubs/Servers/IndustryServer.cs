// Stand-in for the industry management machine that BytesSocket talks to (not a real server).
// A request is one line "NAME~crc\n" (crc: hex CRC32 of NAME's ASCII bytes). If the CRC matches and
// DATA/NAME.txt exists, the reply is its lines, each ending in CRLF, then "~" and the 8-digit hex
// CRC32 of those lines; then the connection is closed. A wrong CRC gets no data.
// Usage: Servers industry [--port N] [--data DIR]; prints "listening <port>", stops on stdin EOF.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Servers
{
    public static class IndustryServer
    {
        public static int Run(string[] args)
        {
            int port = 0;
            string data = ".";
            for (int i = 1; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--data") data = args[++i];
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening " + ((IPEndPoint)listener.LocalEndpoint).Port);
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        ThreadPool.QueueUserWorkItem(_ => Serve(client, data));
                    }
                }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
            while (Console.In.ReadLine() != null) { }
            listener.Stop();
            return 0;
        }

        private static void Serve(TcpClient client, string data)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 10000;
                    var request = new List<byte>();
                    int b;
                    while ((b = stream.ReadByte()) >= 0 && b != '\n') request.Add((byte)b);
                    string line = Encoding.UTF8.GetString(request.ToArray()).TrimEnd('\r');
                    int mark = line.LastIndexOf('~');
                    if (mark < 0) return;
                    string name = line.Substring(0, mark);
                    if (!ulong.TryParse(line.Substring(mark + 1), System.Globalization.NumberStyles.HexNumber, null, out ulong crc)
                        || crc != Crc32(name))
                        return;
                    string file = Path.Combine(data, name + ".txt");
                    if (name != Path.GetFileName(name) || !File.Exists(file)) return;
                    var lines = new StringBuilder();
                    foreach (string l in File.ReadAllLines(file))
                        if (l.Length > 0) lines.Append(l).Append("\r\n");
                    byte[] reply = Encoding.UTF8.GetBytes(lines + "~" + Crc32(lines.ToString()).ToString("X8"));
                    stream.Write(reply, 0, reply.Length);
                }
                catch (IOException) { }
            }
        }

        /// <summary>CRC32 (reflected, 0xEDB88320) of the text's ASCII bytes, as RFIDApplication.Common.CRC32 computes it.</summary>
        private static ulong Crc32(string text)
        {
            uint value = 0xffffffff;
            foreach (byte b in Encoding.ASCII.GetBytes(text))
            {
                value ^= b;
                for (int j = 0; j < 8; j++) value = (value & 1) != 0 ? (value >> 1) ^ 0xEDB88320 : value >> 1;
            }
            return value ^ 0xffffffff;
        }
    }
}
