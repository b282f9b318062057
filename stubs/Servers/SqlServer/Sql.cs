// Stand-in for SQL Server used by this project's tests and local runs (it is not SQL Server):
// this file reads db/schema.sql and turns the few T-SQL forms the project uses into SQLite SQL.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Servers.SqlServer
{
    /// <summary>A column as declared in the schema (T-SQL type kept, e.g. "varchar(50)").</summary>
    sealed class Col
    {
        public string Name, Type;
        public bool Identity, Key, NotNull;
    }

    /// <summary>The schema file: tables (for types, keys, identity), procedure bodies, and the SQLite DDL.</summary>
    sealed class Schema
    {
        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        public readonly Dictionary<string, List<Col>> Tables = new Dictionary<string, List<Col>>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, string> Procs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly List<string> Ddl = new List<string>();
        public Regex DateParam, DateLiteral;

        public Schema(string file)
        {
            string text = File.Exists(file) ? File.ReadAllText(file) : "";
            if (text == "") Console.Error.WriteLine("schema not found: " + file);
            foreach (string batch in Regex.Split(text, @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                string b = string.Join(" ", Sql.Split(batch).Select(s => s + ";"));
                Match m = Regex.Match(b, @"^\s*CREATE\s+PROC(?:EDURE)?\s+([\w\[\]\.]+)(.*?)\bAS\b(.*)$", I);
                if (m.Success)
                {
                    string body = m.Groups[3].Value;
                    Match be = Regex.Match(body, @"^\s*BEGIN\b;?(.*)\bEND\s*;?\s*$", I);
                    Procs[Sql.Name(m.Groups[1].Value)] = be.Success ? be.Groups[1].Value : body;
                    continue;
                }
                foreach (string s in Sql.Split(batch))
                {
                    if (Regex.IsMatch(s, @"^\s*(SET|USE)\b", I)) continue;
                    if (Regex.IsMatch(s, @"^\s*CREATE\s+TABLE\b", I)) CreateTable(s);
                    else Ddl.Add(Sql.Functions(s));
                }
            }
            string dates = string.Join("|", Tables.Values.SelectMany(c => c).Where(c => IsDate(c.Type)).Select(c => Regex.Escape(c.Name)).Distinct());
            if (dates == "") return;
            DateParam = new Regex(@"(?<![\w@])(\[?(?:" + dates + @")\]?)\s*(<=|>=|<>|!=|=|<|>)\s*(@\w+)", RegexOptions.IgnoreCase);
            DateLiteral = new Regex(@"(?<![\w@])\[?(?:" + dates + @")\]?\s*(<=|>=|<>|!=|=|<|>)\s*N?$", RegexOptions.IgnoreCase);
        }

        public static bool IsDate(string type) => type.Contains("date") || type.Contains("time");

        // CREATE TABLE: IDENTITY(1,1) becomes INTEGER PRIMARY KEY AUTOINCREMENT; datetime columns get
        // triggers that store every written value in the one sortable text form (Dt.Norm); text columns
        // compare without case, as the announced collation Chinese_PRC_CI_AS does.
        void CreateTable(string s)
        {
            Match m = Regex.Match(s, @"^\s*CREATE\s+TABLE\s+([\w\[\]\.""]+)\s*\((.*)\)", I);
            string table = Sql.Name(m.Groups[1].Value);
            var cols = new List<Col>();
            var items = new List<string>();
            var pk = new List<string>();
            foreach (string raw in Sql.SplitTop(m.Groups[2].Value))
            {
                string it = Regex.Replace(raw, @"\b(NON)?CLUSTERED\b|\bCOLLATE\s+\w+|\bWITH\s*\([^)]*\)|\bON\s+\[PRIMARY\]", "", I).Trim();
                Match k = Regex.Match(it, @"^(?:CONSTRAINT\s+\S+\s+)?PRIMARY\s+KEY\s*\((.*)\)", I);
                if (k.Success) { pk.AddRange(k.Groups[1].Value.Split(',').Select(x => Sql.Name(Regex.Replace(x, @"\s(ASC|DESC)\s*$", "", I)))); continue; }
                if (Regex.IsMatch(it, @"^(CONSTRAINT|UNIQUE|FOREIGN|CHECK)\b", I)) { items.Add(it); continue; }
                Match c = Regex.Match(it, @"^(\[[^\]]+\]|""[^""]+""|\w+)\s+\[?(\w+)\]?(\s*\([^)]*\))?(.*)$", I);
                var col = new Col { Name = Sql.Name(c.Groups[1].Value), Type = Regex.Replace(c.Groups[2].Value + c.Groups[3].Value, @"\s", "").ToLowerInvariant() };
                string rest = c.Groups[4].Value;
                col.Identity = Regex.IsMatch(rest, @"\bIDENTITY\b", I);
                col.NotNull = Regex.IsMatch(rest, @"\bNOT\s+NULL\b", I);
                if (Regex.IsMatch(rest, @"\bPRIMARY\s+KEY\b", I)) pk.Add(col.Name);
                cols.Add(col);
                if (col.Identity) { items.Add("[" + col.Name + "] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL"); continue; }
                rest = Regex.Replace(rest, @"(\bCONSTRAINT\s+\S+\s+)?\bPRIMARY\s+KEY\b", "", I);
                // NOCASE folds only ASCII letters, while Chinese_PRC_CI_AS ignores case for
                // non-ASCII letters too.
                string collate = Regex.IsMatch(col.Type, "char|text") ? " COLLATE NOCASE" : "";
                // SQLite does not enforce the declared length, so a too-long string is stored
                // whole, where SQL Server raises a truncation error.
                items.Add("[" + col.Name + "] " + Regex.Replace(col.Type, @"\(max\)", "") + collate + " " + Sql.Functions(rest));
            }
            foreach (Col c in cols) c.Key = pk.Contains(c.Name, StringComparer.OrdinalIgnoreCase);
            string keys = string.Join(",", pk.Select(p => "[" + p + "]"));
            Col ident = cols.FirstOrDefault(c => c.Identity);
            if (ident == null && pk.Count > 0) items.Add("PRIMARY KEY (" + keys + ")");
            else if (ident != null && !(pk.Count == 1 && pk[0].Equals(ident.Name, StringComparison.OrdinalIgnoreCase)) && pk.Count > 0) items.Add("UNIQUE (" + keys + ")");
            Tables[table] = cols;
            Ddl.Add("CREATE TABLE [" + table + "] (" + string.Join(", ", items) + ")");
            foreach (Col c in cols.Where(c => IsDate(c.Type)))
            {
                string n = "[" + c.Name + "]", body = " ON [" + table + "] WHEN NEW." + n + " IS NOT dt(NEW." + n + ") BEGIN UPDATE [" + table
                    + "] SET " + n + " = dt(NEW." + n + ") WHERE rowid = NEW.rowid; END";
                Ddl.Add("CREATE TRIGGER [" + table + "_" + c.Name + "_i] AFTER INSERT" + body);
                Ddl.Add("CREATE TRIGGER [" + table + "_" + c.Name + "_u] AFTER UPDATE OF " + n + body);
            }
        }
    }

    static class Sql
    {
        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        static readonly Regex SetOption = new Regex(@"\GSET\s+(FMTONLY|NO_BROWSETABLE)\s+(ON|OFF)\b", RegexOptions.IgnoreCase);

        /// <summary>Name without brackets and without a schema prefix ("[dbo].[X]" gives "X").</summary>
        public static string Name(string n)
        {
            n = n.Trim();
            int dot = n.LastIndexOf('.');
            return (dot >= 0 ? n.Substring(dot + 1) : n).Trim('[', ']', '"', ' ');
        }

        static int End(string t, int i)
        {
            char close = t[i] == '[' ? ']' : t[i];
            for (int j = i + 1; j < t.Length; j++)
                if (t[j] == close)
                {
                    if (j + 1 < t.Length && t[j + 1] == close) { j++; continue; }
                    return j + 1;
                }
            return t.Length;
        }

        /// <summary>Statements of a batch: split on ';' and before SET FMTONLY/NO_BROWSETABLE (which the
        /// client appends without a ';'); quotes and brackets respected, comments dropped.</summary>
        public static List<string> Split(string text)
        {
            var list = new List<string>();
            var sb = new StringBuilder();
            void Flush() { string s = sb.ToString().Trim(); if (s != "") list.Add(s); sb.Clear(); }
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                char next = i + 1 < text.Length ? text[i + 1] : '\0';
                if (ch == '\'' || ch == '"' || ch == '[') { int j = End(text, i); sb.Append(text, i, j - i); i = j - 1; }
                else if (ch == '-' && next == '-') { while (i + 1 < text.Length && text[i + 1] != '\n') i++; sb.Append(' '); }
                else if (ch == '/' && next == '*') { int j = text.IndexOf("*/", i + 2, StringComparison.Ordinal); i = j < 0 ? text.Length : j + 1; sb.Append(' '); }
                else if (ch == ';') Flush();
                else if ((ch == 'S' || ch == 's') && (i == 0 || !char.IsLetterOrDigit(text[i - 1]) && text[i - 1] != '_') && SetOption.Match(text, i) is Match m && m.Success)
                {
                    Flush(); list.Add(m.Value); i += m.Length - 1;
                }
                else sb.Append(ch);
            }
            Flush();
            return list;
        }

        /// <summary>Splits on top-level commas (outside parentheses and quotes).</summary>
        public static List<string> SplitTop(string text)
        {
            var list = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (ch == '\'' || ch == '"' || ch == '[') i = End(text, i) - 1;
                else if (ch == '(') depth++;
                else if (ch == ')') depth--;
                else if (ch == ',' && depth == 0) { list.Add(text.Substring(start, i - start)); start = i + 1; }
            }
            list.Add(text.Substring(start));
            return list.Where(s => s.Trim() != "").ToList();
        }

        public static string Functions(string code)
        {
            // length() counts trailing spaces, which SQL Server LEN ignores: 'ab ' gives 3 here
            // and 2 there.
            code = Regex.Replace(code, @"(?<![\w.])len\s*\(", "length(", RegexOptions.IgnoreCase);
            code = Regex.Replace(code, @"(?<![\w.])isnull\s*\(", "ifnull(", RegexOptions.IgnoreCase);
            return Regex.Replace(code, @"(?<![\w.])getdate\s*\(\s*\)", "strftime('%Y-%m-%d %H:%M:%f','now','localtime')", RegexOptions.IgnoreCase);
        }

        /// <summary>One T-SQL statement to SQLite: TOP n, DELETE without FROM, INSERT ... VALUES without a
        /// column list on a table with an identity column, N'..', len/isnull/getdate, and datetime
        /// column comparisons with a parameter or a literal (compared in the stored form).</summary>
        public static string Translate(string s, Schema schema)
        {
            string limit = "";
            Match top = Regex.Match(s, @"^\s*SELECT\s+(DISTINCT\s+)?TOP\s*\(?\s*(\d+)\s*\)?\s", I);
            if (top.Success) { s = "SELECT " + top.Groups[1].Value + s.Substring(top.Length); limit = " LIMIT " + top.Groups[2].Value; }
            s = Regex.Replace(s, @"^\s*DELETE\s+(?!FROM\b)", "DELETE FROM ", I);
            Match ins = Regex.Match(s, @"^\s*INSERT\s+(?:INTO\s+)?([\w\[\]\.]+)\s+VALUES\b", I);
            if (ins.Success && schema.Tables.TryGetValue(Name(ins.Groups[1].Value), out List<Col> cols) && cols.Any(c => c.Identity))
                s = "INSERT INTO " + ins.Groups[1].Value + " (" + string.Join(",", cols.Where(c => !c.Identity).Select(c => "[" + c.Name + "]")) + ") VALUES" + s.Substring(ins.Length);
            var sb = new StringBuilder();
            int start = 0;
            for (int i = 0; i <= s.Length; i++)
            {
                if (i < s.Length && s[i] != '\'') continue;
                string code = Functions(s.Substring(start, i - start));
                if (schema.DateParam != null) code = schema.DateParam.Replace(code, "$1 $2 dt($3)");
                if (i == s.Length) { sb.Append(code); break; }
                bool wrap = schema.DateLiteral != null && schema.DateLiteral.IsMatch(code);
                code = Regex.Replace(code, @"(?<![\w@#])[Nn]$", "");
                int j = End(s, i);
                sb.Append(code).Append(wrap ? "dt(" : "").Append(s, i, j - i).Append(wrap ? ")" : "");
                start = j;
                i = j - 1;
            }
            return sb.ToString() + limit;
        }
    }

    /// <summary>The one stored form of datetime values: "yyyy-MM-dd HH:mm:ss.fff".</summary>
    static class Dt
    {
        /// <summary>
        /// Milliseconds are kept exactly as given, while SQL Server datetime rounds them to .000,
        /// .003 or .007 seconds.
        /// </summary>
        public const string Format = "yyyy-MM-dd HH:mm:ss.fff";
        static readonly CultureInfo[] Cultures = new[] { null, "", "zh-CN" }.Select(n =>
        {
            try { return n == null ? CultureInfo.CurrentCulture : CultureInfo.GetCultureInfo(n); } catch (CultureNotFoundException) { return CultureInfo.InvariantCulture; }
        }).ToArray();

        public static bool TryParse(string s, out DateTime d)
        {
            if (DateTime.TryParseExact(s, Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return true;
            foreach (CultureInfo c in Cultures)
                if (DateTime.TryParse(s, c, DateTimeStyles.AllowWhiteSpaces, out d)) return true;
            return false;
        }

        /// <summary>
        /// A string that parses in none of the cultures is stored as it is, whereas SQL Server
        /// rejects it with a conversion error.
        /// </summary>
        public static object Norm(object v) => v is string s && TryParse(s, out DateTime d) ? d.ToString(Format, CultureInfo.InvariantCulture) : v;
    }
}
