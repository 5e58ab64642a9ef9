// Stand-in for SQL Server, which can't be had here: an ADO.NET provider that takes the page's T-SQL,
// rewrites the few T-SQL forms it uses into MariaDB's, and hands the work on to MariaDB through
// MySqlConnector. Registered in Web.config under system.data/DbProviderFactories.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();
        /// <summary>
        /// Only CreateConnection is overridden, so CreateCommand, CreateParameter and the other
        /// factory methods keep DbProviderFactory's defaults and give null, unlike
        /// SqlClientFactory, which returns SqlClient objects.
        /// </summary>
        public override DbConnection CreateConnection() { return new StandInConnection(); }
    }

    public sealed class StandInConnection : DbConnection
    {
        internal readonly MySqlConnection Inner = new MySqlConnection();
        public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override void Close() { Inner.Close(); }
        public override void Open() { Inner.Open(); }
        /// <summary>
        /// The transaction handed back is MySqlConnector's, so its Connection is the inner
        /// MySqlConnection and not this wrapper, unlike SqlClient, where a transaction reports the
        /// SqlConnection that began it.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return Inner.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return new StandInCommand(Inner.CreateCommand()); }
        protected override void Dispose(bool disposing) { if (disposing) Inner.Dispose(); base.Dispose(disposing); }
    }

    public sealed class StandInCommand : DbCommand
    {
        readonly MySqlCommand inner;
        string text;
        internal StandInCommand(MySqlCommand inner) { this.inner = inner; }
        /// <summary>
        /// The getter returns the T-SQL as it was set, while the command runs TSql.Translate's
        /// rewrite of it, so the text read back differs from what executes; SqlCommand runs its
        /// text as given.
        /// </summary>
        public override string CommandText { get { return text; } set { text = value; inner.CommandText = TSql.Translate(value); } }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        public override bool DesignTimeVisible { get; set; }
        protected override DbConnection DbConnection
        {
            // Reading the connection gives null in this stub, unlike SqlCommand, whose Connection
            // returns the connection last assigned.
            get { return null; }
            set { inner.Connection = value == null ? null : ((StandInConnection)value).Inner; }
        }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = (MySqlTransaction)value; } }
        public override void Cancel() { inner.Cancel(); }
        public override void Prepare() { inner.Prepare(); }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return inner.ExecuteReader(behavior); }
        public override int ExecuteNonQuery() { return inner.ExecuteNonQuery(); }
        public override object ExecuteScalar() { return inner.ExecuteScalar(); }
        protected override void Dispose(bool disposing) { if (disposing) inner.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>Rewrites the T-SQL forms the page uses into MariaDB SQL.</summary>
    public static class TSql
    {
        static readonly Regex Convert103 = new Regex(@"\bconvert\s*\(\s*varchar\s*\(\s*\d+\s*\)\s*,\s*([^,()]+?)\s*,\s*103\s*\)", RegexOptions.IgnoreCase);
        static readonly Regex Convert108 = new Regex(@"\bconvert\s*\(\s*varchar\s*\(\s*\d+\s*\)\s*,\s*([^,()]+?)\s*,\s*108\s*\)", RegexOptions.IgnoreCase);
        static readonly Regex ConvertPlain = new Regex(@"\bconvert\s*\(\s*varchar\s*\(\s*(\d+)\s*\)\s*,\s*([^,()]+?)\s*\)", RegexOptions.IgnoreCase);
        static readonly Regex IsNull = new Regex(@"\bisnull\s*\(", RegexOptions.IgnoreCase);
        static readonly Regex DeleteWithoutFrom = new Regex(@"\bdelete\s+(?!from\b)(\w+)\s+where\b", RegexOptions.IgnoreCase);
        static readonly Regex DateLiteral = new Regex(@"'(\d{1,2})/(\d{1,2})/(\d{4})(?: (\d{1,2}):(\d{2}):(\d{2})(?: ?([AP]M))?)?'", RegexOptions.IgnoreCase);
        static readonly Regex TimeLiteral = new Regex(@"'(\d{1,2}):(\d{2}):(?:(\d{2}):?)?\s*([AP]M)'", RegexOptions.IgnoreCase);
        static readonly Regex Keyword = new Regex(@"\G(select|update|insert|delete|if|else)\b", RegexOptions.IgnoreCase);

        public static string Translate(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            var literals = new List<string>();
            string s = Regex.Replace(sql, "'(?:[^']|'')*'", m => { literals.Add(Literal(m.Value)); return "'\u0001" + (literals.Count - 1) + "'"; });
            s = Convert103.Replace(s, "DATE_FORMAT($1,'%d/%m/%Y')");
            s = Convert108.Replace(s, "TIME_FORMAT($1,'%H:%i:%s')");
            s = ConvertPlain.Replace(s, "CAST($2 AS CHAR($1))");
            s = IsNull.Replace(s, "IFNULL(");
            s = DeleteWithoutFrom.Replace(s, "delete from $1 where");
            s = Statements(s);
            return Regex.Replace(s, "'\u0001(\\d+)'", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        // Dates are written MM/dd/yyyy (with an optional hh:mm:ss AM/PM) and times h:mm:AM by the page.
        static string Literal(string literal)
        {
            Match d = DateLiteral.Match(literal);
            if (d.Success && d.Length == literal.Length)
            {
                int hour = d.Groups[4].Success ? Hour24(int.Parse(d.Groups[4].Value), d.Groups[7].Value) : 0;
                return string.Format(CultureInfo.InvariantCulture, "'{0}-{1:00}-{2:00}{3}'", d.Groups[3].Value, int.Parse(d.Groups[1].Value),
                    int.Parse(d.Groups[2].Value), d.Groups[4].Success ? string.Format(" {0:00}:{1}:{2}", hour, d.Groups[5].Value, d.Groups[6].Value) : "");
            }
            Match t = TimeLiteral.Match(literal);
            if (t.Success && t.Length == literal.Length)
                return string.Format("'{0:00}:{1}:{2}'", Hour24(int.Parse(t.Groups[1].Value), t.Groups[4].Value), t.Groups[2].Value,
                    t.Groups[3].Success ? t.Groups[3].Value : "00");
            return literal.Replace("\\", "\\\\");
        }

        static int Hour24(int hour, string half)
        {
            if (half.Equals("AM", StringComparison.OrdinalIgnoreCase)) return hour % 12;
            if (half.Equals("PM", StringComparison.OrdinalIgnoreCase)) return hour % 12 + 12;
            return hour;
        }

        // Splits statements that follow each other with no ';' and turns
        // "if exists (q) a else b" into "IF EXISTS (q) THEN a; ELSE b; END IF".
        static string Statements(string s)
        {
            var output = new StringBuilder();
            int depth = 0, ifState = 0; // 1: condition, 2: THEN branch, 3: ELSE branch
            bool started = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '(') depth++;
                else if (c == ')') depth--;
                Match k = depth == 0 && (i == 0 || !char.IsLetterOrDigit(s[i - 1]) && s[i - 1] != '_' && s[i - 1] != '@') ? Keyword.Match(s, i) : null;
                string word = k != null && k.Success ? k.Value.ToLowerInvariant() : null;
                if (word == null || word == "else" && ifState != 2) { output.Append(c); continue; }
                if (word == "if") { if (started) output.Append(';'); ifState = 1; started = false; }
                else if (word == "else" && ifState == 2) { output.Append(';'); ifState = 3; started = false; }
                else if (ifState == 1) { output.Append(" THEN "); ifState = 2; started = true; }
                else if (started) output.Append(';');
                else started = true;
                output.Append(k.Value);
                i += k.Length - 1;
            }
            return ifState >= 2 ? output + "; END IF" : output.ToString();
        }
    }
}
