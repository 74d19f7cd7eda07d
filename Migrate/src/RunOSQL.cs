using System.Diagnostics;

namespace Migrate
{
    //Runs one SQL script through osql.exe; the form runs ExecuteSqlScript on a thread.
    public class RunOSQL
    {
        private readonly string _strServer;
        private readonly string _strUser;
        private readonly string _strPassword;
        private readonly string _strScriptPath;
        private readonly string _strOSQLPath;
        private readonly string _strOutFile;

        //1. Server name. 2. User name. 3. Password. 4. Script path. 5. osql.exe path. 6. Output file.
        public RunOSQL(string pstrServer, string pstrUser, string pstrPassword, string pstrScriptPath, string pstrOSQLPath, string pstrOutFile)
        {
            _strServer = pstrServer;
            _strUser = pstrUser;
            _strPassword = pstrPassword;
            _strScriptPath = pstrScriptPath;
            _strOSQLPath = pstrOSQLPath;
            _strOutFile = pstrOutFile;
        }

        //Start osql with the script and wait for it to end.
        public void ExecuteSqlScript()
        {
            //Build the arguments, each value quoted.
            string strArguments = string.Format("-S \"{0}\" -U \"{1}\" -P \"{2}\" -i \"{3}\" -o \"{4}\"",
                _strServer, _strUser, _strPassword, _strScriptPath, _strOutFile);

            ProcessStartInfo psiOSQL = new ProcessStartInfo(_strOSQLPath, strArguments);
            psiOSQL.UseShellExecute = false;
            psiOSQL.CreateNoWindow = true;

            //Run the script and wait for the end.
            using (Process prcOSQL = Process.Start(psiOSQL))
            {
                prcOSQL.WaitForExit();
            }
        }
    }
}
