// Stand-in for SQL Server used by this project's tests and local runs (it is not SQL Server):
// a TDS 7.x server on 127.0.0.1 and ::1 that hands the SQL it receives to SQLite.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Servers.SqlServer
{
    public static class TdsServer
    {
        /// <summary>sqlserver [--port N] [--data DIR] [--schema FILE]; prints "listening PORT".</summary>
        public static int Run(string[] args)
        {
            int port = 1433;
            string data = "data", schemaFile = null;
            for (int i = 1; i + 1 < args.Length; i += 2)
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--data": data = args[i + 1]; break;
                    case "--schema": schemaFile = args[i + 1]; break;
                }
            schemaFile ??= FindSchema();
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var schema = new Schema(schemaFile);
            var listeners = new List<TcpListener>();
            for (int attempt = 0; listeners.Count == 0; attempt++)
            {
                var v4 = new TcpListener(IPAddress.Loopback, port);
                v4.Start();
                int p = ((IPEndPoint)v4.LocalEndpoint).Port;
                try { var v6 = new TcpListener(IPAddress.IPv6Loopback, p); v6.Start(); listeners.Add(v6); }
                catch (SocketException) when (port == 0 && attempt < 10) { v4.Stop(); continue; }
                catch (SocketException) { }
                listeners.Add(v4);
                port = p;
            }
            foreach (TcpListener l in listeners)
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            TcpClient c = l.AcceptTcpClient();
                            new Thread(() => new Session(c, data, schema).Run()) { IsBackground = true }.Start();
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            Console.Out.WriteLine("listening " + port);
            Console.Out.Flush();
            var stop = new ManualResetEventSlim();
            using var term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); });
            using var intr = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stop.Set(); });
            if (new FileInfo("/proc/self/fd/0").LinkTarget != "/dev/null")
                new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
            stop.Wait();
            foreach (TcpListener l in listeners) l.Stop();
            return 0;
        }

        static string FindSchema()
        {
            if (File.Exists(Path.Combine("db", "schema.sql"))) return Path.Combine("db", "schema.sql");
            for (string d = AppContext.BaseDirectory; d != null; d = Path.GetDirectoryName(d))
                if (File.Exists(Path.Combine(d, "db", "schema.sql"))) return Path.Combine(d, "db", "schema.sql");
            return Path.Combine("db", "schema.sql");
        }
    }

    /// <summary>One client connection: PRELOGIN, LOGIN7, then SQL batches, RPCs and transaction requests.</summary>
    sealed class Session
    {
        static long transactions;
        readonly TcpClient client;
        readonly Stream net;
        readonly string dataDir;
        readonly Schema schema;
        static readonly Encoding Gbk = Encoding.GetEncoding(936);
        int packetSize = 4096;
        byte packetId;
        Db db;
        bool fmtOnly, browse;
        byte[] tx = new byte[8];

        public Session(TcpClient client, string dataDir, Schema schema)
        {
            this.client = client;
            net = client.GetStream();
            this.dataDir = dataDir;
            this.schema = schema;
        }

        public void Run()
        {
            try
            {
                while (Read(out int type, out int status, out byte[] d))
                {
                    // A connection reset only rolls back the open transaction and clears the
                    // FMTONLY and browse flags, while SQL Server resets all session state.
                    if ((status & 0x08) != 0) db?.Rollback();
                    if ((status & 0x18) != 0) fmtOnly = browse = false;
                    var b = new TdsBuf();
                    try
                    {
                        switch (type)
                        {
                            case 0x12: PreLogin(b); break;
                            case 0x10: Login(b, d); break;
                            case 0x01: Batch(b, d); break;
                            case 0x03: Rpc(b, d); break;
                            case 0x0E: Transaction(b, d); break;
                            // An attention request is acknowledged with a DONE carrying the
                            // attention flag; no running statement is cancelled, because each
                            // request is handled in full before the next packet is read.
                            case 0x06: b.Done(0xFD, 0x20, 0, 0); break;
                            default: throw new NotSupportedException("request type " + type);
                        }
                    }
                    catch (Exception e) when (!(e is IOException))
                    {
                        b = new TdsBuf();
                        b.Error(50000, e.Message);
                        b.Done(0xFD, 0x02, 0, 0);
                    }
                    Send(b);
                }
            }
            catch (Exception) { }
            finally { db?.Dispose(); client.Close(); }
        }

        bool Read(out int type, out int status, out byte[] data)
        {
            var body = new MemoryStream();
            var h = new byte[8];
            type = status = 0;
            data = null;
            do
            {
                if (!Fill(h)) return false;
                if (body.Length == 0) { type = h[0]; status = h[1]; }
                var part = new byte[((h[2] << 8) | h[3]) - 8];
                if (!Fill(part)) return false;
                body.Write(part, 0, part.Length);
            } while ((h[1] & 0x01) == 0);
            data = body.ToArray();
            return true;
        }

        bool Fill(byte[] buf)
        {
            for (int n = 0, r; n < buf.Length; n += r)
                if ((r = net.Read(buf, n, buf.Length - n)) == 0) return false;
            return true;
        }

        void Send(TdsBuf b)
        {
            byte[] all = b.M.ToArray();
            int max = packetSize - 8, off = 0;
            do
            {
                int n = Math.Min(max, all.Length - off);
                var p = new byte[n + 8];
                p[0] = 0x04; p[1] = (byte)(off + n >= all.Length ? 1 : 0);
                // Every connection reports the same SPID in the packet header, whereas SQL Server
                // gives each session its own.
                p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[5] = 0x34; p[6] = ++packetId;
                Buffer.BlockCopy(all, off, p, 8, n);
                net.Write(p, 0, p.Length);
                off += n;
            } while (off < all.Length);
            net.Flush();
        }

        // PRELOGIN answer: VERSION, ENCRYPTION = not supported, INSTOPT, THREADID, MARS off.
        static void PreLogin(TdsBuf b)
        {
            byte[][] opts = { new byte[] { 15, 0, 7, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int off = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++) { b.B(i); b.B(off >> 8); b.B(off); b.B(0); b.B(opts[i].Length); off += opts[i].Length; }
            b.B(0xFF);
            foreach (byte[] o in opts) b.Raw(o);
        }

        /// <summary>
        /// The login and password in LOGIN7 are never read or checked, so any credentials are
        /// accepted, unlike SQL Server.
        /// </summary>
        void Login(TdsBuf b, byte[] d)
        {
            uint version = BitConverter.ToUInt32(d, 4);
            packetSize = Math.Max(512, BitConverter.ToInt32(d, 8));
            string database = Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, 68), BitConverter.ToUInt16(d, 70) * 2);
            if (database == "") database = "master";
            db = new Db(dataDir, database, schema);
            b.Env(1, database, "master");
            b.Env(7, TdsBuf.Collation, new byte[0]);
            b.Token(0xAD, t =>
            {
                t.B(1); t.B((int)(version >> 24)); t.B((int)(version >> 16)); t.B((int)(version >> 8)); t.B((int)version);
                t.BStr("Microsoft SQL Server"); t.B(15); t.B(0); t.B(7); t.B(0xD0);
            });
            // The packet size the client asks for is taken as given, with only a floor of 512
            // bytes, rather than being limited to what a server allows.
            b.Env(4, packetSize.ToString(CultureInfo.InvariantCulture), "4096");
            b.Done(0xFD, 0, 0, 0);
        }

        static int SkipHeaders(byte[] d) => d.Length >= 4 ? BitConverter.ToInt32(d, 0) : 0;

        void Batch(TdsBuf b, byte[] d)
        {
            int p = SkipHeaders(d);
            Execute(b, Encoding.Unicode.GetString(d, p, d.Length - p), null, 0xFD);
            b.Final();
        }

        /// <summary>Runs the statements of a batch or procedure body; false after an error (which ends it).</summary>
        bool Execute(TdsBuf b, string sql, IDictionary<string, object> prms, int doneToken)
        {
            foreach (string stmt in Sql.Split(sql))
            {
                Match set = Regex.Match(stmt, @"^SET\s+(\w+)(?:\s+(ON|OFF))?", RegexOptions.IgnoreCase);
                if (set.Success)
                {
                    bool on = set.Groups[2].Value.Equals("ON", StringComparison.OrdinalIgnoreCase);
                    if (set.Groups[1].Value.Equals("FMTONLY", StringComparison.OrdinalIgnoreCase)) fmtOnly = on;
                    if (set.Groups[1].Value.Equals("NO_BROWSETABLE", StringComparison.OrdinalIgnoreCase)) browse = on;
                    continue;
                }
                try
                {
                    foreach (Result r in db.Exec(Sql.Translate(stmt, schema), prms, fmtOnly))
                    {
                        if (r.Cols != null) b.ResultSet(r, browse);
                        b.Done(doneToken, 0x01 | (r.Count >= 0 ? 0x10 : 0), r.CurCmd, r.Count);
                    }
                }
                catch (Exception e) when (e is SqlError || e is Microsoft.Data.Sqlite.SqliteException)
                {
                    // Only "no such table" is given SQL Server's error number 208; every other
                    // failure is reported as 50000.
                    b.Error(e.Message.Contains("no such table") ? 208 : 50000, e.Message);
                    b.Done(doneToken, 0x03, 0, 0);
                    return false;
                }
            }
            return true;
        }

        // RPC: sp_executesql (by id 10 or name) or a stored procedure of the schema, by name.
        void Rpc(TdsBuf b, byte[] d)
        {
            var r = new Reader(d, SkipHeaders(d));
            int nameLen = r.U16();
            string proc = nameLen == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "?") : r.Str(nameLen);
            r.U16();
            var args = new List<KeyValuePair<string, object>>();
            while (r.P < d.Length && d[r.P] != 0x80 && d[r.P] != 0xFF)
            {
                string name = r.Str(r.B());
                r.B();
                args.Add(new KeyValuePair<string, object>(name, Param(r)));
            }
            var prms = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            string body;
            proc = Sql.Name(proc);
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) && args.Count > 0)
            {
                body = args[0].Value as string ?? "";
                foreach (var a in args.Skip(2)) prms[a.Key] = a.Value;
            }
            else if (!schema.Procs.TryGetValue(proc, out body))
            {
                b.Error(2812, "Could not find stored procedure '" + proc + "'.");
                b.Done(0xFE, 0x02, 0, 0);
                return;
            }
            else foreach (var a in args) prms[a.Key.StartsWith("@") ? a.Key : "@" + a.Key] = a.Value;
            bool ok = Execute(b, body, prms, 0xFF);
            // The return status is always 0 and no output parameters are sent back, unlike SQL
            // Server, which returns the procedure's RETURN value and its output parameters.
            if (ok) { b.B(0x79); b.U32(0); }
            b.Done(0xFE, ok ? 0 : 0x02, 0, 0);
        }

        /// <summary>Reads one RPC parameter value (TYPE_INFO then data).</summary>
        static object Param(Reader r)
        {
            int t = r.B();
            switch (t)
            {
                case 0x1F: return null;
                case 0x30: case 0x32: return (long)r.B();
                case 0x34: return (long)(short)r.U16();
                case 0x38: return (long)r.I32();
                case 0x7F: case 0x3E: case 0x3D: case 0x3C: return Fixed(t, r, 8);
                case 0x3B: case 0x3A: case 0x7A: return Fixed(t, r, 4);
                case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24:
                    r.B();
                    int len = r.B();
                    return len == 0 ? null : Fixed(t, r, len);
                case 0x6A: case 0x6C:
                    {
                        r.B(); r.B();
                        int scale = r.B(), n = r.B();
                        if (n == 0) return null;
                        bool positive = r.B() == 1;
                        byte[] m = r.Bytes(n - 1);
                        var parts = new int[4];
                        Buffer.BlockCopy(m, 0, parts, 0, Math.Min(12, m.Length));
                        return new decimal(parts[0], parts[1], parts[2], !positive, (byte)scale);
                    }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                    {
                        int max = r.U16();
                        bool chars = t != 0xA5 && t != 0xAD;
                        if (chars) r.Bytes(5);
                        byte[] v;
                        if (max == 0xFFFF) v = r.Plp();
                        else { int n = r.U16(); v = n == 0xFFFF ? null : r.Bytes(n); }
                        if (v == null || !chars) return v;
                        return t == 0xE7 || t == 0xEF ? Encoding.Unicode.GetString(v) : Gbk.GetString(v);
                    }
                case 0x23: case 0x63: case 0x22:
                    {
                        r.I32();
                        if (t != 0x22) r.Bytes(5);
                        int n = r.I32();
                        if (n == -1) return null;
                        byte[] v = r.Bytes(n);
                        return t == 0x63 ? Encoding.Unicode.GetString(v) : t == 0x23 ? Gbk.GetString(v) : v;
                    }
            }
            throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
        }

        static object Fixed(int t, Reader r, int len)
        {
            switch (t)
            {
                case 0x6D: case 0x3E: case 0x3B: return len == 4 ? (double)BitConverter.ToSingle(r.Bytes(4), 0) : BitConverter.ToDouble(r.Bytes(8), 0);
                case 0x6F: case 0x3D: case 0x3A:
                    if (len == 4) return new DateTime(1900, 1, 1).AddDays(r.U16()).AddMinutes(r.U16());
                    return new DateTime(1900, 1, 1).AddDays(r.I32()).AddMilliseconds(Math.Round((uint)r.I32() / 0.3));
                case 0x6E: case 0x3C: case 0x7A:
                    return len == 4 ? r.I32() / 10000m : (((long)r.I32() << 32) | (uint)r.I32()) / 10000m;
                case 0x24: return new Guid(r.Bytes(16)).ToString();
                case 0x68: case 0x32: return (long)(r.B() != 0 ? 1 : 0);
            }
            byte[] v = r.Bytes(len);
            return len == 1 ? v[0] : len == 2 ? BitConverter.ToInt16(v, 0) : len == 4 ? (long)BitConverter.ToInt32(v, 0) : BitConverter.ToInt64(v, 0);
        }

        // Transaction manager requests: begin (5), commit (7), rollback (8).
        void Transaction(TdsBuf b, byte[] d)
        {
            var r = new Reader(d, SkipHeaders(d));
            int request = r.U16();
            if (request == 5)
            {
                db.Begin();
                // The transaction descriptor is just a process-wide counter, not a server-issued
                // descriptor.
                tx = BitConverter.GetBytes(Interlocked.Increment(ref transactions));
                b.Env(8, tx, new byte[0]);
            }
            else if (request == 7 || request == 8)
            {
                if (request == 7) db.Commit(); else db.Rollback();
                b.Env(request == 7 ? 9 : 10, new byte[0], tx);
            }
            // Transaction requests other than begin, commit and rollback, such as savepoints, get
            // a plain DONE and change nothing, whereas SQL Server acts on them.
            b.Done(0xFD, 0, 0, 0);
        }

        sealed class Reader
        {
            readonly byte[] d;
            public int P;
            public Reader(byte[] d, int p) { this.d = d; P = p; }
            public int B() => d[P++];
            public int U16() { P += 2; return BitConverter.ToUInt16(d, P - 2); }
            public int I32() { P += 4; return BitConverter.ToInt32(d, P - 4); }
            public byte[] Bytes(int n) { var v = new byte[n]; Buffer.BlockCopy(d, P, v, 0, n); P += n; return v; }
            public string Str(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));

            public byte[] Plp()
            {
                long total = BitConverter.ToInt64(d, P);
                P += 8;
                if (total == -1) return null;
                var m = new MemoryStream();
                for (int n; (n = I32()) != 0;) m.Write(Bytes(n), 0, n);
                return m.ToArray();
            }
        }
    }
}
