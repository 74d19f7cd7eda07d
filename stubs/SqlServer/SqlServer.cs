// Stand-in for SQL Server, which can't be had here: a small TDS server on 127.0.0.1 that speaks what
// Mono's System.Data.SqlClient sends for this project's callers (PRELOGIN, LOGIN7, SQL batches, the
// RPCs sp_executesql, sp_addlogin and sp_addsrvrolemember, and SqlBulkCopy's exchange), and keeps
// each database in an SQLite file of the data folder: master.db (sysdatabases, syslogins) and
// <name>.db for every other database. Statements go to SQLite after the few T-SQL forms the callers
// use are rewritten; CREATE DATABASE, USE and ALTER LOGIN are carried out here.
// Usage: SqlServer.exe <data folder> <sa password> [port]
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Server srvSql = new Server(args[0], args[1]);
            int nPort = args.Length > 2 ? int.Parse(args[2]) : 1433;
            // Only the loopback address is listened on, so no other machine can reach this server,
            // whereas SQL Server accepts remote TCP clients once TCP is enabled for it.
            TcpListener tcpListener = new TcpListener(IPAddress.Loopback, nPort);
            tcpListener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + nPort);
            while (true)
            {
                TcpClient tcpClient = tcpListener.AcceptTcpClient();
                Thread thrSession = new Thread(() => new Session(srvSql, tcpClient).Run());
                thrSession.IsBackground = true;
                thrSession.Start();
            }
        }
    }

    // An error raised by a statement, sent back as a TDS ERROR token.
    public class SqlError : Exception
    {
        public readonly int Number;
        public readonly byte Class;

        public SqlError(int nNumber, byte bClass, string strMessage) : base(strMessage)
        {
            Number = nNumber;
            Class = bClass;
        }
    }

    // The databases: one SQLite file each, master.db listing them and the logins.
    public class Server
    {
        public readonly string DataFolder;
        public readonly object Lock = new object();

        public Server(string strDataFolder, string strSaPassword)
        {
            DataFolder = Path.GetFullPath(strDataFolder);
            Directory.CreateDirectory(DataFolder);
            using (SqliteConnection conMaster = Open("master"))
            {
                Execute(conMaster, "CREATE TABLE IF NOT EXISTS sysdatabases (name NVARCHAR(128) PRIMARY KEY COLLATE NOCASE)");
                Execute(conMaster, "CREATE TABLE IF NOT EXISTS syslogins (loginname NVARCHAR(128) PRIMARY KEY COLLATE NOCASE, password NVARCHAR(128), role NVARCHAR(128))");
                Execute(conMaster, "INSERT OR IGNORE INTO sysdatabases (name) VALUES ('master')");
                Execute(conMaster, "INSERT OR IGNORE INTO syslogins (loginname, password, role) VALUES ('sa', @p, 'sysadmin')", "@p", strSaPassword);
            }
        }

        public SqliteConnection Open(string strDatabase)
        {
            SqliteConnection conDb = new SqliteConnection("Data Source=" + Path.Combine(DataFolder, strDatabase + ".db") + ";Version=3;Pooling=False");
            conDb.Open();
            Execute(conDb, "PRAGMA busy_timeout = 10000");
            if (!string.Equals(strDatabase, "master", StringComparison.OrdinalIgnoreCase))
            {
                Execute(conDb, "ATTACH DATABASE @p AS master", "@p", Path.Combine(DataFolder, "master.db"));
            }
            return conDb;
        }

        // A command with its parameters, given as name, value, name, value...
        private static SqliteCommand Command(SqliteConnection conDb, string strSql, object[] arrParams)
        {
            SqliteCommand cmdSql = new SqliteCommand(strSql, conDb);
            for (int i = 0; i < arrParams.Length; i += 2)
            {
                cmdSql.Parameters.AddWithValue((string)arrParams[i], arrParams[i + 1]);
            }
            return cmdSql;
        }

        public static int Execute(SqliteConnection conDb, string strSql, params object[] arrParams)
        {
            using (SqliteCommand cmdSql = Command(conDb, strSql, arrParams))
            {
                return cmdSql.ExecuteNonQuery();
            }
        }

        // Runs a statement on master.db.
        public int ExecuteMaster(string strSql, params object[] arrParams)
        {
            lock (Lock)
            {
                using (SqliteConnection conMaster = Open("master"))
                {
                    return Execute(conMaster, strSql, arrParams);
                }
            }
        }

        // The first value a query on master.db returns, or null.
        private object ScalarMaster(string strSql, params object[] arrParams)
        {
            using (SqliteConnection conMaster = Open("master"))
            using (SqliteCommand cmdSql = Command(conMaster, strSql, arrParams))
            {
                return cmdSql.ExecuteScalar();
            }
        }

        public bool DatabaseExists(string strName)
        {
            return ScalarMaster("SELECT name FROM sysdatabases WHERE name = @n", "@n", strName) != null;
        }

        public void CreateDatabase(string strName)
        {
            lock (Lock)
            {
                if (DatabaseExists(strName))
                {
                    throw new SqlError(1801, 16, "Database '" + strName + "' already exists. Choose a different database name.");
                }
                using (SqliteConnection conNew = Open(strName))
                {
                    Execute(conNew, "PRAGMA user_version = 1");
                }
                ExecuteMaster("INSERT INTO sysdatabases (name) VALUES (@n)", "@n", strName);
            }
        }

        // The password of a login, or null when there is no such login.
        public string LoginPassword(string strLogin)
        {
            return ScalarMaster("SELECT password FROM syslogins WHERE loginname = @n", "@n", strLogin) as string;
        }
    }

    // One client connection: reads TDS messages and answers them.
    public class Session
    {
        private const byte TokenColMetadata = 0x81, TokenRow = 0xD1, TokenNbcRow = 0xD2, TokenDone = 0xFD, TokenDoneProc = 0xFE,
            TokenDoneInProc = 0xFF, TokenError = 0xAA, TokenEnvChange = 0xE3, TokenLoginAck = 0xAD, TokenReturnStatus = 0x79;
        private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly Server _srv;
        private readonly TcpClient _tcp;
        private readonly NetworkStream _stream;
        private string _strDatabase = "master";
        private SqliteConnection _conDb;
        private string _strBulkTable;
        private MemoryStream _msOut = new MemoryStream();
        private BinaryWriter _out;

        public Session(Server srv, TcpClient tcp)
        {
            _srv = srv;
            _tcp = tcp;
            _stream = tcp.GetStream();
            _out = new BinaryWriter(_msOut, Encoding.Unicode);
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte bType;
                    byte[] arrMessage = ReadMessage(out bType);
                    if (arrMessage == null)
                    {
                        break;
                    }
                    Handle(bType, arrMessage);
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                if (_conDb != null)
                {
                    _conDb.Dispose();
                }
                _tcp.Close();
            }
        }

        // Reads packets up to the end of one message.
        private byte[] ReadMessage(out byte bType)
        {
            MemoryStream msMessage = new MemoryStream();
            bType = 0;
            while (true)
            {
                byte[] arrHeader = ReadExactly(8);
                if (arrHeader == null)
                {
                    return null;
                }
                bType = arrHeader[0];
                int nLength = (arrHeader[2] << 8) | arrHeader[3];
                byte[] arrBody = ReadExactly(nLength - 8);
                if (arrBody == null)
                {
                    return null;
                }
                msMessage.Write(arrBody, 0, arrBody.Length);
                if ((arrHeader[1] & 0x01) != 0)
                {
                    return msMessage.ToArray();
                }
            }
        }

        private byte[] ReadExactly(int nCount)
        {
            byte[] arrBuffer = new byte[nCount];
            int nRead = 0;
            while (nRead < nCount)
            {
                int n = _stream.Read(arrBuffer, nRead, nCount - nRead);
                if (n <= 0)
                {
                    return null;
                }
                nRead += n;
            }
            return arrBuffer;
        }

        // Sends what was written to _out as one message of the given type, in 4096-byte packets.
        private void Flush(byte bType = 0x04)
        {
            byte[] arrData = _msOut.ToArray();
            _msOut.SetLength(0);
            int nOffset = 0;
            byte bPacket = 1;
            do
            {
                int nChunk = Math.Min(4088, arrData.Length - nOffset);
                byte[] arrPacket = new byte[nChunk + 8];
                arrPacket[0] = bType;
                arrPacket[1] = (byte)(nOffset + nChunk >= arrData.Length ? 1 : 0);
                arrPacket[2] = (byte)((nChunk + 8) >> 8);
                arrPacket[3] = (byte)(nChunk + 8);
                arrPacket[6] = bPacket++;
                Buffer.BlockCopy(arrData, nOffset, arrPacket, 8, nChunk);
                _stream.Write(arrPacket, 0, arrPacket.Length);
                nOffset += nChunk;
            }
            while (nOffset < arrData.Length);
        }

        private void Handle(byte bType, byte[] arrMessage)
        {
            switch (bType)
            {
                case 0x12:
                    PreLogin();
                    break;
                case 0x10:
                    Login(arrMessage);
                    break;
                case 0x01:
                    Batch(arrMessage);
                    break;
                case 0x03:
                    Rpc(arrMessage);
                    break;
                case 0x07:
                    BulkLoad(arrMessage);
                    break;
                case 0x06:
                    WriteDone(TokenDone, DoneAttention, 0);
                    Flush();
                    break;
                default:
                    WriteDone(TokenDone, 0, 0);
                    Flush();
                    break;
            }
        }

        // PRELOGIN: version 11.0, encryption not supported, no instance, no MARS.
        private void PreLogin()
        {
            byte[][] arrOptions = { new byte[] { 11, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int nOffset = arrOptions.Length * 5 + 1;
            for (int i = 0; i < arrOptions.Length; i++)
            {
                _out.Write((byte)i);
                WriteUInt16BE(nOffset);
                WriteUInt16BE(arrOptions[i].Length);
                nOffset += arrOptions[i].Length;
            }
            _out.Write((byte)0xFF);
            foreach (byte[] arrOption in arrOptions)
            {
                _out.Write(arrOption);
            }
            Flush();
        }

        private void WriteUInt16BE(int nValue)
        {
            _out.Write((byte)(nValue >> 8));
            _out.Write((byte)nValue);
        }

        // LOGIN7: checks the login's password and the initial catalog.
        private void Login(byte[] arrLogin)
        {
            string strUser = LoginField(arrLogin, 40);
            string strDatabase = LoginField(arrLogin, 68);
            int nPwdOffset = BitConverter.ToUInt16(arrLogin, 44);
            int nPwdLength = BitConverter.ToUInt16(arrLogin, 46) * 2;
            byte[] arrPassword = new byte[nPwdLength];
            for (int i = 0; i < nPwdLength; i++)
            {
                byte b = (byte)(arrLogin[nPwdOffset + i] ^ 0xA5);
                arrPassword[i] = (byte)((b << 4) | (b >> 4));
            }
            string strPassword = Encoding.Unicode.GetString(arrPassword);

            string strStored = _srv.LoginPassword(strUser);
            if (strStored == null || strStored != strPassword)
            {
                WriteError(new SqlError(18456, 14, "Login failed for user '" + strUser + "'."));
                WriteDone(TokenDone, DoneError, 0);
                Flush();
                return;
            }
            // An empty initial catalog always opens master here, whereas SQL Server opens the
            // login's default database, which is master only when no other was set for the login.
            if (strDatabase.Length == 0)
            {
                strDatabase = "master";
            }
            if (!_srv.DatabaseExists(strDatabase))
            {
                WriteError(new SqlError(4060, 11, "Cannot open database \"" + strDatabase + "\" requested by the login. The login failed."));
                WriteDone(TokenDone, DoneError, 0);
                Flush();
                return;
            }
            UseDatabase(strDatabase);

            // The collation of the server.
            _out.Write(TokenEnvChange);
            _out.Write((ushort)(1 + 1 + Collation.Length + 1));
            _out.Write((byte)7);
            _out.Write((byte)Collation.Length);
            _out.Write(Collation);
            _out.Write((byte)0);

            // LOGINACK: TDS 7.4, server version 11.0.
            string strProgram = "SQL Server stand-in";
            _out.Write(TokenLoginAck);
            _out.Write((ushort)(1 + 4 + 1 + strProgram.Length * 2 + 4));
            _out.Write((byte)1);
            _out.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            WriteBVarChar(strProgram);
            _out.Write(new byte[] { 11, 0, 0, 0 });
            WriteDone(TokenDone, 0, 0);
            Flush();
        }

        private static string LoginField(byte[] arrLogin, int nPosition)
        {
            int nOffset = BitConverter.ToUInt16(arrLogin, nPosition);
            int nLength = BitConverter.ToUInt16(arrLogin, nPosition + 2);
            return Encoding.Unicode.GetString(arrLogin, nOffset, nLength * 2);
        }

        // Switches the session's database and tells the client.
        private void UseDatabase(string strDatabase)
        {
            if (!_srv.DatabaseExists(strDatabase))
            {
                throw new SqlError(911, 16, "Database '" + strDatabase + "' does not exist. Make sure that the name is entered correctly.");
            }
            if (_conDb != null)
            {
                _conDb.Dispose();
            }
            _conDb = _srv.Open(strDatabase);
            _out.Write(TokenEnvChange);
            _out.Write((ushort)(3 + (strDatabase.Length + _strDatabase.Length) * 2));
            _out.Write((byte)1);
            WriteBVarChar(strDatabase);
            WriteBVarChar(_strDatabase);
            _strDatabase = strDatabase;
        }

        // A SQL batch: ALL_HEADERS, then the text.
        private void Batch(byte[] arrMessage)
        {
            int nHeaders = BitConverter.ToInt32(arrMessage, 0);
            string strText = Encoding.Unicode.GetString(arrMessage, nHeaders, arrMessage.Length - nHeaders);
            List<string> lstStatements = SplitStatements(strText);
            for (int i = 0; i < lstStatements.Count; i++)
            {
                // Each statement of the batch still runs after an earlier one has failed, whereas
                // SQL Server stops the rest of the batch for batch-aborting errors.
                ushort uMore = i < lstStatements.Count - 1 ? DoneMore : (ushort)0;
                try
                {
                    int nCount = Statement(lstStatements[i], null);
                    WriteDone(TokenDone, (ushort)(uMore | (nCount >= 0 ? DoneCount : 0)), nCount);
                }
                catch (Exception ex)
                {
                    WriteError(ex);
                    WriteDone(TokenDone, (ushort)(uMore | DoneError), 0);
                }
            }
            if (lstStatements.Count == 0)
            {
                WriteDone(TokenDone, 0, 0);
            }
            Flush();
        }

        // Splits a batch at semicolons outside quotes and brackets.
        private static List<string> SplitStatements(string strText)
        {
            // SqlBulkCopy's metadata batch holds three statements without semicolons between them.
            strText = Regex.Replace(strText, @"SET\s+FMTONLY\s+OFF", ";", RegexOptions.IgnoreCase);
            List<string> lstStatements = new List<string>();
            StringBuilder sbCurrent = new StringBuilder();
            char cQuote = '\0';
            for (int i = 0; i < strText.Length; i++)
            {
                char c = strText[i];
                if (cQuote == '\0' && c == '-' && i + 1 < strText.Length && strText[i + 1] == '-')
                {
                    // A comment runs to the end of its line.
                    int nEnd = strText.IndexOf('\n', i);
                    i = nEnd < 0 ? strText.Length : nEnd;
                    continue;
                }
                if (cQuote != '\0')
                {
                    if (c == cQuote)
                    {
                        cQuote = '\0';
                    }
                }
                else if (c == '\'' || c == '"')
                {
                    cQuote = c;
                }
                else if (c == '[')
                {
                    cQuote = ']';
                }
                else if (c == ';')
                {
                    AddStatement(lstStatements, sbCurrent);
                    continue;
                }
                sbCurrent.Append(c);
            }
            AddStatement(lstStatements, sbCurrent);
            return lstStatements;
        }

        private static void AddStatement(List<string> lstStatements, StringBuilder sbCurrent)
        {
            string strStatement = sbCurrent.ToString().Trim();
            if (strStatement.Length > 0)
            {
                lstStatements.Add(strStatement);
            }
            sbCurrent.Length = 0;
        }

        // Runs one statement; returns the rows it touched or read, or -1 when it has no count.
        private int Statement(string strSql, List<KeyValuePair<string, object>> lstParams)
        {
            Match m;
            if ((m = Regex.Match(strSql, @"^CREATE\s+DATABASE\s+\[?(\w+)\]?$", RegexOptions.IgnoreCase)).Success)
            {
                _srv.CreateDatabase(m.Groups[1].Value);
                return -1;
            }
            if ((m = Regex.Match(strSql, @"^USE\s+\[?(\w+)\]?$", RegexOptions.IgnoreCase)).Success)
            {
                UseDatabase(m.Groups[1].Value);
                return -1;
            }
            if ((m = Regex.Match(strSql, @"^ALTER\s+LOGIN\s+\[?(\w+)\]?\s+WITH\s+PASSWORD\s*=\s*N?'((?:[^']|'')*)'$", RegexOptions.IgnoreCase)).Success)
            {
                if (_srv.LoginPassword(m.Groups[1].Value) == null)
                {
                    throw new SqlError(15151, 16, "Cannot alter the login '" + m.Groups[1].Value + "', because it does not exist or you do not have permission.");
                }
                _srv.ExecuteMaster("UPDATE syslogins SET password = @p WHERE loginname = @n", "@p", m.Groups[2].Value.Replace("''", "'"), "@n", m.Groups[1].Value);
                return -1;
            }
            // @@TRANCOUNT is answered with 0 whatever transactions the session has open, whereas
            // SQL Server returns the number of open transactions.
            if (Regex.IsMatch(strSql, @"^select\s+@@trancount$", RegexOptions.IgnoreCase))
            {
                DataTable tblCount = new DataTable();
                tblCount.Columns.Add("", typeof(long));
                tblCount.Rows.Add(0L);
                WriteTable(tblCount, new[] { "INT" });
                return 1;
            }
            if ((m = Regex.Match(strSql, @"^SET\s+FMTONLY\s+ON\s+(select\s+\*\s+from\s+.+)$", RegexOptions.IgnoreCase | RegexOptions.Singleline)).Success)
            {
                Query(m.Groups[1].Value + " LIMIT 0", null);
                return -1;
            }
            if ((m = Regex.Match(strSql, @"^exec\s+(?:\S*\.\.)?sp_tablecollations_\d+\s+N?'(.+)'$", RegexOptions.IgnoreCase)).Success)
            {
                // One row for each column, with no collation to name.
                string strTable = Regex.Replace(m.Groups[1].Value.Replace("''", "'"), @"[\[\]]|^.*\.", "");
                DataTable tblCollations = new DataTable();
                tblCollations.Columns.Add("colid", typeof(long));
                tblCollations.Columns.Add("name", typeof(string));
                tblCollations.Columns.Add("tds_collation", typeof(string));
                tblCollations.Columns.Add("collation_name", typeof(string));
                using (SqliteCommand cmdInfo = new SqliteCommand("PRAGMA table_info(\"" + strTable + "\")", _conDb))
                using (SqliteDataReader rdrInfo = cmdInfo.ExecuteReader())
                {
                    while (rdrInfo.Read())
                    {
                        tblCollations.Rows.Add(rdrInfo.GetInt64(0) + 1, rdrInfo.GetString(1), DBNull.Value, DBNull.Value);
                    }
                }
                WriteTable(tblCollations, new[] { "INT", "NVARCHAR", "NVARCHAR", "NVARCHAR" });
                return tblCollations.Rows.Count;
            }
            if ((m = Regex.Match(strSql, @"^insert\s+bulk\s+(\S+)", RegexOptions.IgnoreCase)).Success)
            {
                _strBulkTable = Regex.Replace(m.Groups[1].Value, @"[\[\]]|^.*\.", "");
                return -1;
            }
            return Query(Rewrite(strSql), lstParams);
        }

        private string MasterPrefix()
        {
            return string.Equals(_strDatabase, "master", StringComparison.OrdinalIgnoreCase) ? "" : "master.";
        }

        // The T-SQL forms the callers use, in SQLite's words.
        private string Rewrite(string strSql)
        {
            strSql = Regex.Replace(strSql, @"\bmaster\.(dbo)?\.", MasterPrefix(), RegexOptions.IgnoreCase);
            strSql = Regex.Replace(strSql, @"\bdbo\.", "", RegexOptions.IgnoreCase);
            strSql = Regex.Replace(strSql, @"\bN'", "'");
            return strSql;
        }

        // Runs a statement in SQLite; a statement that returns columns sends them as a result set.
        private int Query(string strSql, List<KeyValuePair<string, object>> lstParams)
        {
            try
            {
                // This one server-wide lock makes statements from different sessions run one at a
                // time, whereas SQL Server runs sessions side by side under its own locking.
                lock (_srv.Lock)
                {
                    using (SqliteCommand cmdSql = new SqliteCommand(strSql, _conDb))
                    {
                        if (lstParams != null)
                        {
                            foreach (KeyValuePair<string, object> kvParam in lstParams)
                            {
                                cmdSql.Parameters.AddWithValue(kvParam.Key, kvParam.Value);
                            }
                        }
                        using (SqliteDataReader rdrSql = cmdSql.ExecuteReader())
                        {
                            if (rdrSql.FieldCount == 0)
                            {
                                return rdrSql.RecordsAffected;
                            }
                            DataTable tblResult = new DataTable();
                            string[] arrTypes = new string[rdrSql.FieldCount];
                            for (int i = 0; i < rdrSql.FieldCount; i++)
                            {
                                tblResult.Columns.Add(rdrSql.GetName(i), typeof(object));
                                arrTypes[i] = rdrSql.GetDataTypeName(i);
                            }
                            while (rdrSql.Read())
                            {
                                object[] arrValues = new object[rdrSql.FieldCount];
                                rdrSql.GetValues(arrValues);
                                tblResult.Rows.Add(arrValues);
                            }
                            WriteTable(tblResult, arrTypes);
                            return tblResult.Rows.Count;
                        }
                    }
                }
            }
            catch (SqliteException ex)
            {
                Match m = Regex.Match(ex.Message, @"no such table: (?:\w+\.)?(\w+)");
                if (m.Success)
                {
                    throw new SqlError(208, 16, "Invalid object name '" + m.Groups[1].Value + "'.");
                }
                // Any other SQLite failure comes back as error 50000 with SQLite's message, not
                // the number and text SQL Server would give for the same fault.
                throw new SqlError(50000, 16, ex.Message.Replace("\r\n", " ").Replace('\n', ' '));
            }
        }

        // The TDS type of a column from its declared type, or else from its first value.
        private static string TdsType(string strDeclared, DataTable tblResult, int nColumn)
        {
            string strType = (strDeclared ?? "").ToUpperInvariant();
            if (strType.Length == 0)
            {
                foreach (DataRow row in tblResult.Rows)
                {
                    object objValue = row[nColumn];
                    if (objValue is long || objValue is int)
                    {
                        return "BIGINT";
                    }
                    if (objValue is double || objValue is float)
                    {
                        return "FLOAT";
                    }
                    if (objValue is string)
                    {
                        return "NVARCHAR";
                    }
                }
                return "NVARCHAR";
            }
            // Every column is sent as one of six types. A declared BIT goes out as INT, DECIMAL
            // and NUMERIC as FLOAT, and dates, binary and any other type as NVARCHAR text. SQL
            // Server sends each column in its own type.
            if (strType.Contains("SMALLINT"))
            {
                return "SMALLINT";
            }
            if (strType.Contains("BIGINT"))
            {
                return "BIGINT";
            }
            if (strType.Contains("INT") || strType.Contains("BIT"))
            {
                return "INT";
            }
            if (strType.Contains("REAL"))
            {
                return "REAL";
            }
            if (strType.Contains("FLOA") || strType.Contains("DOUB") || strType.Contains("NUMERIC") || strType.Contains("DECIMAL"))
            {
                return "FLOAT";
            }
            return "NVARCHAR";
        }

        // COLMETADATA and ROW tokens for a table.
        private void WriteTable(DataTable tblResult, string[] arrDeclared)
        {
            string[] arrTypes = new string[tblResult.Columns.Count];
            _out.Write(TokenColMetadata);
            _out.Write((ushort)arrTypes.Length);
            for (int i = 0; i < arrTypes.Length; i++)
            {
                arrTypes[i] = TdsType(arrDeclared[i], tblResult, i);
                _out.Write((uint)0);
                _out.Write((ushort)0x0009);
                switch (arrTypes[i])
                {
                    case "SMALLINT":
                        _out.Write(new byte[] { 0x26, 2 });
                        break;
                    case "INT":
                        _out.Write(new byte[] { 0x26, 4 });
                        break;
                    case "BIGINT":
                        _out.Write(new byte[] { 0x26, 8 });
                        break;
                    case "REAL":
                        _out.Write(new byte[] { 0x6D, 4 });
                        break;
                    case "FLOAT":
                        _out.Write(new byte[] { 0x6D, 8 });
                        break;
                    default:
                        _out.Write((byte)0xE7);
                        _out.Write((ushort)8000);
                        _out.Write(Collation);
                        break;
                }
                WriteBVarChar(tblResult.Columns[i].ColumnName);
            }
            foreach (DataRow row in tblResult.Rows)
            {
                _out.Write(TokenRow);
                for (int i = 0; i < arrTypes.Length; i++)
                {
                    WriteValue(arrTypes[i], row[i]);
                }
            }
        }

        private void WriteValue(string strType, object objValue)
        {
            bool bNull = objValue == null || objValue == DBNull.Value;
            switch (strType)
            {
                case "SMALLINT":
                    WriteFixed(bNull, 2, () => _out.Write(Convert.ToInt16(objValue)));
                    return;
                case "INT":
                    WriteFixed(bNull, 4, () => _out.Write(Convert.ToInt32(objValue)));
                    return;
                case "BIGINT":
                    WriteFixed(bNull, 8, () => _out.Write(Convert.ToInt64(objValue)));
                    return;
                case "REAL":
                    WriteFixed(bNull, 4, () => _out.Write(Convert.ToSingle(objValue)));
                    return;
                case "FLOAT":
                    WriteFixed(bNull, 8, () => _out.Write(Convert.ToDouble(objValue)));
                    return;
            }
            if (bNull)
            {
                _out.Write((ushort)0xFFFF);
                return;
            }
            string strValue = Convert.ToString(objValue, System.Globalization.CultureInfo.InvariantCulture);
            // Text longer than 4000 characters is cut off, because every text column is declared
            // with a fixed 8000-byte length. SQL Server sends an NVARCHAR(MAX) value in full.
            if (strValue.Length > 4000)
            {
                strValue = strValue.Substring(0, 4000);
            }
            _out.Write((ushort)(strValue.Length * 2));
            _out.Write(Encoding.Unicode.GetBytes(strValue));
        }

        private void WriteFixed(bool bNull, byte bLength, Action actWrite)
        {
            if (bNull)
            {
                _out.Write((byte)0);
                return;
            }
            long nStart = _msOut.Position;
            _out.Write(bLength);
            try
            {
                actWrite();
            }
            catch (Exception)
            {
                _msOut.Position = nStart;
                _msOut.SetLength(nStart);
                _out.Write((byte)0);
            }
        }

        private void WriteBVarChar(string strValue)
        {
            _out.Write((byte)strValue.Length);
            _out.Write(Encoding.Unicode.GetBytes(strValue));
        }

        private void WriteError(Exception ex)
        {
            SqlError errSql = ex as SqlError ?? new SqlError(50000, 16, ex.Message);
            // The server name and the line number (always 1) are fixed in every error here,
            // whereas SQL Server reports its own name and the line of the batch that failed.
            string strServer = "localhost";
            _out.Write(TokenError);
            _out.Write((ushort)(4 + 1 + 1 + 2 + errSql.Message.Length * 2 + 1 + strServer.Length * 2 + 1 + 4));
            _out.Write(errSql.Number);
            _out.Write((byte)1);
            _out.Write(errSql.Class);
            _out.Write((ushort)errSql.Message.Length);
            _out.Write(Encoding.Unicode.GetBytes(errSql.Message));
            WriteBVarChar(strServer);
            _out.Write((byte)0);
            _out.Write(1);
        }

        private void WriteDone(byte bToken, ushort uStatus, int nCount)
        {
            _out.Write(bToken);
            _out.Write(uStatus);
            _out.Write((ushort)0xC1);
            _out.Write((long)Math.Max(nCount, 0));
        }

        // An RPC: sp_executesql, sp_addlogin or sp_addsrvrolemember.
        private void Rpc(byte[] arrMessage)
        {
            BinaryReader rdrRpc = new BinaryReader(new MemoryStream(arrMessage), Encoding.Unicode);
            rdrRpc.BaseStream.Position = rdrRpc.ReadInt32();
            ushort uNameLength = rdrRpc.ReadUInt16();
            // Of the procedures a client names by number, only sp_executesql (number 10) is
            // recognized; any other becomes "?" and fails below. SQL Server also accepts
            // sp_prepare, sp_execute and the other numbered procedures.
            string strProcedure = uNameLength == 0xFFFF ? (rdrRpc.ReadUInt16() == 10 ? "sp_executesql" : "?")
                : Encoding.Unicode.GetString(rdrRpc.ReadBytes(uNameLength * 2));
            rdrRpc.ReadUInt16();
            List<KeyValuePair<string, object>> lstParams = new List<KeyValuePair<string, object>>();
            while (rdrRpc.BaseStream.Position < arrMessage.Length)
            {
                string strName = Encoding.Unicode.GetString(rdrRpc.ReadBytes(rdrRpc.ReadByte() * 2));
                rdrRpc.ReadByte();
                lstParams.Add(new KeyValuePair<string, object>(strName, ReadTypedValue(rdrRpc, ReadTypeInfo(rdrRpc))));
            }
            int nStatus = 0;
            try
            {
                strProcedure = Regex.Replace(strProcedure, @"^.*\.", "");
                if (strProcedure == "sp_executesql")
                {
                    string strStatement = (string)lstParams[0].Value;
                    lstParams.RemoveRange(0, Math.Min(2, lstParams.Count));
                    foreach (string strPart in SplitStatements(strStatement))
                    {
                        int nCount = Statement(strPart, lstParams);
                        WriteDone(TokenDoneInProc, (ushort)(DoneMore | (nCount >= 0 ? DoneCount : 0)), nCount);
                    }
                }
                else if (strProcedure == "sp_addlogin")
                {
                    string strLogin = (string)Param(lstParams, "@loginame");
                    if (_srv.LoginPassword(strLogin) != null)
                    {
                        throw new SqlError(15025, 16, "The server principal '" + strLogin + "' already exists.");
                    }
                    // Options of sp_addlogin other than the login name and password, such as the
                    // default database, are ignored here. SQL Server's sp_addlogin honours them.
                    _srv.ExecuteMaster("INSERT INTO syslogins (loginname, password, role) VALUES (@n, @p, '')", "@n", strLogin, "@p", Param(lstParams, "@passwd") ?? "");
                }
                else if (strProcedure == "sp_addsrvrolemember")
                {
                    // The login keeps a single role, which this replaces, and an unknown login
                    // simply updates nothing with no error. SQL Server adds the role beside the
                    // login's other roles and raises an error for a login that does not exist.
                    _srv.ExecuteMaster("UPDATE syslogins SET role = @r WHERE loginname = @n", "@r", Param(lstParams, "@rolename"), "@n", Param(lstParams, "@loginame"));
                }
                else
                {
                    throw new SqlError(2812, 16, "Could not find stored procedure '" + strProcedure + "'.");
                }
            }
            catch (Exception ex)
            {
                WriteError(ex);
                nStatus = 1;
            }
            _out.Write(TokenReturnStatus);
            _out.Write(nStatus);
            WriteDone(TokenDoneProc, nStatus == 0 ? (ushort)0 : DoneError, 0);
            Flush();
        }

        private static object Param(List<KeyValuePair<string, object>> lstParams, string strName)
        {
            foreach (KeyValuePair<string, object> kvParam in lstParams)
            {
                if (string.Equals(kvParam.Key, strName, StringComparison.OrdinalIgnoreCase))
                {
                    return kvParam.Value;
                }
            }
            return null;
        }

        // TYPE_INFO of a parameter or a bulk-load column: the type byte and its length.
        private static int[] ReadTypeInfo(BinaryReader rdrIn)
        {
            byte bType = rdrIn.ReadByte();
            switch (bType)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0xA4:
                    return new int[] { bType, rdrIn.ReadByte() };
                case 0x30: return new int[] { bType, 1 };
                case 0x32: return new int[] { bType, 1 };
                case 0x34: return new int[] { bType, 2 };
                case 0x38: return new int[] { bType, 4 };
                case 0x3B: return new int[] { bType, 4 };
                case 0x3E: return new int[] { bType, 8 };
                case 0x7F: return new int[] { bType, 8 };
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:
                    int nLength = rdrIn.ReadUInt16();
                    rdrIn.ReadBytes(5);
                    return new int[] { bType, nLength };
                case 0xA5: case 0xAD:
                    return new int[] { bType, rdrIn.ReadUInt16() };
                case 0x63: case 0x23:
                    int nTextLength = rdrIn.ReadInt32();
                    rdrIn.ReadBytes(5);
                    return new int[] { bType, nTextLength };
                default:
                    throw new SqlError(50000, 16, "Type 0x" + bType.ToString("X2") + " is not supported by the stand-in.");
            }
        }

        private static object ReadTypedValue(BinaryReader rdrIn, int[] arrType)
        {
            int bType = arrType[0];
            switch (bType)
            {
                case 0x30: return (long)rdrIn.ReadByte();
                case 0x32: return (long)rdrIn.ReadByte();
                case 0x34: return (long)rdrIn.ReadInt16();
                case 0x38: return (long)rdrIn.ReadInt32();
                case 0x7F: return rdrIn.ReadInt64();
                case 0x3B: return (double)rdrIn.ReadSingle();
                case 0x3E: return rdrIn.ReadDouble();
                case 0x26: case 0x68: case 0x6D:
                    int nLength = rdrIn.ReadByte();
                    switch (nLength)
                    {
                        case 0: return DBNull.Value;
                        case 1: return (long)rdrIn.ReadByte();
                        case 2: return (long)rdrIn.ReadInt16();
                        case 4: return bType == 0x6D ? (object)(double)rdrIn.ReadSingle() : (long)rdrIn.ReadInt32();
                        default: return bType == 0x6D ? (object)rdrIn.ReadDouble() : rdrIn.ReadInt64();
                    }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                    byte[] arrBytes = arrType[1] == 0xFFFF ? ReadPlp(rdrIn) : ReadShortLength(rdrIn);
                    if (arrBytes == null)
                    {
                        return DBNull.Value;
                    }
                    if (bType == 0xA5 || bType == 0xAD)
                    {
                        return arrBytes;
                    }
                    // String types other than the Unicode ones are decoded with the platform's
                    // default encoding here, whereas SQL Server takes the code page from the
                    // collation sent with the value.
                    return (bType == 0xE7 || bType == 0xEF ? Encoding.Unicode : Encoding.Default).GetString(arrBytes);
                case 0x63: case 0x23:
                    int nTextLength = rdrIn.ReadInt32();
                    return nTextLength < 0 ? (object)DBNull.Value
                        : (bType == 0x63 ? Encoding.Unicode : Encoding.Default).GetString(rdrIn.ReadBytes(nTextLength));
                default:
                    rdrIn.ReadBytes(rdrIn.ReadByte());
                    return DBNull.Value;
            }
        }

        private static byte[] ReadShortLength(BinaryReader rdrIn)
        {
            ushort uLength = rdrIn.ReadUInt16();
            return uLength == 0xFFFF ? null : rdrIn.ReadBytes(uLength);
        }

        private static byte[] ReadPlp(BinaryReader rdrIn)
        {
            ulong uTotal = rdrIn.ReadUInt64();
            if (uTotal == 0xFFFFFFFFFFFFFFFF)
            {
                return null;
            }
            MemoryStream msValue = new MemoryStream();
            for (int nChunk = rdrIn.ReadInt32(); nChunk != 0; nChunk = rdrIn.ReadInt32())
            {
                msValue.Write(rdrIn.ReadBytes(nChunk), 0, nChunk);
            }
            return msValue.ToArray();
        }

        // The bulk-load rows that follow "insert bulk": COLMETADATA, ROW tokens, DONE.
        private void BulkLoad(byte[] arrMessage)
        {
            int nRows = 0;
            try
            {
                BinaryReader rdrBulk = new BinaryReader(new MemoryStream(arrMessage), Encoding.Unicode);
                if (rdrBulk.ReadByte() != TokenColMetadata)
                {
                    throw new SqlError(4804, 16, "The bulk load data has no column metadata.");
                }
                int nColumns = rdrBulk.ReadUInt16();
                int[][] arrTypes = new int[nColumns][];
                string[] arrNames = new string[nColumns];
                for (int i = 0; i < nColumns; i++)
                {
                    rdrBulk.ReadUInt32();
                    rdrBulk.ReadUInt16();
                    arrTypes[i] = ReadTypeInfo(rdrBulk);
                    arrNames[i] = Encoding.Unicode.GetString(rdrBulk.ReadBytes(rdrBulk.ReadByte() * 2));
                }
                StringBuilder sbInsert = new StringBuilder("INSERT INTO \"" + _strBulkTable + "\" (");
                StringBuilder sbValues = new StringBuilder(") VALUES (");
                for (int i = 0; i < nColumns; i++)
                {
                    sbInsert.Append((i > 0 ? ", \"" : "\"") + arrNames[i] + "\"");
                    sbValues.Append((i > 0 ? ", @p" : "@p") + i);
                }
                lock (_srv.Lock)
                {
                    using (SqliteTransaction trnBulk = _conDb.BeginTransaction())
                    using (SqliteCommand cmdInsert = new SqliteCommand(sbInsert.ToString() + sbValues + ")", _conDb, trnBulk))
                    {
                        for (byte bToken = rdrBulk.ReadByte(); bToken == TokenRow || bToken == TokenNbcRow; bToken = rdrBulk.ReadByte())
                        {
                            byte[] arrNullBits = bToken == TokenNbcRow ? rdrBulk.ReadBytes((nColumns + 7) / 8) : new byte[(nColumns + 7) / 8];
                            cmdInsert.Parameters.Clear();
                            for (int i = 0; i < nColumns; i++)
                            {
                                bool bNull = (arrNullBits[i / 8] & (1 << (i % 8))) != 0;
                                cmdInsert.Parameters.AddWithValue("@p" + i, bNull ? DBNull.Value : ReadTypedValue(rdrBulk, arrTypes[i]));
                            }
                            cmdInsert.ExecuteNonQuery();
                            nRows++;
                        }
                        trnBulk.Commit();
                    }
                }
                WriteDone(TokenDone, DoneCount, nRows);
            }
            catch (SqliteException ex)
            {
                // Any SQLite failure during a bulk load is reported as this one invalid-column
                // error, whatever its cause. SQL Server reports each fault under its own number.
                WriteError(new SqlError(4815, 16, "Received an invalid column for bulk load: " + ex.Message.Replace('\n', ' ')));
                WriteDone(TokenDone, DoneError, 0);
            }
            catch (Exception ex)
            {
                WriteError(ex);
                WriteDone(TokenDone, DoneError, 0);
            }
            Flush();
        }
    }
}
