// Stand-in for System.Data.OleDb, which Mono does not implement ("OleDb is not implemented"), and
// for the Jet engine behind it: nothing here can read or write an Access file, so the data file is
// opened as an SQLite database through Mono.Data.Sqlite. Only the members formMigrateDatabase calls.
// Compiled into Migrate off Windows only. Open fails on a file that is missing or isn't such a
// database, as Jet's does; the database password has nothing to check in SQLite and is ignored.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string Provider
        {
            get { return ContainsKey("Provider") ? (string)this["Provider"] : ""; }
            set { this["Provider"] = value; }
        }

        public string DataSource
        {
            get { return ContainsKey("Data Source") ? (string)this["Data Source"] : ""; }
            set { this["Data Source"] = value; }
        }
    }

    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection Sqlite;

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return Sqlite == null ? ConnectionState.Closed : Sqlite.State; }
        }

        public void Open()
        {
            string strFile = new OleDbConnectionStringBuilder { ConnectionString = ConnectionString }.DataSource;
            if (!File.Exists(strFile))
            {
                throw new InvalidOperationException("Could not find file '" + strFile + "'.");
            }
            SqliteConnection conFile = new SqliteConnection("Data Source=" + strFile + ";Version=3;FailIfMissing=True;Pooling=False");
            conFile.Open();
            try
            {
                // SQLite reads the file first here: a file that isn't a database fails now.
                new SqliteCommand("SELECT count(*) FROM sqlite_master", conFile).ExecuteScalar();
            }
            catch (Exception)
            {
                conFile.Dispose();
                throw;
            }
            Sqlite = conFile;
        }

        public void Close()
        {
            if (Sqlite != null)
            {
                Sqlite.Dispose();
                Sqlite = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }

    public sealed class OleDbCommand : IDisposable
    {
        private readonly SqliteCommand _cmdSqlite;

        public OleDbCommand(string strSql, OleDbConnection conDb)
        {
            _cmdSqlite = new SqliteCommand(strSql, conDb.Sqlite);
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(_cmdSqlite.ExecuteReader());
        }

        public void Dispose()
        {
            _cmdSqlite.Dispose();
        }
    }

    public sealed class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader _rdrSqlite;

        internal OleDbDataReader(SqliteDataReader rdrSqlite)
        {
            _rdrSqlite = rdrSqlite;
        }

        public bool Read()
        {
            return _rdrSqlite.Read();
        }

        public string GetString(int nOrdinal)
        {
            return _rdrSqlite.GetString(nOrdinal);
        }

        public void Close()
        {
            _rdrSqlite.Close();
        }

        public void Dispose()
        {
            _rdrSqlite.Dispose();
        }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        private readonly SqliteDataAdapter _adpSqlite;

        public OleDbDataAdapter(string strSql, OleDbConnection conDb)
        {
            _adpSqlite = new SqliteDataAdapter(strSql, conDb.Sqlite);
        }

        public int Fill(DataSet dsData, string strTable)
        {
            return _adpSqlite.Fill(dsData, strTable);
        }

        public void Dispose()
        {
            _adpSqlite.Dispose();
        }
    }
}
