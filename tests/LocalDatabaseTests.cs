/*
 * Checks the local-database group of formMigrateDatabase in its Create New and Connect to Existing
 * modes, each test against a fresh SqlServerStandIn. LocalForm ticks a mode and fills in the
 * server, user and password. The test then clicks btnLocalDBCreate_Click through FormHarness.
 * Afterwards it inspects logins, databases, user DSNs in the registry, the message boxes shown,
 * and whether the group was disabled, which is how the form marks the step as done.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class LocalDatabaseTests
    {
        private static FormHarness LocalForm(SqlServerStandIn sql, string strMode, string strPassword = SqlServerStandIn.SaPassword)
        {
            FormHarness h = new FormHarness();
            h.Control<RadioButton>(strMode).Checked = true;
            h.Control<ComboBox>("cmbLocalDBServer").Text = sql.Server;
            h.Control<TextBox>("tbxLocalDBUserName").Text = "sa";
            h.Control<TextBox>("tbxLocalDBPassword").Text = strPassword;
            return h;
        }

        internal static string UserDSN(string strName, string strValue)
        {
            // Registry.GetValue returns null when the key or value is missing, and the as cast
            // turns any non-string value into null as well.
            return Registry.GetValue(@"HKEY_CURRENT_USER\Software\ODBC\ODBC.INI\" + strName, strValue, null) as string;
        }

        [Fact]
        public void CreateNewMakesLoginDatabasesAndDSNs()
        {
            SqlServerStandIn sql = new SqlServerStandIn();
            using (FormHarness h = LocalForm(sql, "rbtnLocalDBCreateNew"))
            {
                h.Call("btnLocalDBCreate_Click");
                // No message box at all is the success case. A failure on any step shows a box.
                Assert.Empty(h.Messages);
                Assert.Equal(SqlServerStandIn.AppPassword, sql.LoginPassword(SqlServerStandIn.AppUser));
                Assert.Equal("sysadmin", sql.Scalar("SELECT role FROM syslogins WHERE loginname = 'app_service_user'"));
                Assert.True(sql.DatabaseExists("ICS_Shared"));
                // Connecting as the app user with AppPassword also proves the new login works.
                using (SqlConnection conICS = sql.Open("ICS", SqlServerStandIn.AppUser, SqlServerStandIn.AppPassword))
                using (SqlDataReader rdrEOR = new SqlCommand("SELECT * FROM tbl_EOR_Data", conICS).ExecuteReader())
                {
                    // The 56 columns, with fdl_Cycle_Time at ordinal 14, match the order of
                    // Module1.GetEORTableParam that EORBulkCopyTests relies on when it reads
                    // columns by position.
                    Assert.Equal(56, rdrEOR.FieldCount);
                    Assert.Equal("fdl_Cycle_Time", rdrEOR.GetName(14));
                }
                Assert.Equal(sql.Server, UserDSN("ICS", "Server"));
                Assert.Equal("ICS_Shared", UserDSN("ICS_Shared", "Database"));
                Assert.Equal("SQL Server", UserDSN("ICS", "Driver"));
                Assert.False(h.Control<GroupBox>("gbxLocalDatabase").Enabled);
                Assert.Contains("Completed Creating Shared Database", h.Log);
            }
        }

        [Fact]
        public void CreateNewWithExistingLoginChangesItsPassword()
        {
            SqlServerStandIn sql = new SqlServerStandIn();
            // The login already exists with another password, so the click takes the
            // change-password path instead of creating the login.
            sql.AddAppLogin("stale");
            using (FormHarness h = LocalForm(sql, "rbtnLocalDBCreateNew"))
            {
                h.Call("btnLocalDBCreate_Click");
                Assert.Empty(h.Messages);
                Assert.Contains("Completed Changing Password", h.Log);
                Assert.Equal(SqlServerStandIn.AppPassword, sql.LoginPassword(SqlServerStandIn.AppUser));
                Assert.True(sql.DatabaseExists("ICS"));
            }
        }

        [Fact]
        public void CreateNewRefusesEmptyFieldsAndWrongPassword()
        {
            SqlServerStandIn sql = new SqlServerStandIn();
            // The three clicks exercise the checks in turn. A wrong password reaches the server
            // and fails. An empty password is caught before connecting. On the third click the
            // password is still empty, yet the server message is shown, so the server-name check
            // runs first.
            using (FormHarness h = LocalForm(sql, "rbtnLocalDBCreateNew", "wrong"))
            {
                h.Call("btnLocalDBCreate_Click");
                h.Control<TextBox>("tbxLocalDBPassword").Text = "";
                h.Call("btnLocalDBCreate_Click");
                h.Control<ComboBox>("cmbLocalDBServer").Text = "";
                h.Call("btnLocalDBCreate_Click");
                Assert.Equal(new[] { "Connection to Database Failed", "Password cannot be empty", "Server Name is Empty" }, h.Messages);
                Assert.True(h.Control<GroupBox>("gbxLocalDatabase").Enabled);
                // After all three refusals no login or database has been created.
                Assert.Null(sql.LoginPassword(SqlServerStandIn.AppUser));
                Assert.False(sql.DatabaseExists("ICS"));
            }
        }

        [Fact]
        public void ConnectToExistingChecksBothDatabases()
        {
            SqlServerStandIn sql = new SqlServerStandIn();
            sql.AddAppLogin(SqlServerStandIn.AppPassword);
            sql.Scalar("CREATE DATABASE ICS");
            using (FormHarness h = LocalForm(sql, "rbtnLocalDBConnect"))
            {
                h.Call("btnLocalDBCreate_Click");
                // Only ICS exists, so the ICS_Shared check fails and the group stays enabled for a
                // retry.
                Assert.Equal(new[] { "Connection to ICS Shared Database Failed" }, h.Messages);
                Assert.True(h.Control<GroupBox>("gbxLocalDatabase").Enabled);

                sql.Scalar("CREATE DATABASE ICS_Shared");
                h.Call("btnLocalDBCreate_Click");
                // Messages still holds only the first failure, so the successful retry showed no
                // box.
                Assert.Single(h.Messages);
                Assert.Contains("Connection to Local Database Completed", h.Log);
                Assert.Equal(sql.Server, UserDSN("ICS_Shared", "Server"));
                Assert.False(h.Control<GroupBox>("gbxLocalDatabase").Enabled);
            }
        }
    }
}
