/*
 * Checks the Migrate mode of the local-database group, which copies tables from an old data file
 * into a new ICS database on the SqlServerStandIn. DataFile writes that file with SQLite under the
 * name ICS.mdb, and MigrateForm points the form at it. Each test clicks btnLocalDBCreate_Click
 * once, then counts rows in ICS and reads the status log. The cases are a 6.0 file, a 2.2 file
 * with the EOR box unticked and a table that cannot be inserted, a 6.1 file when ICS already
 * exists, and a file that is not a database.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests
{
    public class LocalMigrateTests
    {
        // An old data file: tbl_Version, a one-row tbl_EOR_Data, and one row in each other table named.
        private static string DataFile(string strVersion, params string[] arrTables)
        {
            string strFile = Path.Combine(FormHarness.NewFolder(), "ICS.mdb");
            using (SqliteConnection conFile = new SqliteConnection("Data Source=" + strFile + ";Version=3"))
            {
                conFile.Open();
                string[] arrColumns = Module1Tests.ColumnNames();
                // Column i of the single EOR row holds i + 0.5, so fdl_Cycle_Time at ordinal 14
                // holds 14.5. Each named table gets one row with fld_ParamSet_ID 7. The version
                // text goes into the SQL as a quoted literal.
                string strSql = "CREATE TABLE tbl_Version (fld_Version TEXT); INSERT INTO tbl_Version VALUES ('" + strVersion + "');"
                    + "CREATE TABLE tbl_EOR_Data (" + string.Join(", ", arrColumns.Select(c => c + " REAL")) + ");"
                    + "INSERT INTO tbl_EOR_Data VALUES (" + string.Join(", ", arrColumns.Select((c, i) => (i + 0.5).ToString())) + ");";
                foreach (string strTable in arrTables)
                {
                    strSql += "CREATE TABLE " + strTable + " (fld_ParamSet_ID INT); INSERT INTO " + strTable + " VALUES (7);";
                }
                // All statements run as one command, and the using block closes the file before
                // the form opens it.
                new SqliteCommand(strSql, conFile).ExecuteNonQuery();
            }
            return strFile;
        }

        private static FormHarness MigrateForm(SqlServerStandIn sql, string strFile)
        {
            FormHarness h = new FormHarness();
            h.Control<RadioButton>("rbtnLocalDBMigrate").Checked = true;
            h.Control<ComboBox>("cmbLocalDBServer").Text = sql.Server;
            h.Control<TextBox>("tbxLocalDBUserName").Text = "sa";
            h.Control<TextBox>("tbxLocalDBPassword").Text = SqlServerStandIn.SaPassword;
            h.Control<TextBox>("tbxDatabaseFile").Text = strFile;
            return h;
        }

        private static long Count(SqlServerStandIn sql, string strTable)
        {
            // COUNT(*) comes back boxed, and Convert makes it a long for the comparisons.
            return Convert.ToInt64(sql.Scalar("SELECT COUNT(*) FROM " + strTable, "ICS"));
        }

        [Fact]
        public void Version60CopiesEveryListIntoICS()
        {
            SqlServerStandIn sql = new SqlServerStandIn();
            string strFile = DataFile("6.0", "tbl_ConfigSet", "tbl_ParamSet", "tbl_Viper_CycleLogData");
            using (FormHarness h = MigrateForm(sql, strFile))
            {
                h.Call("btnLocalDBCreate_Click");
                Assert.Empty(h.Messages);
                Assert.Equal(1, Count(sql, "tbl_EOR_Data"));
                // 14.5 is the value DataFile put in column 14, so the EOR row arrived with its
                // columns in place.
                Assert.Equal(14.5, Convert.ToDouble(sql.Scalar("SELECT fdl_Cycle_Time FROM tbl_EOR_Data", "ICS")));
                Assert.Equal(7L, Convert.ToInt64(sql.Scalar("SELECT fld_ParamSet_ID FROM tbl_ConfigSet", "ICS")));
                Assert.Equal(1, Count(sql, "tbl_ParamSet"));
                Assert.Equal(1, Count(sql, "tbl_Viper_CycleLogData"));
                // Tables absent from the file are logged as not found, and the copy goes on with
                // the next table.
                Assert.Contains("Cannot find tbl_Powerhead_EOR_Data", h.Log);
                Assert.Contains("Cannot find tbl_Viper_GS_XMLSettings", h.Log);
                Assert.Equal(sql.Server, LocalDatabaseTests.UserDSN("ICS", "Server"));
                Assert.False(h.Control<GroupBox>("gbxLocalDatabase").Enabled);
            }
        }

        [Fact]
        public void Version22CopiesNoQxTableAndOnlyTheTickedSets()
        {
            SqlServerStandIn sql = new SqlServerStandIn();
            string strFile = DataFile("2.2", "tbl_ConfigSet", "tbl_Viper_QuickSetup_Config");
            using (SqliteConnection conFile = new SqliteConnection("Data Source=" + strFile + ";Version=3"))
            {
                // A table whose columns ICS's table can't take: the copy is refused, retried, and the rest go on.
                conFile.Open();
                new SqliteCommand("CREATE TABLE tbl_Jog_Step_Parameters (fld_ParamSet_ID INT, fld_Extra INT); INSERT INTO tbl_Jog_Step_Parameters VALUES (1, 2)", conFile).ExecuteNonQuery();
            }
            using (FormHarness h = MigrateForm(sql, strFile))
            {
                // With the EOR box unticked, EOR data is skipped entirely. tbl_EOR_Data gets no
                // row and the log has no "Migrating EOR Data" line.
                h.Control<CheckBox>("cbxLocalDBEOR").Checked = false;
                h.Call("btnLocalDBCreate_Click");
                Assert.Empty(h.Messages);
                // tbl_Viper_QuickSetup_Config is in the file but stays empty in ICS when the file
                // is version 2.2.
                Assert.Equal(0, Count(sql, "tbl_Viper_QuickSetup_Config"));
                Assert.Equal(0, Count(sql, "tbl_EOR_Data"));
                Assert.DoesNotContain("Migrating EOR Data", h.Log);
                Assert.Contains("Cannot find tbl_ParamSet", h.Log);
                // fld_Extra has no place in ICS's tbl_Jog_Step_Parameters. The first insert fails,
                // the retry's exception is logged with the "Exception After Correction" prefix,
                // and no row is kept. tbl_ConfigSet still gets its row.
                Assert.Contains("Cannot Insert tbl_Jog_Step_Parameters data", h.Log);
                Assert.Contains(h.Log, l => l.StartsWith("Exception After Correction : "));
                Assert.Equal(0, Count(sql, "tbl_Jog_Step_Parameters"));
                Assert.Equal(1, Count(sql, "tbl_ConfigSet"));
            }
        }

        [Fact]
        public void Version61WithICSPresentIsUpgradedOnTheFirstClick()
        {
            SqlServerStandIn sql = new SqlServerStandIn();
            // ICS exists before the click, and one click still completes the migration for a 6.1
            // file.
            sql.Scalar("CREATE DATABASE ICS");
            using (FormHarness h = MigrateForm(sql, DataFile("6.1")))
            {
                h.Call("btnLocalDBCreate_Click");
                Assert.Empty(h.Messages);
                Assert.Contains("Completed Migrating ICS Database", h.Log);
                Assert.False(h.Control<GroupBox>("gbxLocalDatabase").Enabled);
            }
        }

        [Fact]
        public void AFileThatIsNotADatabaseIsRefused()
        {
            SqlServerStandIn sql = new SqlServerStandIn();
            string strFile = Path.Combine(FormHarness.NewFolder(), "ICS.mdb");
            // The text is long enough to be read but is not a database. Opening it fails before
            // ICS is created.
            File.WriteAllText(strFile, "Standard Jet DB, but not really: this file is plain text and long enough to be read.");
            using (FormHarness h = MigrateForm(sql, strFile))
            {
                h.Call("btnLocalDBCreate_Click");
                Assert.Equal(new[] { "Connection to Access Database Failed" }, h.Messages);
                Assert.True(h.Control<GroupBox>("gbxLocalDatabase").Enabled);
                Assert.False(sql.DatabaseExists("ICS"));
            }
        }
    }
}
