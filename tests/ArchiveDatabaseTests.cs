/*
 * These tests run the archive-database button handler on a form through FormHarness, once per
 * radio-button mode (create, migrate, connect), against a SqlServerStandIn. They check the logins,
 * databases, user DSNs, log lines, messages and group-box state that follow. Each test first seeds
 * the server with an app login (old or current password) and some databases, then fills the form
 * through ArchiveForm and invokes btnArchiveDBCreate_Click by name. In every test, a run that
 * succeeds leaves gbxArchiveDatabase disabled, and a refused or failed run leaves it enabled so
 * the button can be pressed again.
 */
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class ArchiveDatabaseTests
    {
        private static FormHarness ArchiveForm(SqlServerStandIn sql, string strMode)
        {
            FormHarness h = new FormHarness();
            h.Control<RadioButton>(strMode).Checked = true;
            h.Control<ComboBox>("cmbArchiveServer").Text = sql.Server;
            h.Control<TextBox>("tbxArchiveDBUserName").Text = "sa";
            h.Control<TextBox>("tbxArchiveDBPassword").Text = SqlServerStandIn.SaPassword;
            return h;
        }

        [Fact]
        public void CreateNewMakesTheArchiveDatabasesAndDSNs()
        {
            SqlServerStandIn sql = new SqlServerStandIn();
            using (FormHarness h = ArchiveForm(sql, "rbtnArchiveDBCreate"))
            {
                h.Call("btnArchiveDBCreate_Click");
                Assert.Empty(h.Messages);
                // The app login did not exist beforehand, so create mode must add it with the
                // current password as well as making all three databases.
                Assert.Equal(SqlServerStandIn.AppPassword, sql.LoginPassword(SqlServerStandIn.AppUser));
                Assert.True(sql.DatabaseExists("ICS_Archive") && sql.DatabaseExists("ICS_Common") && sql.DatabaseExists("Viper_Archive"));
                Assert.Equal(sql.Server, LocalDatabaseTests.UserDSN("ICSArchive", "Server"));
                Assert.Equal("ICS_Common", LocalDatabaseTests.UserDSN("ICSCommon", "Database"));
                Assert.False(h.Control<GroupBox>("gbxArchiveDatabase").Enabled);
            }
        }

        [Fact]
        public void MigrateChangesTheOldPasswordAndCreatesTheQxDatabase()
        {
            SqlServerStandIn sql = new SqlServerStandIn();
            // The login starts on the old password, so migrate mode is expected to change it and
            // log "Completed Changing Password".
            sql.AddAppLogin(SqlServerStandIn.OldPassword);
            // Only ICS_Archive and ICS_Common exist, so Viper_Archive must be created here, not
            // upgraded.
            sql.Scalar("CREATE DATABASE ICS_Archive; CREATE DATABASE ICS_Common");
            using (FormHarness h = ArchiveForm(sql, "rbtnArchiveDBMigrate"))
            {
                h.Call("btnArchiveDBCreate_Click");
                Assert.Empty(h.Messages);
                Assert.Equal(SqlServerStandIn.AppPassword, sql.LoginPassword(SqlServerStandIn.AppUser));
                Assert.Contains("Completed Changing Password", h.Log);
                Assert.Contains("Completed Migrating Archive Database", h.Log);
                Assert.Contains("Completed Creating Qx Database", h.Log);
                Assert.True(sql.DatabaseExists("Viper_Archive"));
                Assert.Equal(sql.Server, LocalDatabaseTests.UserDSN("ICSArchive", "Server"));
                Assert.False(h.Control<GroupBox>("gbxArchiveDatabase").Enabled);
            }
        }

        [Fact]
        public void MigrateUpgradesAnExistingQxDatabaseAndNeedsTheArchive()
        {
            SqlServerStandIn sql = new SqlServerStandIn();
            // The login already has the current password, which is why the log must not show a
            // password change.
            sql.AddAppLogin(SqlServerStandIn.AppPassword);
            sql.Scalar("CREATE DATABASE ICS_Common; CREATE DATABASE Viper_Archive");
            using (FormHarness h = ArchiveForm(sql, "rbtnArchiveDBMigrate"))
            {
                h.Call("btnArchiveDBCreate_Click");
                // With ICS_Archive absent, migrate stops with a single message and leaves the
                // group box enabled for a retry.
                Assert.Equal(new[] { "Archive database not found" }, h.Messages);
                Assert.True(h.Control<GroupBox>("gbxArchiveDatabase").Enabled);

                sql.Scalar("CREATE DATABASE ICS_Archive");
                h.Call("btnArchiveDBCreate_Click");
                // Messages builds up across calls on the same harness: one from the first call,
                // none added by the successful second, so exactly one remains.
                Assert.Single(h.Messages);
                Assert.DoesNotContain("Completed Changing Password", h.Log);
                Assert.Contains("Completed Migrating Qx Database", h.Log);
                Assert.False(h.Control<GroupBox>("gbxArchiveDatabase").Enabled);
            }
        }

        [Fact]
        public void ConnectToExistingWritesTheDSNs()
        {
            SqlServerStandIn sql = new SqlServerStandIn();
            sql.AddAppLogin(SqlServerStandIn.AppPassword);
            sql.Scalar("CREATE DATABASE ICS_Archive; CREATE DATABASE ICS_Common");
            using (FormHarness h = ArchiveForm(sql, "rbtnArchiveDBConnect"))
            {
                h.Call("btnArchiveDBCreate_Click");
                Assert.Empty(h.Messages);
                Assert.Contains("Connection to Archive Database Completed", h.Log);
                Assert.Equal(sql.Server, LocalDatabaseTests.UserDSN("ICSCommon", "Server"));
            }
        }

        [Fact]
        public void ConnectWithoutTheArchiveAsksAndYesWritesTheDSN()
        {
            SqlServerStandIn sql = new SqlServerStandIn();
            sql.AddAppLogin(SqlServerStandIn.AppPassword);
            using (FormHarness h = ArchiveForm(sql, "rbtnArchiveDBConnect"))
            {
                // No archive database exists, so connect asks whether to create the DSN; answering
                // No changes nothing and the group box stays enabled.
                h.Call("btnArchiveDBCreate_Click", DialogResult.No);
                Assert.True(h.Control<GroupBox>("gbxArchiveDatabase").Enabled);
                h.Call("btnArchiveDBCreate_Click", DialogResult.Yes);
                // Two calls, two messages: each call asked the same question, once answered No and
                // once Yes.
                Assert.Equal(2, h.Messages.Count);
                Assert.All(h.Messages, m => Assert.Equal("Connection to Archive Database Failed. Do you want to create Archive DSN?", m));
                Assert.Equal(sql.Server, LocalDatabaseTests.UserDSN("ICSArchive", "Server"));
                Assert.False(h.Control<GroupBox>("gbxArchiveDatabase").Enabled);
            }
        }
    }
}
