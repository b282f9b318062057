// Stand-in for SQL Server used by this project's tests and local runs (it is not SQL Server):
// TDS token writing (results, errors, environment changes) and the column types it sends.
using System.Globalization;
using System.Text;

namespace Servers.SqlServer
{
    /// <summary>A growing buffer of TDS tokens (little-endian).</summary>
    sealed class TdsBuf
    {
        // Collation Chinese_PRC_CI_AS: LCID 0x0804 (code page 936), ignore case/kana/width, sort id 0.
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        public readonly MemoryStream M = new MemoryStream();
        int lastDone = -1;

        public int Pos => (int)M.Length;
        public void B(int v) => M.WriteByte((byte)v);
        public void U16(int v) { B(v); B(v >> 8); }
        public void U32(long v) { U16((int)v); U16((int)(v >> 16)); }
        public void U64(long v) { U32(v); U32(v >> 32); }
        public void Raw(byte[] b) => M.Write(b, 0, b.Length);
        public void BStr(string s) { B(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
        public void UsStr(string s) { U16(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
        public bool HasDone => lastDone >= 0;

        /// <summary>A token whose body starts with a USHORT length.</summary>
        public void Token(int token, Action<TdsBuf> body)
        {
            var t = new TdsBuf();
            body(t);
            B(token);
            U16(t.Pos);
            Raw(t.M.ToArray());
        }

        public void Done(int token, int status, int curCmd, long count)
        {
            lastDone = Pos;
            B(token); U16(status); U16(curCmd); U64(Math.Max(count, 0));
        }

        /// <summary>Clears DONE_MORE on the last DONE written, making it the final one.</summary>
        public void Final()
        {
            if (lastDone < 0) Done(0xFD, 0, 0, 0);
            M.GetBuffer()[lastDone + 1] &= 0xFE;
        }

        public void Error(int number, string msg) => Token(0xAA, t =>
        {
            t.U32(number); t.B(1); t.B(16); t.UsStr(msg); t.BStr("SQLITE"); t.BStr(""); t.U32(1);
        });

        public void Env(int type, byte[] now, byte[] old) => Token(0xE3, t =>
        {
            t.B(type); t.B(now.Length); t.Raw(now); t.B(old.Length); t.Raw(old);
        });

        public void Env(int type, string now, string old) => Token(0xE3, t => { t.B(type); t.BStr(now); t.BStr(old); });

        /// <summary>COLMETADATA (+ TABNAME and COLINFO in browse mode) and the ROW tokens.</summary>
        public void ResultSet(Result r, bool browse)
        {
            var types = r.Cols.Select((c, i) => c.Type != null ? TType.Parse(c.Type) : TType.Infer(r.Rows, i)).ToArray();
            for (int i = 0; i < types.Length; i++) types[i].Fixed = !r.Cols[i].Nullable && "ibft".Contains(types[i].kind);
            B(0x81);
            U16(r.Cols.Count);
            for (int i = 0; i < r.Cols.Count; i++)
            {
                ColDef c = r.Cols[i];
                int flags = (c.Nullable ? 0x01 : 0) | (c.Identity ? 0x10 : c.Table != null ? 0x08 : 0) | (browse && c.Key ? 0x4000 : 0);
                U32(0); U16(flags);
                types[i].Meta(this);
                BStr(c.Name ?? "");
            }
            if (browse)
            {
                var tables = r.Cols.Where(c => c.Table != null).Select(c => c.Table).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                Token(0xA4, t => { foreach (string n in tables) { t.B(1); t.UsStr(n); } });
                Token(0xA5, t =>
                {
                    for (int i = 0; i < r.Cols.Count; i++)
                    {
                        ColDef c = r.Cols[i];
                        bool renamed = c.Table != null && !string.Equals(c.Base, c.Name, StringComparison.Ordinal);
                        t.B(i + 1);
                        t.B(c.Table == null ? 0 : tables.FindIndex(n => n.Equals(c.Table, StringComparison.OrdinalIgnoreCase)) + 1);
                        t.B((c.Table == null ? 0x04 : 0) | (c.Key ? 0x08 : 0) | (renamed ? 0x20 : 0));
                        if (renamed) t.BStr(c.Base);
                    }
                });
            }
            foreach (object[] row in r.Rows)
            {
                B(0xD1);
                for (int i = 0; i < row.Length; i++) types[i].Value(this, row[i]);
            }
        }
    }

    /// <summary>A TDS column type: 'i' INTN, 'b' BITN, 'f' FLTN, 'd' DECIMALN, 't' DATETIMN, 's' NVARCHAR.</summary>
    sealed class TType
    {
        public bool Fixed; // NOT NULL int/bit/float/datetime: sent as the fixed-length type, without length byte
        public char kind;
        int len, chars = -1;
        byte prec, scale;
        bool pad;

        public static TType Parse(string type)
        {
            string name = type.Split('(')[0].Trim();
            int[] a = type.Contains('(') ? type.Split('(')[1].TrimEnd(')').Split(',').Select(x => int.TryParse(x.Trim(), out int n) ? n : -1).ToArray() : new int[0];
            int Arg(int i, int d) => a.Length > i ? a[i] : d;
            switch (name)
            {
                case "int": case "integer": return new TType { kind = 'i', len = 4 };
                case "bigint": return new TType { kind = 'i', len = 8 };
                case "smallint": return new TType { kind = 'i', len = 2 };
                case "tinyint": return new TType { kind = 'i', len = 1 };
                case "bit": return new TType { kind = 'b', len = 1 };
                case "float": case "double": return new TType { kind = 'f', len = 8 };
                case "real": return new TType { kind = 'f', len = 4 };
                // money is described and sent as decimal(19,4) here, not as SQL Server's own money
                // type.
                case "money": return new TType { kind = 'd', prec = 19, scale = 4 };
                case "decimal": case "numeric": return new TType { kind = 'd', prec = (byte)Arg(0, 18), scale = (byte)Arg(1, 0) };
                case "char": case "nchar": return new TType { kind = 's', chars = Arg(0, 1), pad = true };
                // varchar and char columns are sent as Unicode nvarchar/nchar, not as single-byte
                // strings in the column's code page as SQL Server sends them.
                case "varchar": case "nvarchar": return new TType { kind = 's', chars = Arg(0, 1) };
            }
            // Every date-like type, and any type name not listed above, is mapped to datetime or
            // to nvarchar, so date, time and datetime2 columns lose their own wire types.
            return Schema.IsDate(name) ? new TType { kind = 't', len = 8 } : new TType { kind = 's' };
        }

        /// <summary>Type of an expression column, from its values: integers give int (bigint if too big).</summary>
        public static TType Infer(List<object[]> rows, int i)
        {
            var vals = rows.Select(r => r[i]).Where(v => v != null).ToList();
            if (vals.Count > 0 && vals.All(v => v is long)) return new TType { kind = 'i', len = vals.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? 4 : 8 };
            if (vals.Count > 0 && vals.All(v => v is long || v is double)) return new TType { kind = 'f', len = 8 };
            return new TType { kind = 's' };
        }

        public void Meta(TdsBuf b)
        {
            switch (kind)
            {
                case 'i': if (Fixed) b.B(len == 1 ? 0x30 : len == 2 ? 0x34 : len == 4 ? 0x38 : 0x7F); else { b.B(0x26); b.B(len); } break;
                case 'b': if (Fixed) b.B(0x32); else { b.B(0x68); b.B(1); } break;
                case 'f': if (Fixed) b.B(len == 4 ? 0x3B : 0x3E); else { b.B(0x6D); b.B(len); } break;
                // The length byte is always 17 whatever the precision, where SQL Server sends 5,
                // 9, 13 or 17 according to the precision.
                case 'd': b.B(0x6A); b.B(17); b.B(prec); b.B(scale); break;
                case 't': if (Fixed) b.B(0x3D); else { b.B(0x6F); b.B(8); } break;
                // Every string column carries the one fixed collation, where SQL Server sends each
                // column's own collation.
                default: b.B(0xE7); b.U16(chars > 0 && chars <= 4000 ? chars * 2 : 0xFFFF); b.Raw(TdsBuf.Collation); break;
            }
        }

        static decimal Dec(object v) => v switch
        {
            long l => l,
            double d => (decimal)d,
            string s when decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal m) => m,
            string s when s.Equals("true", StringComparison.OrdinalIgnoreCase) => 1,
            _ => 0,
        };

        public void Value(TdsBuf b, object v)
        {
            if (kind == 't')
            {
                DateTime t = default;
                bool ok = v is string s && Dt.TryParse(s, out t);
                if (!ok && !Fixed) { b.B(0); return; }
                if (!ok) t = new DateTime(1900, 1, 1);
                int days = (t.Date - new DateTime(1900, 1, 1)).Days;
                long ticks = (long)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3);
                if (ticks >= 300L * 86400) { days++; ticks = 0; }
                if (!Fixed) b.B(8);
                b.U32(days); b.U32(ticks);
                return;
            }
            if (kind == 's')
            {
                string s = v switch { null => null, string x => x, double d => d.ToString("R", CultureInfo.InvariantCulture), byte[] x => Convert.ToBase64String(x), _ => Convert.ToString(v, CultureInfo.InvariantCulture) };
                if (s != null && pad && s.Length < chars) s = s.PadRight(chars);
                byte[] data = s == null ? null : Encoding.Unicode.GetBytes(s);
                if (chars > 0 && chars <= 4000) { b.U16(data == null ? 0xFFFF : data.Length); if (data != null) b.Raw(data); return; }
                if (data == null) { b.U64(-1); return; }
                b.U64(data.Length);
                if (data.Length > 0) { b.U32(data.Length); b.Raw(data); }
                b.U32(0);
                return;
            }
            if (v == null && !Fixed) { b.B(0); return; }
            decimal n = Dec(v);
            switch (kind)
            {
                case 'i':
                    long l = v is long x ? x : (long)Math.Round(n);
                    if (!Fixed) b.B(len);
                    for (int k = 0; k < len; k++) b.B((int)(l >> (8 * k)));
                    break;
                case 'b': if (!Fixed) b.B(1);
                    b.B(n != 0 ? 1 : 0); break;
                case 'f':
                    double d = v is double y ? y : (double)n;
                    if (!Fixed) b.B(len);
                    b.Raw(len == 4 ? BitConverter.GetBytes((float)d) : BitConverter.GetBytes(d));
                    break;
                default:
                    decimal u = Math.Round(Math.Abs(n), scale);
                    for (int k = 0; k < scale; k++) u *= 10;
                    int[] bits = decimal.GetBits(decimal.Truncate(u));
                    b.B(17); b.B(n < 0 ? 0 : 1);
                    b.U32(bits[0]); b.U32(bits[1]); b.U32(bits[2]); b.U32(0);
                    break;
            }
        }
    }
}
