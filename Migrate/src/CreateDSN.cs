using System;
using Microsoft.Win32;

namespace DSNCreation
{
    //Writes and removes ODBC data sources of the "SQL Server" driver in the registry.
    public static class CreateDSN
    {
        private const string _strODBCIniPath = @"Software\ODBC\ODBC.INI";
        private const string _strDataSourcesPath = @"Software\ODBC\ODBC.INI\ODBC Data Sources";
        private const string _strDriverName = "SQL Server";

        //Add a DSN for the current user.
        public static bool AddUserDSN(string pstrDSNName, string pstrDescription, string pstrServer, string pstrDatabase)
        {
            return AddDSN(Registry.CurrentUser, pstrDSNName, pstrDescription, pstrServer, pstrDatabase);
        }

        //Add a DSN for all users.
        public static bool AddSystemDSN(string pstrDSNName, string pstrDescription, string pstrServer, string pstrDatabase)
        {
            return AddDSN(Registry.LocalMachine, pstrDSNName, pstrDescription, pstrServer, pstrDatabase);
        }

        //Remove a DSN of the current user.
        public static bool RemoveUserDSN(string pstrDSNName, string pstrDescription, string pstrServer, string pstrDatabase)
        {
            return RemoveDSN(Registry.CurrentUser, pstrDSNName);
        }

        //Remove a DSN of all users.
        public static bool RemoveSystemDSN(string pstrDSNName, string pstrDescription, string pstrServer, string pstrDatabase)
        {
            return RemoveDSN(Registry.LocalMachine, pstrDSNName);
        }

        //Write the DSN's own key and its entry under "ODBC Data Sources".
        private static bool AddDSN(RegistryKey rkRoot, string pstrDSNName, string pstrDescription, string pstrServer, string pstrDatabase)
        {
            try
            {
                using (RegistryKey rkDSN = rkRoot.CreateSubKey(_strODBCIniPath + @"\" + pstrDSNName))
                {
                    rkDSN.SetValue("Driver", _strDriverName);
                    rkDSN.SetValue("Description", pstrDescription);
                    rkDSN.SetValue("Server", pstrServer);
                    rkDSN.SetValue("Database", pstrDatabase);
                }
                using (RegistryKey rkSources = rkRoot.CreateSubKey(_strDataSourcesPath))
                {
                    rkSources.SetValue(pstrDSNName, _strDriverName);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        //Delete the DSN's key and its entry.
        private static bool RemoveDSN(RegistryKey rkRoot, string pstrDSNName)
        {
            try
            {
                rkRoot.DeleteSubKeyTree(_strODBCIniPath + @"\" + pstrDSNName, false);
                using (RegistryKey rkSources = rkRoot.OpenSubKey(_strDataSourcesPath, true))
                {
                    if (rkSources != null)
                    {
                        rkSources.DeleteValue(pstrDSNName, false);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
