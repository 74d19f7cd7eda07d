/*
 * Starts a fresh database server that SqlClient can connect to, on its own thread in the test
 * process, and gives tests helpers that run SQL on it as sa. The constructor picks a port, starts
 * the server's Main on a background thread, and waits until the port accepts connections. Open,
 * Scalar, DatabaseExists, LoginPassword and AddAppLogin then talk to the server through SqlClient.
 */
using System;
using System.Data.SqlClient;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    // Starts the SQL Server stand-in on a free loopback port with a fresh data folder.
    public sealed class SqlServerStandIn
    {
        public const string SaPassword = "Sa-Secret1";
        public const string AppUser = "app_service_user";
        public const string AppPassword = "<NEW_DB_PASSWORD>";
        public const string OldPassword = "<OLD_DB_PASSWORD>";
        public readonly string Server;

        public SqlServerStandIn()
        {
            // Binding to port 0 lets the OS choose a free port. The port number is read and the
            // listener released so the server can bind it.
            TcpListener tcpFree = new TcpListener(IPAddress.Loopback, 0);
            tcpFree.Start();
            int nPort = ((IPEndPoint)tcpFree.LocalEndpoint).Port;
            tcpFree.Stop();
            string[] arrArgs = { FormHarness.NewFolder(), SaPassword, nPort.ToString() };
            // A background thread does not keep the test process alive after the tests end.
            new Thread(() => SqlServerStandIn_Main(arrArgs)) { IsBackground = true }.Start();
            // "localhost,port" is SqlClient's host,port form of a data source, and CanConnect
            // splits the port back out of it.
            Server = "localhost," + nPort;
            // Polls for up to 100 × 50 ms, about five seconds. If the server never answers, the
            // constructor returns anyway and the first Open fails.
            for (int i = 0; i < 100 && !CanConnect(); i++)
            {
                Thread.Sleep(50);
            }
        }

        private static void SqlServerStandIn_Main(string[] arrArgs)
        {
            // global:: is needed because inside namespace Tests the name SqlServerStandIn refers
            // to this class.
            global::SqlServerStandIn.Program.Main(arrArgs);
        }

        private bool CanConnect()
        {
            try
            {
                using (TcpClient tcpProbe = new TcpClient("127.0.0.1", int.Parse(Server.Split(',')[1])))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public SqlConnection Open(string strDatabase = "master", string strUser = "sa", string strPassword = SaPassword)
        {
            SqlConnection conSql = new SqlConnection(new SqlConnectionStringBuilder
            {
                DataSource = Server, UserID = strUser, Password = strPassword, InitialCatalog = strDatabase, Pooling = false
            }.ConnectionString);
            conSql.Open();
            return conSql;
        }

        // Runs statements as sa; returns the first value of the first row, if any.
        public object Scalar(string strSql, string strDatabase = "master")
        {
            using (SqlConnection conSql = Open(strDatabase))
            {
                // ExecuteScalar returns null when no row comes back, which DatabaseExists and
                // LoginPassword rely on.
                return new SqlCommand(strSql, conSql).ExecuteScalar();
            }
        }

        public bool DatabaseExists(string strName)
        {
            return Scalar("SELECT name FROM sysdatabases WHERE name = '" + strName + "'") != null;
        }

        public string LoginPassword(string strLogin)
        {
            // The result is null when no login of that name exists.
            return Scalar("SELECT password FROM syslogins WHERE loginname = '" + strLogin + "'") as string;
        }

        // The app's login with the given password, made as sa.
        public void AddAppLogin(string strPassword)
        {
            Scalar("INSERT INTO syslogins (loginname, password, role) VALUES ('" + AppUser + "', '" + strPassword + "', 'sysadmin')");
        }
    }
}
