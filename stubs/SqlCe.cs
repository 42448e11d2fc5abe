// Stand-in for the SQL Server Compact 3.5 ADO.NET provider, which can't be had here. LINQ to SQL asks for it
// by the invariant name "System.Data.SqlServerCe.3.5" (registered in src/Web.config) when the connection
// string names an .sdf file; these classes hand the work on to SQLite through Debian's Mono.Data.Sqlite.
using System.Collections;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeProviderFactory : DbProviderFactory
    {
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();
        /// <summary>
        /// Only connections are made here, so the other Create methods fall to DbProviderFactory's
        /// defaults, which return null, while SQL Server Compact's factory also builds commands,
        /// parameters and the rest.
        /// </summary>
        public override DbConnection CreateConnection() { return new SqlCeConnection(); }
    }

    public sealed class SqlCeConnection : DbConnection
    {
        internal readonly SqliteConnection inner = new SqliteConnection();
        string connectionString;
        public override string ConnectionString
        {
            get { return connectionString; }
            // SQLite gets the string with backslashes turned to forward slashes and Enlist=False
            // appended, while the getter still returns the string as set; SQL Server Compact's
            // connection uses the string as given.
            set { connectionString = value; inner.ConnectionString = value.Replace('\\', '/') + ";Enlist=False"; }
        }
        public override string Database { get { return inner.Database; } }
        public override string DataSource { get { return inner.DataSource; } }
        public override string ServerVersion { get { return inner.ServerVersion; } }
        public override ConnectionState State { get { return inner.State; } }
        public override void ChangeDatabase(string databaseName) { inner.ChangeDatabase(databaseName); }
        public override void Open() { inner.Open(); }
        public override void Close() { inner.Close(); }
        protected override DbCommand CreateDbCommand() { return new SqlCeCommand { Connection = this }; }
        protected override DbTransaction BeginDbTransaction(IsolationLevel level) { return new SqlCeTransaction(this, inner.BeginTransaction(level)); }
    }

    public sealed class SqlCeTransaction : DbTransaction
    {
        readonly SqlCeConnection connection;
        internal readonly SqliteTransaction inner;
        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner) { this.connection = connection; this.inner = inner; }
        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return inner.IsolationLevel; } }
        public override void Commit() { inner.Commit(); }
        public override void Rollback() { inner.Rollback(); }
    }

    public sealed class SqlCeCommand : DbCommand
    {
        readonly SqliteCommand inner = new SqliteCommand();
        SqlCeConnection connection;
        SqlCeTransaction transaction;
        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        /// <summary>
        /// The command type is only stored and never passed to the SQLite command, so every command
        /// runs as SQL text; SQL Server Compact's command acts on it.
        /// </summary>
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (SqlCeConnection)value; inner.Connection = connection == null ? null : connection.inner; }
        }
        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = (SqlCeTransaction)value; inner.Transaction = transaction == null ? null : transaction.inner; }
        }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }
        public override void Cancel() { inner.Cancel(); }
        /// <summary>
        /// Does nothing in this stub, whereas SQL Server Compact's command builds a prepared
        /// version of the command on the data source.
        /// </summary>
        public override void Prepare() { }

        // The only SQL Server forms LINQ to SQL sends in CE mode that SQLite reads otherwise.
        SqliteCommand ForSqlite()
        {
            string sql = CommandText.Replace("CONVERT(Int,@@IDENTITY)", "last_insert_rowid()");
            inner.CommandText = Regex.Replace(sql, @"^SELECT TOP \((\d+)\) (.*)$", "SELECT $2 LIMIT $1", RegexOptions.Singleline);
            return inner;
        }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return new SqlCeDataReader(ForSqlite().ExecuteReader(behavior)); }
        public override int ExecuteNonQuery() { return ForSqlite().ExecuteNonQuery(); }
        public override object ExecuteScalar() { return ForSqlite().ExecuteScalar(); }
    }

    // LINQ to SQL looks this type up by name in the connection's assembly and casts every reader to it.
    public sealed class SqlCeDataReader : DbDataReader
    {
        readonly SqliteDataReader inner;
        internal SqlCeDataReader(SqliteDataReader inner) { this.inner = inner; }
        public override int Depth { get { return inner.Depth; } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override object this[int ordinal] { get { return inner[ordinal]; } }
        public override object this[string name] { get { return inner[name]; } }
        public override void Close() { inner.Close(); }
        public override bool Read() { return inner.Read(); }
        public override bool NextResult() { return inner.NextResult(); }
        // SQL Server Compact reads the INTEGER keys as int: so must the DataTable that LINQ to SQL buffers a reader into.
        public override DataTable GetSchemaTable()
        {
            DataTable table = inner.GetSchemaTable();
            foreach (DataRow row in table.Rows)
                if ((Type)row["DataType"] == typeof(long)) row["DataType"] = typeof(int);
            return table;
        }
        public override IEnumerator GetEnumerator() { return inner.GetEnumerator(); }
        public override string GetName(int ordinal) { return inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override Type GetFieldType(int ordinal) { return inner.GetFieldType(ordinal); }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
        public override object GetValue(int ordinal) { return inner.GetValue(ordinal); }
        public override int GetValues(object[] values) { return inner.GetValues(values); }
        public override bool GetBoolean(int ordinal) { return inner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long offset, byte[] buffer, int at, int length) { return inner.GetBytes(ordinal, offset, buffer, at, length); }
        public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long offset, char[] buffer, int at, int length) { return inner.GetChars(ordinal, offset, buffer, at, length); }
        public override DateTime GetDateTime(int ordinal) { return inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return inner.GetDouble(ordinal); }
        public override float GetFloat(int ordinal) { return inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return inner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return inner.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return inner.GetInt64(ordinal); }
        public override string GetString(int ordinal) { return inner.GetString(ordinal); }
    }
}
