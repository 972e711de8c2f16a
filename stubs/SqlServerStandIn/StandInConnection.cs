// Stand-in for SQL Server, which can't be had here: an ADO.NET provider that keeps Nerddinner's
// tables in a SQLite file (Mono.Data.Sqlite) and takes the SQL that LINQ to SQL sends to SQL Server.
// Connection string: "Data Source=<file>;Schema=<script>"; a new file is created from the script.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Registered in a configuration's DbProviderFactories, so a connection setting can name it.
    /// </summary>
    public sealed class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection() { return new StandInConnection(); }
    }

    /// <summary>
    /// A connection over a SQLite file; its commands take SQL Server's statements.
    /// </summary>
    public sealed class StandInConnection : DbConnection
    {
        private readonly SqliteConnection _inner = new SqliteConnection();
        private string _connectionString;
        private string _schemaPath;
        private string _dataFile;

        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value;
                var builder = new DbConnectionStringBuilder { ConnectionString = value };
                object schema;
                _schemaPath = builder.TryGetValue("Schema", out schema) ? Resolve((string)schema) : null;
                builder.Remove("Schema");
                _dataFile = Resolve((string)builder["Data Source"]);
                builder["Data Source"] = _dataFile;
                _inner.ConnectionString = builder.ConnectionString;
            }
        }

        public override string Database { get { return _inner.Database; } }
        public override string DataSource { get { return _inner.DataSource; } }
        public override string ServerVersion { get { return "10.00"; } }
        public override ConnectionState State { get { return _inner.State; } }
        public override void ChangeDatabase(string databaseName) { _inner.ChangeDatabase(databaseName); }
        public override void Close() { _inner.Close(); }

        /// <summary>
        /// Opens the file; a file that does not exist yet gets the tables of the schema script.
        /// </summary>
        public override void Open()
        {
            bool isNew = !File.Exists(_dataFile);
            _inner.Open();
            if (isNew && _schemaPath != null)
            {
                using (var command = CreateCommand())
                {
                    command.CommandText = File.ReadAllText(_schemaPath);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// A path in the connection string; |DataDirectory| stands for the program's folder.
        /// </summary>
        private static string Resolve(string path)
        {
            const string dataDirectory = "|DataDirectory|";
            return path.StartsWith(dataDirectory) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path.Substring(dataDirectory.Length)) : path;
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new StandInTransaction(this, _inner.BeginTransaction());
        }

        protected override DbCommand CreateDbCommand() { return new StandInCommand(this, _inner.CreateCommand()); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A transaction that names the stand-in connection as its own, as LINQ to SQL checks.
    /// </summary>
    public sealed class StandInTransaction : DbTransaction
    {
        private readonly StandInConnection _connection;

        internal StandInTransaction(StandInConnection connection, SqliteTransaction inner)
        {
            _connection = connection;
            Inner = inner;
        }

        internal SqliteTransaction Inner { get; private set; }
        protected override DbConnection DbConnection { get { return _connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }
    }

    /// <summary>
    /// A command that rewrites the SQL Server forms SQLite lacks: the identity read after an
    /// insert, and IDENTITY columns in the schema script.
    /// </summary>
    public sealed class StandInCommand : DbCommand
    {
        private readonly StandInConnection _connection;
        private readonly SqliteCommand _inner;
        private StandInTransaction _transaction;

        internal StandInCommand(StandInConnection connection, SqliteCommand inner)
        {
            _connection = connection;
            _inner = inner;
        }

        public override string CommandText
        {
            get { return _inner.CommandText; }
            set
            {
                string text = value.Replace("SELECT CONVERT(Int,SCOPE_IDENTITY()) AS [value]", ";SELECT last_insert_rowid() AS [value]");
                _inner.CommandText = Regex.Replace(text, @"\bINT\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "INTEGER", RegexOptions.IgnoreCase);
            }
        }

        public override int CommandTimeout { get { return _inner.CommandTimeout; } set { _inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return _inner.CommandType; } set { _inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return _inner.UpdatedRowSource; } set { _inner.UpdatedRowSource = value; } }
        protected override DbConnection DbConnection { get { return _connection; } set { } }
        protected override DbParameterCollection DbParameterCollection { get { return _inner.Parameters; } }

        protected override DbTransaction DbTransaction
        {
            get { return _transaction; }
            set
            {
                _transaction = (StandInTransaction)value;
                _inner.Transaction = _transaction == null ? null : _transaction.Inner;
            }
        }

        public override void Cancel() { _inner.Cancel(); }
        public override void Prepare() { _inner.Prepare(); }
        protected override DbParameter CreateDbParameter() { return _inner.CreateParameter(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return _inner.ExecuteReader(behavior); }
        public override int ExecuteNonQuery() { return _inner.ExecuteNonQuery(); }
        public override object ExecuteScalar() { return _inner.ExecuteScalar(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
