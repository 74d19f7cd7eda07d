/*
 * Copies the install folder and user type from the first two arguments into the form. When the
 * third argument is "/uninstall", it removes that user type's DSNs and exits without showing the
 * form; otherwise it runs the form.
 */
using System;
using System.Windows.Forms;

namespace Migrate
{
    static class Program
    {
        //Start: Migrate.exe <install folder> <OnlyCurrentUser|AllUsers> [/uninstall]
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            formMigrateDatabase frmMigrate = new formMigrateDatabase();
            frmMigrate._strInstallDirectory = args[0];
            frmMigrate._strUserType = args[1];

            //On uninstall remove the DSNs of the user type and exit.
            if (args.Length > 2 && args[2] == "/uninstall")
            {
                // Only the exact, case-sensitive text "AllUsers" takes the system path; any other
                // value falls to the user path.
                if (frmMigrate._strUserType == "AllUsers")
                {
                    frmMigrate.UninstallSystemDSN();
                }
                else
                {
                    frmMigrate.UninstallUserDSN();
                }
                return;
            }

            Application.Run(frmMigrate);
        }
    }
}
