// Stand-in for the IO module (a device, not real hardware): a Modbus/TCP slave on loopback that
// keeps its holding registers. Function 16 (write multiple registers) gets a normal reply and
// prints one line "write unit=<id> start=0x<addr> words=<hex words, comma-separated>"; any other
// function gets exception 01 (illegal function).
// Usage: Servers modbus [--port N] [--data DIR]; prints "listening <port>", stops on stdin EOF.
using System.Net;
using System.Net.Sockets;

namespace Servers
{
    public static class ModbusSlave
    {
        private static readonly ushort[] Registers = new ushort[65536];

        public static int Run(string[] args)
        {
            int port = 0;
            for (int i = 1; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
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
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
            while (Console.In.ReadLine() != null) { }
            listener.Stop();
            return 0;
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    while (true)
                    {
                        byte[] header = new byte[7];
                        stream.ReadExactly(header);
                        byte[] pdu = new byte[((header[4] << 8) | header[5]) - 1];
                        stream.ReadExactly(pdu);
                        byte[] reply;
                        if (pdu[0] == 16 && pdu.Length >= 6)
                        {
                            int start = (pdu[1] << 8) | pdu[2];
                            // Quantity and the byte count in pdu[5] are not checked here. The
                            // Modbus specification answers exception 03 when the quantity is
                            // outside 1 to 123 or the byte count is not twice it.
                            int count = (pdu[3] << 8) | pdu[4];
                            var words = new List<string>();
                            lock (Registers)
                            {
                                for (int i = 0; i < count; i++)
                                {
                                    Registers[(start + i) & 0xFFFF] = (ushort)((pdu[6 + 2 * i] << 8) | pdu[7 + 2 * i]);
                                    words.Add(Registers[(start + i) & 0xFFFF].ToString("X4"));
                                }
                                Console.WriteLine("write unit=" + header[6] + " start=0x" + start.ToString("X4") + " words=" + string.Join(",", words));
                            }
                            reply = new byte[] { 16, pdu[1], pdu[2], pdu[3], pdu[4] };
                        }
                        else
                        {
                            reply = new byte[] { (byte)(pdu[0] | 0x80), 1 };
                        }
                        byte[] frame = new byte[7 + reply.Length];
                        Array.Copy(header, frame, 4);
                        frame[5] = (byte)(reply.Length + 1);
                        frame[6] = header[6];
                        Array.Copy(reply, 0, frame, 7, reply.Length);
                        stream.Write(frame);
                    }
                }
                catch (Exception e) when (e is IOException || e is EndOfStreamException) { }
            }
        }
    }
}
