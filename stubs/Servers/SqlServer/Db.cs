// Stand-in for SQL Server used by this project's tests and local runs (it is not SQL Server):
// one SQLite file per database name, made from the schema on first use; runs translated statements.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace Servers.SqlServer
{
    /// <summary>A result column: its name, and where it comes from (table column or expression).</summary>
    sealed class ColDef
    {
        public string Name, Table, Base, Type;
        public bool Key, Identity, Nullable = true;
    }

    /// <summary>The outcome of one statement: columns and rows if it returned a result set, rows affected if DML.</summary>
    sealed class Result
    {
        public List<ColDef> Cols;
        public List<object[]> Rows = new List<object[]>();
        public long Count = -1;
        public int CurCmd;
    }

    sealed class SqlError : Exception
    {
        public SqlError(string m) : base(m) { }
    }

    sealed class Db : IDisposable
    {
        static readonly object Gate = new object();
        static readonly HashSet<string> Ready = new HashSet<string>();
        readonly SqliteConnection conn;
        readonly sqlite3 h;
        readonly Schema schema;

        public Db(string dir, string name, Schema schema)
        {
            this.schema = schema;
            Directory.CreateDirectory(dir);
            foreach (char c in Path.GetInvalidFileNameChars()) name = name.Replace(c, '_');
            string path = Path.GetFullPath(Path.Combine(dir, name + ".db"));
            conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
            conn.Open();
            conn.CreateFunction<object, object>("dt", Dt.Norm, true);
            h = conn.Handle;
            raw.sqlite3_busy_timeout(h, 10000);
            lock (Gate)
            {
                if (!Ready.Add(path) || Exec("SELECT count(*) FROM sqlite_master", null, false)[0].Rows[0][0] is long n && n > 0) return;
                Exec("PRAGMA journal_mode=WAL", null, false);
                foreach (string ddl in schema.Ddl)
                {
                    using var cmd = conn.CreateCommand();
                    cmd.CommandText = ddl;
                    try { cmd.ExecuteNonQuery(); }
                    catch (SqliteException e) { Console.Error.WriteLine("schema: " + e.Message + ": " + ddl); }
                }
            }
        }

        public bool InTransaction => raw.sqlite3_get_autocommit(h) == 0;
        public void Begin() => Exec("BEGIN IMMEDIATE", null, false);
        public void Commit() => Exec("COMMIT", null, false);
        public void Rollback() { if (InTransaction) Exec("ROLLBACK", null, false); }
        public void Dispose() => conn.Dispose();

        /// <summary>Runs SQLite SQL (normally one statement) with @name parameters. With fmtOnly nothing
        /// is executed: result-set statements give their columns only.</summary>
        public List<Result> Exec(string sql, IDictionary<string, object> prms, bool fmtOnly)
        {
            var results = new List<Result>();
            string rest = sql;
            while (rest.Trim().Trim(';').Trim() != "")
            {
                // Errors carry SQLite's message text and no SQL Server error number, so code that
                // matches SQL Server numbers or wording sees something else.
                if (raw.sqlite3_prepare_v2(h, rest, out sqlite3_stmt st, out string tail) != raw.SQLITE_OK) throw new SqlError(raw.sqlite3_errmsg(h).utf8_to_string());
                using (st) results.Add(Step(st, rest, prms, fmtOnly));
                rest = tail ?? "";
            }
            return results;
        }

        Result Step(sqlite3_stmt st, string text, IDictionary<string, object> prms, bool fmtOnly)
        {
            for (int i = 1; i <= raw.sqlite3_bind_parameter_count(st); i++)
            {
                object v = null;
                prms?.TryGetValue(raw.sqlite3_bind_parameter_name(st, i).utf8_to_string() ?? "", out v);
                switch (v)
                {
                    case null: raw.sqlite3_bind_null(st, i); break;
                    case long l: raw.sqlite3_bind_int64(st, i, l); break;
                    case bool b: raw.sqlite3_bind_int64(st, i, b ? 1 : 0); break;
                    case double d: raw.sqlite3_bind_double(st, i, d); break;
                    case decimal m: raw.sqlite3_bind_text(st, i, m.ToString(CultureInfo.InvariantCulture)); break;
                    case DateTime t: raw.sqlite3_bind_text(st, i, t.ToString(Dt.Format, CultureInfo.InvariantCulture)); break;
                    case byte[] bytes: raw.sqlite3_bind_blob(st, i, bytes); break;
                    default: raw.sqlite3_bind_text(st, i, Convert.ToString(v, CultureInfo.InvariantCulture)); break;
                }
            }
            int nc = raw.sqlite3_column_count(st);
            var r = new Result();
            if (nc > 0)
            {
                r.Cols = new List<ColDef>();
                r.CurCmd = 0xC1;
                for (int i = 0; i < nc; i++)
                {
                    var cd = new ColDef { Name = raw.sqlite3_column_name(st, i).utf8_to_string() };
                    string table = raw.sqlite3_column_table_name(st, i).utf8_to_string(), origin = raw.sqlite3_column_origin_name(st, i).utf8_to_string();
                    Col c = null;
                    if (table != null && schema.Tables.TryGetValue(table, out List<Col> cols)) c = cols.Find(x => x.Name.Equals(origin, StringComparison.OrdinalIgnoreCase));
                    if (c != null) { cd.Table = table; cd.Base = c.Name; cd.Type = c.Type; cd.Key = c.Key; cd.Identity = c.Identity; cd.Nullable = !c.NotNull && !c.Key; }
                    else if (table != null) { cd.Table = table; cd.Base = origin; cd.Type = raw.sqlite3_column_decltype(st, i).utf8_to_string()?.ToLowerInvariant(); }
                    r.Cols.Add(cd);
                }
            }
            if (fmtOnly) return r;
            int rc;
            while ((rc = raw.sqlite3_step(st)) == raw.SQLITE_ROW)
            {
                var row = new object[nc];
                for (int i = 0; i < nc; i++)
                    row[i] = raw.sqlite3_column_type(st, i) switch
                    {
                        raw.SQLITE_INTEGER => raw.sqlite3_column_int64(st, i),
                        raw.SQLITE_FLOAT => raw.sqlite3_column_double(st, i),
                        raw.SQLITE_TEXT => raw.sqlite3_column_text(st, i).utf8_to_string(),
                        raw.SQLITE_BLOB => raw.sqlite3_column_blob(st, i).ToArray(),
                        _ => null,
                    };
                r.Rows.Add(row);
            }
            if (rc != raw.SQLITE_DONE) throw new SqlError(raw.sqlite3_errmsg(h).utf8_to_string());
            if (nc > 0) r.Count = r.Rows.Count;
            else if (Regex.Match(text, @"^\s*(INSERT|UPDATE|DELETE|REPLACE)\b", RegexOptions.IgnoreCase) is Match m && m.Success)
            {
                r.Count = raw.sqlite3_changes(h);
                r.CurCmd = m.Groups[1].Value.ToUpperInvariant() switch { "UPDATE" => 0xC5, "DELETE" => 0xC4, _ => 0xC3 };
            }
            return r;
        }
    }
}
