// Stand-in for System.Data.OleDb with the Microsoft Jet provider, which Mono does not implement.
// Only the types and members that Z_DAL.DBFun calls are declared; they hand the work on to
// Mono.Data.Sqlite on the file that the connection string's "Data Source" names. The SQL stays
// as the code writes it: Jet syntax that SQLite lacks (TOP n, now(), datediff, @@IDENTITY) is rewritten
// here, and values come back typed as Jet gives them (long integers as Int32; a column that a
// join names twice as Table.Column). The Jet functions are rewritten to SQLite's date functions
// rather than registered, since registered callbacks outlive an application restart.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        private string connectionString = "";
        internal SqliteConnection Inner;

        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? ""; }
        }

        public ConnectionState State
        {
            get { return Inner != null && Inner.State == ConnectionState.Open ? ConnectionState.Open : ConnectionState.Closed; }
        }

        /// <summary>
        /// This stub opens a new SqliteConnection without checking whether one is already open; the
        /// real OleDbConnection.Open throws InvalidOperationException when the connection is
        /// already open.
        /// </summary>
        public void Open()
        {
            Match m = Regex.Match(connectionString, @"Data Source\s*=\s*([^;]+)", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new InvalidOperationException("The connection string names no Data Source.");
            // A missing database file throws InvalidOperationException here, whereas the Jet
            // provider reports the same "Could not find file" message as an OleDbException.
            if (!IO.File.Exists(m.Groups[1].Value.Trim()))
                throw new InvalidOperationException("Could not find file '" + m.Groups[1].Value.Trim() + "'.");
            Inner = new SqliteConnection("Data Source=" + m.Groups[1].Value.Trim() + ";Version=3;");
            Inner.Open();
        }

        public void Close()
        {
            if (Inner != null)
            {
                Inner.Close();
                Inner.Dispose();
                Inner = null;
            }
        }

        public void Dispose() { Close(); }
    }

    public class OleDbCommand : IDisposable
    {
        public OleDbCommand() { CommandType = CommandType.Text; }
        public OleDbCommand(string commandText, OleDbConnection connection) : this()
        {
            CommandText = commandText;
            Connection = connection;
        }

        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        /// <summary>
        /// CommandType is stored but never read, so the text always runs as SQL; the real
        /// OleDbCommand treats the text as the name of a stored query when the type is
        /// StoredProcedure.
        /// </summary>
        public CommandType CommandType { get; set; }

        internal SqliteCommand Create()
        {
            if (Connection == null || Connection.Inner == null)
                throw new InvalidOperationException("The connection is not open.");
            SqliteCommand c = Connection.Inner.CreateCommand();
            c.CommandText = JetSql.ToSqlite(CommandText);
            return c;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand c = Create())
                return c.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand c = Create())
            {
                object value = c.ExecuteScalar();
                return value is long ? (object)Convert.ToInt32(value) : value;
            }
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            SqliteCommand c = Create();
            OleDbConnection owner = (behavior & CommandBehavior.CloseConnection) != 0 ? Connection : null;
            return new OleDbDataReader(c.ExecuteReader(), c, owner);
        }

        public OleDbDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }

        public void Dispose() { }
    }

    public class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader reader;
        private readonly SqliteCommand command;
        private readonly OleDbConnection owner;
        private readonly string[] names;

        internal OleDbDataReader(SqliteDataReader reader, SqliteCommand command, OleDbConnection owner)
        {
            this.reader = reader;
            this.command = command;
            this.owner = owner;
            names = JetSql.ColumnNames(reader);
        }

        public int FieldCount { get { return names.Length; } }
        public string GetName(int i) { return names[i]; }
        public bool Read() { return reader.Read(); }
        public object this[int i] { get { return JetSql.Value(reader, i); } }

        public object this[string name]
        {
            get
            {
                for (int i = 0; i < names.Length; i++)
                    if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase))
                        return this[i];
                throw new IndexOutOfRangeException(name);
            }
        }

        public void Close()
        {
            if (reader.IsClosed)
                return;
            reader.Close();
            command.Dispose();
            if (owner != null)
                owner.Close();
        }

        public void Dispose() { Close(); }
    }

    public class OleDbDataAdapter
    {
        public OleDbDataAdapter() { }
        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, connection);
        }

        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet) { return Fill(dataSet, 0, 0, "Table"); }

        public int Fill(DataSet dataSet, int startRecord, int maxRecords, string srcTable)
        {
            DataTable table = dataSet.Tables.Contains(srcTable) ? dataSet.Tables[srcTable] : dataSet.Tables.Add(srcTable);
            return Load(table, startRecord, maxRecords);
        }

        public int Fill(DataTable dataTable) { return Load(dataTable, 0, 0); }

        private int Load(DataTable table, int startRecord, int maxRecords)
        {
            List<object[]> rows = new List<object[]>();
            string[] names;
            using (SqliteCommand c = SelectCommand.Create())
            using (SqliteDataReader r = c.ExecuteReader())
            {
                names = JetSql.ColumnNames(r);
                for (int n = 0; r.Read(); n++)
                {
                    if (n < startRecord)
                        continue;
                    if (maxRecords > 0 && rows.Count >= maxRecords)
                        break;
                    object[] values = new object[names.Length];
                    for (int i = 0; i < names.Length; i++)
                        values[i] = JetSql.Value(r, i);
                    rows.Add(values);
                }
                for (int i = 0; i < names.Length; i++)
                {
                    if (table.Columns.Contains(names[i]))
                        continue;
                    // Each column's type is taken from the values that were actually read: the
                    // first non-null value sets the type, a mix of types gives object, and the
                    // reader's declared type is used only when every value is null. The real
                    // adapter takes column types from the reader's schema.
                    Type type = null;
                    foreach (object[] row in rows)
                    {
                        if (row[i] == DBNull.Value)
                            continue;
                        if (type == null)
                            type = row[i].GetType();
                        else if (type != row[i].GetType())
                            type = typeof(object);
                    }
                    if (type == null)
                        type = JetSql.FieldType(r, i);
                    table.Columns.Add(names[i], type);
                }
            }
            table.BeginLoadData();
            foreach (object[] row in rows)
                table.LoadDataRow(row, true);
            table.EndLoadData();
            return rows.Count;
        }
    }

    /// <summary>The Jet dialect as SQLite runs it.</summary>
    internal static class JetSql
    {
        private static readonly Regex Top = new Regex(@"\bselect(\s+distinct)?\s+top\s+(\d+)\s", RegexOptions.IgnoreCase);

        private static readonly Regex DateDiff = new Regex(@"datediff\(\s*'d'\s*,\s*([^,()]+?)\s*,\s*(now\(\)|[^,()]+?)\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex Now = new Regex(@"\bnow\(\)", RegexOptions.IgnoreCase);
        private static readonly Regex Identity = new Regex(@"@@identity\b", RegexOptions.IgnoreCase);

        /// <summary>
        /// Moves each "SELECT TOP n" to a LIMIT n at the end of its own query, nested ones included;
        /// datediff('d', a, b) becomes the days from a's date to b's, now() the local date and time,
        /// @@IDENTITY the key that the connection's last insert gave.
        /// </summary>
        public static string ToSqlite(string sql)
        {
            sql = DateDiff.Replace(sql, "cast(julianday(date($2)) - julianday(date($1)) as integer)");
            sql = Now.Replace(sql, "datetime('now','localtime')");
            sql = Identity.Replace(sql, "last_insert_rowid()");
            Match m;
            while ((m = Top.Match(sql)).Success)
            {
                int end = EndOfQuery(sql, m.Index + m.Length);
                sql = sql.Substring(0, m.Index) + "select" + m.Groups[1].Value + " " + sql.Substring(m.Index + m.Length, end - m.Index - m.Length).TrimEnd()
                    + " limit " + m.Groups[2].Value + sql.Substring(end);
            }
            return sql;
        }

        private static int EndOfQuery(string sql, int start)
        {
            int depth = 0;
            for (int i = start; i < sql.Length; i++)
            {
                char ch = sql[i];
                if (ch == '\'' || ch == '"')
                {
                    int close = sql.IndexOf(ch, i + 1);
                    i = close < 0 ? sql.Length : close;
                }
                else if (ch == '(')
                    depth++;
                else if (ch == ')' && depth-- == 0)
                    return i;
                else if (ch == ';' && depth == 0)
                    return i;
            }
            return sql.Length;
        }

        /// <summary>The column names as Jet gives them: a name that stands twice is prefixed with its table.</summary>
        public static string[] ColumnNames(SqliteDataReader r)
        {
            string[] names = new string[r.FieldCount];
            Dictionary<string, int> count = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = r.GetName(i);
                count[names[i]] = count.ContainsKey(names[i]) ? count[names[i]] + 1 : 1;
            }
            DataTable schema = null;
            for (int i = 0; i < names.Length; i++)
            {
                if (count[names[i]] < 2)
                    continue;
                if (schema == null)
                    schema = r.GetSchemaTable();
                string table = Convert.ToString(schema.Rows[i]["BaseTableName"]);
                names[i] = (table.Length > 0 ? table : "Expr" + i) + "." + names[i];
            }
            return names;
        }

        /// <summary>A value typed as Jet gives it: Access has no 64-bit integers.</summary>
        public static object Value(SqliteDataReader r, int i)
        {
            object value = r.GetValue(i);
            return value is long ? (object)Convert.ToInt32(value) : value;
        }

        public static Type FieldType(SqliteDataReader r, int i)
        {
            Type type = r.GetFieldType(i);
            return type == typeof(long) ? typeof(int) : type ?? typeof(string);
        }
    }
}
