// Stand-in for System.Data.OleDb with the Access (ACE OLE DB) provider, which runs on Windows
// only. OleDbConnection opens the file named by "Data Source" in its connection string as an
// SQLite database through Microsoft.Data.Sqlite.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Every member is passed to an inner SQLite connection. Only "Data Source" is kept from the
    /// connection string, so Provider and other keywords are ignored, unlike the ACE provider. The
    /// file is opened read-write and is not created when missing.
    /// </summary>
    public class OleDbConnection : DbConnection
    {
        private readonly SqliteConnection inner = new SqliteConnection();
        private string connectionString = string.Empty;

        public OleDbConnection(string connectionString) => ConnectionString = connectionString;

        public override string ConnectionString
        {
            get => connectionString;
            set
            {
                connectionString = value;
                var builder = new DbConnectionStringBuilder { ConnectionString = value };
                inner.ConnectionString = new SqliteConnectionStringBuilder
                {
                    DataSource = builder.TryGetValue("Data Source", out var file) ? file.ToString() : string.Empty,
                    Mode = SqliteOpenMode.ReadWrite
                }.ToString();
            }
        }
        public override string Database => inner.Database;
        public override string DataSource => inner.DataSource;
        public override string ServerVersion => inner.ServerVersion;
        public override ConnectionState State => inner.State;
        public override void ChangeDatabase(string databaseName) => inner.ChangeDatabase(databaseName);
        public override void Open() => inner.Open();
        public override void Close() => inner.Close();
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => inner.BeginTransaction(isolationLevel);
        protected override DbCommand CreateDbCommand() => inner.CreateCommand();
        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
