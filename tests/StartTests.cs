/*
 * Covers formMigrateDatabase's start-up, exit and mode switching through FormHarness, plus the
 * uninstall run of Migrate.Program.Main. The form tests read private controls and message texts
 * after Load or after calling btnExit_Click. The uninstall test writes two user DSNs with
 * CreateDSN and checks that Main removes them from HKEY_CURRENT_USER.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DSNCreation;
using Microsoft.Win32;
using Migrate;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void LoadFindsTheDataFileAndListsTheLocalServer()
        {
            using (FormHarness h = new FormHarness(withAccessFile: true))
            {
                // With DB\ICS.mdb in the install folder, Load fills in the path and logs that the
                // file was found.
                Assert.EndsWith(@"\DB\ICS.mdb", h.Control<TextBox>("tbxDatabaseFile").Text);
                Assert.Contains("ICS access data file found in installed directory", h.Log);
                foreach (string strCombo in new[] { "cmbLocalDBServer", "cmbArchiveServer" })
                {
                    ComboBox cmbServer = h.Control<ComboBox>(strCombo);
                    // Both server lists are filled the same way, with "(local)" first and
                    // selected.
                    Assert.Equal("(local)", cmbServer.Items[0]);
                    Assert.Equal(0, cmbServer.SelectedIndex);
                }
            }
            using (FormHarness h = new FormHarness())
            {
                // Without the file the box stays empty and nothing is logged.
                Assert.Equal("", h.Control<TextBox>("tbxDatabaseFile").Text);
                Assert.Empty(h.Log);
            }
        }

        [Fact]
        public void ExitRefusesUntilBothGroupsAreDone()
        {
            using (FormHarness h = new FormHarness())
            {
                // The first click, with both groups enabled, shows only the local message, so the
                // local check ends the handler before the archive check. Disabling the local group
                // lets the second click reach the archive check.
                h.Call("btnExit_Click");
                h.Control<GroupBox>("gbxLocalDatabase").Enabled = false;
                h.Call("btnExit_Click");
                Assert.Equal(new[] { "Local Database not created", "Archive Database not created" }, h.Messages);
                Assert.True(h.Form.Visible);
                h.Control<GroupBox>("gbxArchiveDatabase").Enabled = false;
                h.Call("btnExit_Click");
                // With both groups disabled, the third click shows no box and closes or hides the
                // form.
                Assert.Equal(2, h.Messages.Count);
                Assert.True(h.Form.IsDisposed || !h.Form.Visible);
            }
        }

        [Fact]
        public void ModeButtonsSetCaptionChecksAndGroups()
        {
            using (FormHarness h = new FormHarness())
            {
                Button btnLocal = h.Control<Button>("btnLocalDBCreate");
                CheckBox[] arrChecks = { h.Control<CheckBox>("cbxLocalDBEOR"), h.Control<CheckBox>("cbxLocalDBConfig"), h.Control<CheckBox>("cbxLocalDBParams") };
                GroupBox gbxCreate = h.Control<GroupBox>("gbxLocalDBCreate");
                GroupBox gbxMigrate = h.Control<GroupBox>("gbxLocalDBMigrate");

                // Setting Checked raises the button's change handler. That handler sets the
                // caption, the three boxes, and which groups are enabled.
                h.Control<RadioButton>("rbtnLocalDBMigrate").Checked = true;
                Assert.Equal("Migrate", btnLocal.Text);
                Assert.All(arrChecks, c => Assert.True(c.Checked));
                Assert.True(gbxCreate.Enabled && gbxMigrate.Enabled);

                // Connect to Existing clears all three boxes and disables both groups.
                h.Control<RadioButton>("rbtnLocalDBConnect").Checked = true;
                Assert.Equal("Connect to Existing", btnLocal.Text);
                Assert.All(arrChecks, c => Assert.False(c.Checked));
                Assert.False(gbxCreate.Enabled || gbxMigrate.Enabled);

                // Create New enables only the create group.
                h.Control<RadioButton>("rbtnLocalDBCreateNew").Checked = true;
                Assert.Equal("Create New", btnLocal.Text);
                Assert.True(gbxCreate.Enabled);
                Assert.False(gbxMigrate.Enabled);

                Button btnArchive = h.Control<Button>("btnArchiveDBCreate");
                GroupBox gbxArchiveCreate = h.Control<GroupBox>("gbxArchiveDBCreate");
                // In the archive group, only Create New enables gbxArchiveDBCreate.
                h.Control<RadioButton>("rbtnArchiveDBMigrate").Checked = true;
                Assert.Equal("Migrate", btnArchive.Text);
                Assert.False(gbxArchiveCreate.Enabled);
                h.Control<RadioButton>("rbtnArchiveDBConnect").Checked = true;
                Assert.Equal("Connect to Existing", btnArchive.Text);
                Assert.False(gbxArchiveCreate.Enabled);
                h.Control<RadioButton>("rbtnArchiveDBCreate").Checked = true;
                Assert.Equal("Create New", btnArchive.Text);
                Assert.True(gbxArchiveCreate.Enabled);
            }
        }

        [Fact]
        public void UninstallRemovesTheUserDSNs()
        {
            // The DSNs are written under HKEY_CURRENT_USER, as the "Database" value read next
            // confirms.
            Assert.True(CreateDSN.AddUserDSN("ICS", "ICS Local Database", "(local)", "ICS"));
            Assert.True(CreateDSN.AddUserDSN("ICSCommon", "ICS Common Database", "(local)", "ICS_Common"));
            Assert.Equal("ICS", Registry.GetValue(@"HKEY_CURRENT_USER\Software\ODBC\ODBC.INI\ICS", "Database", null));

            // Main is private and static, so it is found by reflection. Its arguments are an
            // install folder, the user type and the /uninstall switch.
            typeof(formMigrateDatabase).Assembly.GetType("Migrate.Program")
                .GetMethod("Main", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .Invoke(null, new object[] { new[] { FormHarness.NewFolder(), "OnlyCurrentUser", "/uninstall" } });

            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\ODBC\ODBC.INI\ICS"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\ODBC\ODBC.INI\ICSCommon"));
            // Uninstall also removes the "ICS" entry from the ODBC Data Sources list.
            Assert.Null(Registry.GetValue(@"HKEY_CURRENT_USER\Software\ODBC\ODBC.INI\ODBC Data Sources", "ICS", null));
        }
    }
}
