using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using DSNCreation;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Media;
using System.Data.Sql;
using System.Data;

namespace Migrate
{
    public partial class formMigrateDatabase : Form
    {
        #region " --- Variables --- "

        private const string _strUserName = "app_service_user";
        private const string _strPassword = "<NEW_DB_PASSWORD>";
        private const string _strOldPassword = "<OLD_DB_PASSWORD>";

        private const string _strMasterDatabase = "master";
        private const string _strServerRole = "sysadmin";

        private const string _strICSDatabase = "ICS";
        private const string _strSharedDatabase = "ICS_Shared";

        private const string _strArchiveDatabase = "ICS_Archive";
        private const string _strCommonDatabase = "ICS_Common";
        private const string _strViperArchiveDatabase = "Viper_Archive";

        private const string _strSingleUser = "OnlyCurrentUser";
        private const string _strAllUser = "AllUsers";

        private const string _strButtonCaptionCreateNew = "Create New";
        private const string _strButtonCaptionMigrate = "Migrate";
        private const string _strButtonCaptionConnect = "Connect to Existing";

        private const string _strOSQLPath = "osql.exe";
        private const string _strScriptAllICS = @"AllICS.sql";
        private const string _strScriptViper = @"Viper.sql";
        private const string _strScriptShared = @"ICS_Shared.sql";
        private const string _strScriptICSLocalDB = @"ICS.sql";
        private const string _strScriptUpgradeViper = @"UpgradeViperArchive.sql";
        private const string _strScriptUpgradeICS = @"UpgradeICSArchive.sql";
        private const string _strScriptUpgrade = @"UpgradeICS.sql";
        private const string _strScriptChangePwd = @"ChangePassword.sql"; //To change the old password to the new one.

        private const string _strOthersPath = @"\Others\";
        private const string _strICSAccessDatabasePath = @"\DB\ICS.mdb"; //Path of the access database in the installed directory.
        private const string _strICSApplicationPath = @"\bin\GALRONIXApplication.exe";
        
        // Qx EOR Data Tables for migration
        private readonly string[] _arrQxEORTables = { 
                                                  "tbl_Viper_PCM_CycleLogData", "tbl_Viper_CycleLogData"  
                                                  };

        // Qx Configuration Data Tables for migration
        private readonly string[] _arrQxConfigTables = { 
                                                  "tbl_Viper_QuickSetup_Config", "tbl_Viper_QuickSetup_ConfigSteps"  
                                                  };

        // Qx General Setup Data Table fro migration
        private readonly string[] _arrQxGeneralSetupTables = { 
                                                  "tbl_Viper_GeneralSetup", "tbl_Viper_GS_ParamSet", "tbl_Viper_GS_BarcodeCriteria", 
                                                  "tbl_Viper_GS_DateTimeSettings", "tbl_Viper_GS_EthernetEOR", 
                                                  "tbl_Viper_GS_FieldBusSettings", "tbl_Viper_GS_Inputvector", 
                                                  "tbl_Viper_GS_IOSettings", "tbl_Viper_GS_LocalSettings", "tbl_Viper_GS_NetworkSettings", 
                                                  "tbl_Viper_GS_OpenProtocol", "tbl_Viper_GS_Outputvector", 
                                                  "tbl_Viper_GS_PFCS", "tbl_Viper_GS_PLUS", "tbl_Viper_GS_PLUS_BoltDetails", 
                                                  "tbl_Viper_GS_PLUS_ConfigData", "tbl_Viper_GS_PLUS_IDENTDetails", 
                                                  "tbl_Viper_GS_PLUS_JobDetails", "tbl_Viper_GS_SerialEOR", "tbl_Viper_GS_SerialSettings", 
                                                  "tbl_Viper_GS_TightControl_ConfigSettings", "tbl_Viper_GS_TighteningControl",
                                                  "tbl_Viper_GS_XMLSettings" };

        // EOR Data tables for migration.
        private readonly string[] _arrEORTables = { 
                                                  "tbl_EOR_Data", "tbl_Powerhead_EOR_Data"  
                                                  };

        // Configuration tables for migration.
        private readonly string[] _arrConfigTables = { 
                                                     "tbl_ConfigSet", "tbl_Engage_Step_Parameters", "tbl_Angle_Step_Parameters", 
                                                     "tbl_Backout_Step_Parameters", "tbl_Delay_Step_Parameters", "tbl_Drag_Step_Parameters", 
                                                     "tbl_Jog_Step_Parameters", "tbl_Retorque_Step_Parameters", 
                                                     "tbl_Torque_Control_Step_Parameters", "tbl_Yield_Control_Step_Parameters",
                                                     "tbl_Prevailing_Torque_Step_Parameters"
                                                     };

        // Parameter set tables for migration.
        private readonly string[] _arrParamTables = { 
                                                    "tbl_ParamSet", "tbl_ParamSet_Assign_Inputs", "tbl_ParamSet_Assign_Outputs", 
                                                    "tbl_ParamSet_Barcode_Criteria", "tbl_ParamSet_Barcode_Settings", "tbl_ParamSet_Ports", 
                                                    "tbl_Paramset_Spindle", "tbl_ParamSet_System_Info", "tbl_EOR_Data_Out_Format", 
                                                    "tbl_Eth_EOR_Data_Out_Format", "tbl_Plus_Settings", "tbl_Plus_Bolt_Details", 
                                                    "tbl_Plus_Ident_Details", "tbl_Plus_Job_Details", "tbl_Plus_Paramset", "tbl_ICDM_PFCS", 
                                                    "tbl_Interbus", "tbl_ModBusRTU", "tbl_Profibus", "tbl_EthernetIP", "tbl_Devicenet", 
                                                    "tbl_FOP_Settings", "tbl_XML_Settings"
                                                    };

        //Version read from the access database.
        private VersionInfo _VersionInfo;
        #endregion " --- Variables --- "
        #region " --- Properties --- "

        //For Read and Write all user type.
        public string _strUserType { get; set; }

        //For Read and Write the installation folder information from the parameter.
        public string _strInstallDirectory { get; set; }

        #endregion " --- Properties --- "

        #region " --- Constructor --- "

        //Default constructor.
        public formMigrateDatabase()
        {
            InitializeComponent();
        }

        #endregion " --- Constructor --- "

        #region " --- Methods --- "

        //Check the Access database in the installation folder.
        private void CheckForAccessDatabase()
        {
            //Build path to the access database in the installed directory.
            string strAccessFile = _strInstallDirectory + _strICSAccessDatabasePath;

            //If file exists fill the path in the textbox.
            if (File.Exists(strAccessFile))
            {
                tbxDatabaseFile.Text = strAccessFile;
                LogStatus("ICS access data file found in installed directory");
            }
            else
            {//If the file doesn't exists clear text in the textbox.
                tbxDatabaseFile.Text = "";
            }
        }

        //Browse event where it is used to select the data file.
        private void btnBrowseDatabaseFile_Click(object sender, EventArgs e)
        {
            //Open file dialog.
            OpenFileDialog opfAccessDB = new OpenFileDialog();

            //Assign values for the file dialog control.
            opfAccessDB.RestoreDirectory = true;
            opfAccessDB.Filter = "Access files (*.mdb)|*.mdb";
            opfAccessDB.FilterIndex = 1;
            opfAccessDB.InitialDirectory = System.IO.Directory.GetCurrentDirectory();

            //Show the file dialog window.
            if (opfAccessDB.ShowDialog() == DialogResult.OK)
            {//Fill the text with path in the textbox.
                tbxDatabaseFile.Text = opfAccessDB.FileName;
            }
        }

        //Exit event.
        private void btnExit_Click(object sender, EventArgs e)
        {
            //If local database not yet migrated throw the warning.
            if (gbxLocalDatabase.Enabled == true)
            {
                MessageBox.Show("Local Database not created");
                return;
            }
            //If archive database not yet migrated throw the warning.
            if (gbxArchiveDatabase.Enabled == true)
            {
                MessageBox.Show("Archive Database not created");
                return;
            }
            //Close the migrate application.
            this.Close();
        }

        //Function to open and return the access database connection.
        //1. Access path
        //2. Password as parameter.
        private OleDbConnection OpenAccessDatabase(string strPath, string strPassword)
        {
            //Open the Access database using OleDb connection string
            OleDbConnectionStringBuilder conStr = new OleDbConnectionStringBuilder();
            conStr.Provider = "Microsoft.Jet.OLEDB.4.0";
            conStr.DataSource = tbxDatabaseFile.Text;
            conStr["Jet OLEDB:Database Password"] = strPassword;

            OleDbConnection conAccessDB = new OleDbConnection();
            conAccessDB.ConnectionString = conStr.ToString();

            //Open the database.
            try
            {
                conAccessDB.Open();
            }
            catch (Exception ex)
            {
                conAccessDB = null;
                LogStatus("Exception Open Access Database : " + ex.Message);
            }

            //Return the connection object.
            return conAccessDB;
        }

        //Function to check the access database is available or not.
        //1. Access path.
        //Returns flag.
        private bool CheckAccessDatabase(string strPath)
        {
            //Initialize the flag with false.
            bool flgCheck = false;
            OleDbConnection conAccessDB = null;

            //Try to open with the new password.
            conAccessDB = OpenAccessDatabase(strPath, _strPassword);

            //If test fails with the new password try to open with the old password.
            if (conAccessDB == null)
            {
                conAccessDB = OpenAccessDatabase(strPath, _strOldPassword);
            }

            //If got the access then read its version for the upgrade check, close the connection and return true.
            if ((conAccessDB != null) && (conAccessDB.State == System.Data.ConnectionState.Open))
            {
                _VersionInfo = GetInstalledVersion(conAccessDB);
                conAccessDB.Close();
                flgCheck = true;
            }
            else
            {//If access cannot be succes return false.
                flgCheck = false;
            }

            //Return the flag.
            return flgCheck;
        }

        //Function to migrate local database.
        //1. Access Database file path.
        //2. Server name.
        //3. User name.
        //4. Password.
        //Returns flag.
        private bool MigrateLocalDatabase(string strAccessDB, string strServerName, string strUserName, string strPassword)
        {
            //Initialize the success flag.
            bool flgCheck = true;
            
            //Create the OleDb object for connection.
            OleDbConnection conAccessDB = null;

            //Read the access database with the current password.
            conAccessDB = OpenAccessDatabase(strAccessDB, _strPassword);

            //If reading the access database with the new password fails.
            if (conAccessDB == null)
            {
                //Try to read the access database with the old password.
                conAccessDB = OpenAccessDatabase(strAccessDB, _strOldPassword);
            }

            //If the one of the above access success, open the SQL connection and migrate.
            if ((conAccessDB != null) && (conAccessDB.State == System.Data.ConnectionState.Open))
            {
                //Build the SQL connection string from the parameterized values in main.
                SqlConnectionStringBuilder strSqlBuilder = new SqlConnectionStringBuilder();
                strSqlBuilder["Data Source"] = strServerName;
                strSqlBuilder["User ID"] = strUserName;
                strSqlBuilder["Password"] = strPassword;
                strSqlBuilder["integrated Security"] = false;
                strSqlBuilder["Initial Catalog"] = _strICSDatabase;

                //Open the sql connection with the parameterized values sent from main.
                SqlConnection conSQL = new SqlConnection(strSqlBuilder.ConnectionString);

                //Open the SQL connection.
                conSQL.Open();

                //Get the Installed version from the access DB.
                _VersionInfo = GetInstalledVersion(conAccessDB);

                //Migrate EOR Data from Access To Sql
                if (cbxLocalDBEOR.Checked == true)
                {
                    LogStatus("Migrating EOR Data");
                    MigrateLocalDatabaseEOR(conAccessDB, conSQL);
                }

                //Migrate Config Data from Access To Sql
                if (cbxLocalDBConfig.Checked == true)
                {
                    LogStatus("Migrating Configuration Data");
                    MigrateLocalDatabaseConfig(conAccessDB, conSQL);
                }

                //Migrate Param data from Access To SQL.
                if (cbxLocalDBParams.Checked == true)
                {
                    LogStatus("Migrating General Parameter Data");
                    MigrateLocalDatabaseParams(conAccessDB, conSQL);
                }

                //Close the SQL and the Access connections.
                conSQL.Close();
                conAccessDB.Close();
            }//End of if
            else
            {//If Access not succes set the flag to false.
                flgCheck = false;
            }

            //Return the flag.
            return flgCheck;
        }

        //Get the version of the application that is going to be installed.
        private VersionInfo GetInstallingVersion()
        {
            VersionInfo objVersion = new VersionInfo();

            //Get the version of the ICS application going to be installed.
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(_strInstallDirectory + _strICSApplicationPath);
            string strVersion = versionInfo.FileVersion;
            string[] arrVersion = strVersion.Split('.');
            objVersion.MajorVersion = Convert.ToInt32(arrVersion[0]);
            objVersion.MinorVersion = Convert.ToInt32(arrVersion[1]);

            return objVersion;
        }

        //Get the installed version from the Access database.
        private VersionInfo GetInstalledVersion(OleDbConnection conDB)
        {
            VersionInfo vi = new VersionInfo();

            //Check if the database is a version that can be updated
            string strSQL = "SELECT fld_Version FROM tbl_Version";
            //Create the command Object.
            OleDbCommand cmdVersion = new OleDbCommand(strSQL, conDB);

            OleDbDataReader drVersion = cmdVersion.ExecuteReader();
            while (drVersion.Read())
            {
                string strVersion = drVersion.GetString(0);
                string[] arrVersion = strVersion.Split('.');
                vi.MajorVersion = Convert.ToInt32(arrVersion[0]);
                vi.MinorVersion = Convert.ToInt32(arrVersion[1]);
            }

            //Close the reader.
            drVersion.Close();

            //Return version.
            return vi;
        }

        //Override fumction for local database.
        private void ExecuteLocalDatabaseOverride()
        {
            //Return if the user name is empty.
            if (tbxLocalDBUserName.Text.Length == 0)
            {
                MessageBox.Show("User Name cannot be empty", "Local Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Return if the password is empty.
            if (tbxLocalDBPassword.Text.Length == 0)
            {
                MessageBox.Show("Password cannot be empty", "Local Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //If Connection to Server fails return with failure message.
            if (!ValidateServer(cmbLocalDBServer.Text, tbxLocalDBUserName.Text, tbxLocalDBPassword.Text))
            {
                MessageBox.Show("Connection to Database Failed", "Local Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Create User if already not exist in the server.
            if (!CreateUser(cmbLocalDBServer.Text, tbxLocalDBUserName.Text, tbxLocalDBPassword.Text))
            {
                MessageBox.Show("User Creation Failed", "Local Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // flag to indicate the database already exists to perform upgrade.
            bool bIsOkToCreate = true;

            //Always upgrade if version is greater then 6.0, 
            if (_VersionInfo != null && (_VersionInfo.MajorVersion > 6 || (_VersionInfo.MajorVersion == 6 && _VersionInfo.MinorVersion >= 1)))
            {//If Validation of Icsdatabase fails, then Database does not exist. Confirm before creating a new database.
                if (!ValidateDatabase(cmbLocalDBServer.Text, _strICSDatabase, _strUserName, _strPassword))
                {
                    DialogResult dlResult = MessageBox.Show("Database does not exists, Do you want to create new database", "DB Manager", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                    
                    if (DialogResult.No == dlResult)
                    {//If user selects NO, set the flag so that it does not create new database.
                        bIsOkToCreate = false;
                    }
                    else if (DialogResult.Yes == dlResult)
                    {//Set the flag so that it create new database.
                        bIsOkToCreate = true;
                    }
                }
                else
                {// if database exists it should be for migrations.
                    LogStatus("Started Migrating ICS Database");
                    ExecuteSqlScript(cmbLocalDBServer.Text, _strUserName, _strPassword, _strScriptUpgrade, "Migrating ICS Database");
                    LogStatus("Completed Migrating ICS Database");
                }
            }

            if (bIsOkToCreate)
            {
                //Create Local database if already not exist in the server.
                if (!CreateLocalDatabase(cmbLocalDBServer.Text, tbxLocalDBUserName.Text, tbxLocalDBPassword.Text))
                {
                    MessageBox.Show("Database Creation Failed", "Local Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (!CreateLocalDatabaseDSN())
                {
                    MessageBox.Show("Creation of DSN Failed", "Local Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (btnLocalDBCreate.Text == _strButtonCaptionMigrate)
                {//Migrate the Local database
                    if (!MigrateLocalDatabase(tbxDatabaseFile.Text, cmbLocalDBServer.Text, tbxLocalDBUserName.Text, tbxLocalDBPassword.Text))
                    {
                        MessageBox.Show("Migration Failed", "Local Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    gbxLocalDatabase.Enabled = false;
                }
                else
                {//Make the local group as disable.
                    gbxLocalDatabase.Enabled = false;
                }
            }
        }

        //Override the archive databse.
        private void ExecuteArchiveDatabaseMigration()
        {
            //Unlock the use if already not unlocked by the 2.2.B1 or older versions.
            if (ValidateServer(cmbArchiveServer.Text, _strUserName, _strOldPassword) == true)
            {
                LogStatus("Started Changing Password");
                ExecuteSqlScript(cmbArchiveServer.Text, _strUserName, _strOldPassword, _strScriptChangePwd, "Change Password");
                LogStatus("Completed Changing Password");
            }

            //Return if the server connection is not validated.
            if (ValidateServer(cmbArchiveServer.Text, _strUserName, _strPassword) != true)
            {
                MessageBox.Show("Connection to server failed", "Migrate Archive Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Check the availablity of the ICS Archive database in the SQL server.
            if (ValidateDatabase(cmbArchiveServer.Text, _strArchiveDatabase, _strUserName, _strPassword) != true)
            {
                MessageBox.Show("Archive database not found", "Migrate Archive Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Check the availablity of the ICS common database in the SQL server.
            if (ValidateDatabase(cmbArchiveServer.Text, _strCommonDatabase, _strUserName, _strPassword) != true)
            {
                MessageBox.Show("Common database not found", "Migrate Archive Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Migrate the ICS Archive database.
            LogStatus("Started Migrating Archive Database");
            ExecuteSqlScript(cmbArchiveServer.Text, _strUserName, _strPassword, _strScriptUpgradeICS, "Migrating Archive Database");
            LogStatus("Completed Migrating Archive Database");

            //Migrate or create the Qx archive database.
            string scriptVar = "";

            //Set the video archive script variable.
            if (ValidateDatabase(cmbArchiveServer.Text, _strViperArchiveDatabase, _strUserName, _strPassword))
            {
                scriptVar = _strScriptUpgradeViper;
            }
            else
            {
                scriptVar = _strScriptViper;
            }

            //Create the status lart in the display window.
            string pstrStatus = "";
            //If video (QX, i.e viper) archive exists create the status line and video archive scriptvariable accordingly.
            if (scriptVar == _strScriptUpgradeViper)
            {
                LogStatus("Started Migrating Qx Database");
                pstrStatus = "Migrating Qx Database";
            }
            else
            {//Create the status line accordingly.
                LogStatus("Started Creating Qx Database");
                pstrStatus = "Creating Qx Database";
            }

            //Execute the scripts.
            ExecuteSqlScript(cmbArchiveServer.Text, _strUserName, _strPassword, scriptVar, pstrStatus);

            //Create the status line accordingly.
            if (scriptVar == _strScriptUpgradeViper)
            {
                LogStatus("Completed Migrating Qx Database");
            }
            else
            {
                LogStatus("Completed Creating Qx Database");
            }

            //Disable the ICS archive database group.
            gbxArchiveDatabase.Enabled = false;

            //Create the DSN; if it fails, keep the group open with the warning.
            if (!CreateArchiveDatabaseDSN())
            {
                gbxArchiveDatabase.Enabled = true;
                MessageBox.Show("Creating Archive DSN Failed", "Migrate Archive Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        //Execute Sql scritps after creating the Access database.
        //The event take the scripts one after one from the sql files and execute after creating.
        //1. Server Name.
        //2. User Name.
        //3. Password..
        //4. Script name to be executed. 
        //5. To be displayed in the status prompt.
        private void ExecuteSqlScript(string pstrServerName, string pstrUserName, string pstrPassword, string pstrScriptName, string pstrStatus)
        {
            //Building OSQLPath.
            string strOSQLPath = _strInstallDirectory + _strOthersPath + _strOSQLPath;
            //Building Script file path.
            string strPath = _strInstallDirectory + _strOthersPath + pstrScriptName;
            //Building output file path.
            string strOutFile = pstrScriptName + ".txt";

            //Create the SQL server executor object with parameters.
            RunOSQL clsRun = new RunOSQL(pstrServerName, pstrUserName, pstrPassword, strPath, strOSQLPath, strOutFile);

            //Create the thread and add the function.
            ThreadStart rw = new ThreadStart(clsRun.ExecuteSqlScript);
            Thread newThread = new Thread(rw);

            //Start the thread to execute the script.
            newThread.Start();

            //Wait for thread complete to execute.
            Thread.Sleep(500);

            //Clear temporty status prompt.
            this.Cursor = Cursors.WaitCursor;
            this.Enabled = false;

            //Perform till the thread complete it execution.
            while (newThread.IsAlive == true)
            {
                Thread.Sleep(100); // pause a little so that we are not exhausting the main thread.

                //Alter the status prompt between empty and lable text with status.
                if (lblStatus.Text.Length == 0)
                {
                    lblStatus.Text = pstrStatus;
                }
                else
                {
                    lblStatus.Text = "";
                }

                //Update the alteration.
                lblStatus.Update();
                Application.DoEvents();
            }

            //Enable the form once the thread execution is over.
            this.Enabled = true;
            //Clear the cursor.
            this.Cursor = Cursors.Default;
            //Prompt to say not performing anything.
            lblStatus.Text = "............";
        }

        //Check if the database is already existing in the SQL server sent as a parameter.
        //For any exception return false.
        //1. Server Name.
        //2. Database.
        //3. User Name.
        //4. Password.
        private bool ValidateDatabase(string pstrServerName, string pstrDatabase, string pstrUserName, string pstrPassword)
        {
            bool flgCheck = false;

            //Build the sql server string.
            SqlConnectionStringBuilder strSqlBuilder = new SqlConnectionStringBuilder();
            strSqlBuilder["Data Source"] = pstrServerName;
            strSqlBuilder["User ID"] = pstrUserName;
            strSqlBuilder["Password"] = pstrPassword;
            strSqlBuilder["integrated Security"] = false;
            strSqlBuilder["Initial Catalog"] = _strMasterDatabase;

            //Open the SQL connection.
            SqlConnection conSql = new SqlConnection(strSqlBuilder.ConnectionString);

            try
            {
                //Framing SQL with parameters.
                string strSql = "select name from master..sysdatabases where name = @DatabaseName";

                conSql.Open();

                //Creating and assigning parameter.
                SqlCommand cmdCrt = new SqlCommand();
                cmdCrt.CommandText = strSql;
                cmdCrt.Parameters.AddWithValue("@DatabaseName", pstrDatabase);
                cmdCrt.CommandType = System.Data.CommandType.Text;
                cmdCrt.Connection = conSql;
                SqlDataReader sdr = cmdCrt.ExecuteReader();

                //Validate the result.
                if (sdr.HasRows)
                {
                    flgCheck = true;
                }
                else
                {
                    flgCheck = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Connection to SQL Server Failed" + ex.Message, "SQL Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                flgCheck = false;
            }
            finally
            {
                conSql.Close();
            }

            //Return the flag.
            return flgCheck;
        }

        //Override function for archive database.
        private void ExecuteArchiveDatabaseOverride()
        {
            //If the server name is empty, breaek with warning.
            if (cmbArchiveServer.Text.Length == 0)
            {
                MessageBox.Show("Server Name cannot be empty", "Archive Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //If the user name is empty, breaek with warning.
            if (tbxArchiveDBUserName.Text.Length == 0)
            {
                MessageBox.Show("User Name cannot be empty", "Archive Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //If the password is empty, breaek with warning.
            if (tbxArchiveDBPassword.Text.Length == 0)
            {
                MessageBox.Show("Password cannot be empty", "Archive Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //If Connection to Server fails return with failure message.
            if (!ValidateServer(cmbArchiveServer.Text, tbxArchiveDBUserName.Text, tbxArchiveDBPassword.Text))
            {
                MessageBox.Show("Connection to SQL Server Failed", "Archive Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //If Unable to Create the User, break here again with warning.
            if (!CreateUser(cmbArchiveServer.Text, tbxArchiveDBUserName.Text, tbxArchiveDBPassword.Text))
            {
                MessageBox.Show("User Creation Failed\n", "Archive Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //If Unable to Create ICS Archive Database, break here imediately with warning.
            if (!CreateArchiveDatabase(cmbArchiveServer.Text, tbxArchiveDBUserName.Text, tbxArchiveDBPassword.Text))
            {
                MessageBox.Show("Creating Archive Database Failed", "Archive Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Create DSN if failure, break here imediately with warning.
            if (!CreateArchiveDatabaseDSN())
            {
                MessageBox.Show("Creating Archive DSN Failed", "Archive Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Once the seqence is over, disable the ICS archive tab to break the migration process.
            gbxArchiveDatabase.Enabled = false;
        }

        //Check if the connection to the server is okay.
        private bool ValidateServer(string pstrServer, string pstrUserName, string pstrPassword)
        {
            bool flgCheck = true;

            //check the server is empty or now, if empty return false.
            if (pstrServer.Length == 0)
            {
                MessageBox.Show("Invalid Server Name", "SQL Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                flgCheck = false;
            }
            else
            {
                SqlConnectionStringBuilder strSqlBuilder = new SqlConnectionStringBuilder();
                strSqlBuilder["Data Source"] = pstrServer;
                strSqlBuilder["User ID"] = pstrUserName;
                strSqlBuilder["Password"] = pstrPassword;
                strSqlBuilder["integrated Security"] = false;
                strSqlBuilder["Initial Catalog"] = "Master";

                SqlConnection conSql = new SqlConnection(strSqlBuilder.ConnectionString);

                try
                {
                    conSql.Open();
                }
                catch (Exception)
                {
                    flgCheck = false;
                }
                finally
                {
                    conSql.Close();
                }
            }

            return flgCheck;
        }

        //Create the DSN for local database based on the conditions passed as parameter.
        private bool CreateLocalDatabaseDSN()
        {
            bool flgCheck = true;

            //When the user type is current user.
            if (_strUserType == _strSingleUser)
            {//Create DSN for ICS and ICS shared in the current user mode.
                if (!CreateDSN.AddUserDSN(_strICSDatabase, "ICS Local Database", cmbLocalDBServer.Text, _strICSDatabase))
                {
                    flgCheck = false;
                }
                else if (!CreateDSN.AddUserDSN(_strSharedDatabase, "ICS Shared Database", cmbLocalDBServer.Text, _strSharedDatabase))
                {
                    flgCheck = false;
                }
                else
                {
                    flgCheck = true;
                }
            }
            else if (_strUserType == _strAllUser)
            {//Create DSN for ICS and ICS shared in the all user mode.
                if (!CreateDSN.AddSystemDSN(_strICSDatabase, "ICS Local Database", cmbLocalDBServer.Text, _strICSDatabase))
                {
                    flgCheck = false;
                }
                else if (!CreateDSN.AddSystemDSN(_strSharedDatabase, "ICS Shared Database", cmbLocalDBServer.Text, _strSharedDatabase))
                {
                    flgCheck = false;
                }
                else
                {
                    flgCheck = true;
                }
            }

            return flgCheck;
        }

        //Create the DSN for archive database based on the conditions passed as the parameter.
        private bool CreateArchiveDatabaseDSN()
        {
            bool flgCheck = true;

            //When the user type is current user.
            if (_strUserType == _strSingleUser)
            {//Create DSN for ICS archive and ICS common in the current user mode.
                if (!CreateDSN.AddUserDSN("ICSArchive", "ICS Archive Database", cmbArchiveServer.Text, _strArchiveDatabase))
                {
                    flgCheck = false;
                }
                else if (!CreateDSN.AddUserDSN("ICSCommon", "ICS Common Database", cmbArchiveServer.Text, _strCommonDatabase))
                {
                    flgCheck = false;
                }
                else
                {
                    flgCheck = true;
                }
            }
            else if (_strUserType == _strAllUser)
            {//Create DSN for ICS archive and ICS common in the all user mode.
                if (!CreateDSN.AddSystemDSN("ICSArchive", "ICS Archive Database", cmbArchiveServer.Text, _strArchiveDatabase))
                {
                    flgCheck = false;
                }
                else if (!CreateDSN.AddSystemDSN("ICSCommon", "ICS Common Database", cmbArchiveServer.Text, _strCommonDatabase))
                {
                    flgCheck = false;
                }
                else
                {
                    flgCheck = true;
                }
            }

            return flgCheck;
        }

        //Create the user if no already present in the server mentioned.
        private bool CreateUser(string pstrServerName, string pstrUserName, string pstrPassword)
        {
            bool flgCheck = true;

            //Build the SQL string with the variables acsmed from local database functions.
            SqlConnectionStringBuilder strSqlBuilder = new SqlConnectionStringBuilder();
            strSqlBuilder["Data Source"] = pstrServerName;
            strSqlBuilder["User ID"] = pstrUserName;
            strSqlBuilder["Password"] = pstrPassword;
            strSqlBuilder["integrated Security"] = false;
            strSqlBuilder["Initial Catalog"] = _strMasterDatabase;

            //Create the SQL connection object.
            SqlConnection conSql = new SqlConnection(strSqlBuilder.ConnectionString);

            try
            {
                //Building the SQL for validating the user in database.
                string strSql = "SELECT loginname FROM syslogins WHERE loginname = @UserName";

                //Open the sql connection.
                conSql.Open();

                //Create command object.
                SqlCommand cmdCrt = new SqlCommand(strSql, conSql);

                //Create work parameter values.
                cmdCrt.Parameters.AddWithValue("@UserName", _strUserName);

                //Change the command type.
                cmdCrt.CommandType = System.Data.CommandType.Text;

                //Execute for user.
                SqlDataReader sdr = cmdCrt.ExecuteReader();

                //Validate the user.
                if (sdr.HasRows)
                {//If user alredy exists, change the password accordingly.
                    LogStatus("Started Changing Password");
                    ExecuteSqlScript(pstrServerName, pstrUserName, pstrPassword, _strScriptChangePwd, "Change Password");
                    LogStatus("Completed Changing Password");

                    //Set the flag to okay.
                    flgCheck = true;
                }
                else
                {//If not okay create the new user.
                    sdr.Close();
                    cmdCrt.Parameters.Clear();
                    cmdCrt.CommandText = "sp_addlogin";
                    cmdCrt.Parameters.AddWithValue("@loginame", _strUserName);
                    cmdCrt.Parameters.AddWithValue("@passwd", _strPassword);
                    cmdCrt.Parameters.AddWithValue("@defdb", _strMasterDatabase);
                    cmdCrt.CommandType = System.Data.CommandType.StoredProcedure;

                    //Execute the user creation.
                    cmdCrt.ExecuteNonQuery();

                    cmdCrt.Parameters.Clear();
                    cmdCrt.CommandText = "sp_addsrvrolemember";
                    cmdCrt.Parameters.AddWithValue("@loginame", _strUserName);
                    cmdCrt.Parameters.AddWithValue("@rolename", _strServerRole);
                    cmdCrt.CommandType = System.Data.CommandType.StoredProcedure;

                    //Execute the role creation.
                    cmdCrt.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                flgCheck = false;
            }
            finally
            {
                conSql.Close();
            }

            return flgCheck;
        }

        //Create the local data base if already not exists in the server mentioned.
        private bool CreateLocalDatabase(string pstrServerName, string pstrUserName, string pstrPassword)
        {
            bool flgCheck = true;

            //Build the sql string with the values sent to the function.
            SqlConnectionStringBuilder strSqlBuilder = new SqlConnectionStringBuilder();
            strSqlBuilder["Data Source"] = pstrServerName;
            strSqlBuilder["User ID"] = pstrUserName;
            strSqlBuilder["Password"] = pstrPassword;
            strSqlBuilder["integrated Security"] = false;
            strSqlBuilder["Initial Catalog"] = _strMasterDatabase;

            //Open the SQL connection.
            SqlConnection conSql = new SqlConnection(strSqlBuilder.ConnectionString);

            try
            {
                conSql.Open();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Local Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                flgCheck = false;
            }
            finally
            {
                conSql.Close();

                //Create the local database with the paramereters sent from main.
                LogStatus("Started Creating Local Database");
                ExecuteSqlScript(pstrServerName, pstrUserName, pstrPassword, _strScriptICSLocalDB, "Creating Local Database");
                LogStatus("Completed Creating Local Database");

                //Create the shared database with the paramereters sent from main.
                LogStatus("Started Creating Shared Database");
                ExecuteSqlScript(pstrServerName, pstrUserName, pstrPassword, _strScriptShared, "Creating Shared Database");
                LogStatus("Completed Creating Shared Database");
            }

            return flgCheck;
        }

        //Create the archive database if not already exits in the sql server.
        private bool CreateArchiveDatabase(string pstrServerName, string pstrUserName, string pstrPassword)
        {
            bool flgCheck = true;

            //Build the SQL cpnnection string from the parameters.
            SqlConnectionStringBuilder strSqlBuilder = new SqlConnectionStringBuilder();
            strSqlBuilder["Data Source"] = pstrServerName;
            strSqlBuilder["User ID"] = pstrUserName;
            strSqlBuilder["Password"] = pstrPassword;
            strSqlBuilder["integrated Security"] = false;
            strSqlBuilder["Initial Catalog"] = _strMasterDatabase;

            //Open the SQL connection.
            SqlConnection conSql = new SqlConnection(strSqlBuilder.ConnectionString);

            try
            {
                conSql.Open();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Archive Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                flgCheck = false;
            }
            finally
            {
                conSql.Close();  
                
                //Create ICS database.
                LogStatus("Started Creating ICS Archive Database");
                ExecuteSqlScript(pstrServerName, pstrUserName, pstrPassword, _strScriptAllICS, "Creating ICS Archive Database");
                LogStatus("Completed Creating ICS Archive Database");

                //Create Qx or video archive databse.
                LogStatus("Started Creating Qx Database");
                ExecuteSqlScript(pstrServerName, pstrUserName, pstrPassword, _strScriptViper, "Creating Qx Database");
                LogStatus("Completed Creating Qx Database");
            }

            return flgCheck;
        }

        //Migrate tables.
        private void MigrateTables(string[] arrTables, OleDbConnection connAccessDB, SqlConnection sqlConn)
        {
            try
            {
                //Take one by one table to be migrated.
                foreach (string strTable in arrTables)
                {
                    //Build the SQL statement.
                    string strSql = "SELECT * FROM " + strTable;

                    //First get all the access data to iDataAdapter object from the Access database.
                    //Create the Oledb data adapter.
                    using (OleDbDataAdapter adpData = new OleDbDataAdapter(strSql, connAccessDB))
                    {
                        using (DataSet dsData = new DataSet())
                        {
                            //Fill the table from recorvered value from database.
                            try
                            {
                                adpData.Fill(dsData, strTable);
                            }
                            catch (Exception ex)
                            {//If this table contains no data then continue with next table.
                                LogStatus("Exception : " + ex.Message);
                                LogStatus("Cannot find " + strTable);
                                continue;
                            }

                            DataTable dbDataTable = dsData.Tables[strTable];

                            //Once it is readed, with the Sql data adapter put it to the sql data base.
                            //Create the SQL bulk copy object.
                            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(sqlConn))
                            {
                                bulkCopy.DestinationTableName = strTable;
                                try
                                {
                                    bulkCopy.WriteToServer(dbDataTable);
                                }
                                catch (Exception ex)
                                {
                                    LogStatus("Exception : " + ex.Message);
                                    LogStatus("Cannot Insert " + strTable + " data");
                                    BulkCopyExceptionData(bulkCopy, dbDataTable);
                                }
                            }
                        }
                    }

                    //Recorver the values writting it back to the new database.
                    //This perform in a loop for all as supplied by the parameter value.
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //Copy the corrected exception data again.
        private void BulkCopyExceptionData(SqlBulkCopy bulkCopy, System.Data.DataTable dbDataTable)
        {
            //change the error data and commit.
            for (int r = 0; r < dbDataTable.Rows.Count; r++)
            {
                for( int c = 0; c < dbDataTable.Columns.Count; c++)
                {
                    string strTypeName = dbDataTable.Rows[r][c].GetType().Name;

                    //Check if the datatype is "int"
                    if (strTypeName == "Int32")
                    {
                        int iValue = 0;
                        iValue = Convert.ToInt32(dbDataTable.Rows[r][c]);
                        if (iValue < System.Int32.MinValue || iValue > System.Int32.MaxValue)
                        {
                            dbDataTable.Rows[r][c] = 0;
                        }
                    }
                    else if (strTypeName == "Byte")
                    {
                        byte byteValue = 0;
                        byteValue = Convert.ToByte(dbDataTable.Rows[r][c]);
                        if (byteValue < System.Byte.MinValue || byteValue > System.Byte.MaxValue)
                        {
                            dbDataTable.Rows[r][c] = 0;
                        }
                    }
                    else if (strTypeName == "Int16")
                    {
                        Int16 sValue = 0;
                        sValue = Convert.ToInt16(dbDataTable.Rows[r][c]);
                        if (sValue < System.Int16.MinValue || sValue > System.Int16.MaxValue)
                        {
                            dbDataTable.Rows[r][c] = 0;
                        }
                    }
                    else if (strTypeName == "Single")
                    {
                        float fValue = 0;
                        fValue = Convert.ToSingle(dbDataTable.Rows[r][c]);
                        fValue = Convert.ToSingle(Math.Round(fValue, 3));
                        dbDataTable.Rows[r][c] = fValue;
                        if (fValue < System.Single.MinValue || fValue > System.Single.MaxValue)
                        {
                            dbDataTable.Rows[r][c] = 0f;
                        }
                    }
                }
            }

            dbDataTable.AcceptChanges();
            
            try
            {
                bulkCopy.WriteToServer(dbDataTable);
            }
            catch(Exception ex)
            {
                LogStatus("Exception After Correction : " + ex.Message);
            }

        }

        //Migrate ICS EOR data.
        private void MigrateLocalDatabaseEOR(OleDbConnection connAccessDB, SqlConnection sqlConn)
        {
            //Check the internal version is 2.1.
            if ((_VersionInfo.MajorVersion == 2) && (_VersionInfo.MinorVersion == 1))
            {
                MigrateTables(_arrEORTables, connAccessDB, sqlConn);
            }
            //Check the internal version is 2.2.
            else if ((_VersionInfo.MajorVersion == 2) && (_VersionInfo.MinorVersion == 2))
            {
                MigrateTables(_arrEORTables, connAccessDB, sqlConn);
            }

            //Qx Migrate database for version 6.0.
            if ((_VersionInfo.MajorVersion == 6) && (_VersionInfo.MinorVersion == 0))
            {//Migrate ICS EOR data tables, common to ICS,ICS+QX
                MigrateTables(_arrEORTables, connAccessDB, sqlConn);

                //Migrate Qx EOR data tables.
                MigrateTables(_arrQxEORTables, connAccessDB, sqlConn);
            }
        }

        //Migrate ICS configuration data.
        private void MigrateLocalDatabaseConfig(OleDbConnection connAccessDB, SqlConnection sqlConn)
        {
            //Check the internal version is 2.1.
            if ((_VersionInfo.MajorVersion == 2) && (_VersionInfo.MinorVersion == 1))
            {
                MigrateTables(_arrConfigTables, connAccessDB, sqlConn);
            }
            //Check the internal version is 2.2.
            else if ((_VersionInfo.MajorVersion == 2) && (_VersionInfo.MinorVersion == 2))
            {
                MigrateTables(_arrConfigTables, connAccessDB, sqlConn);
            }

            if ((_VersionInfo.MajorVersion == 6) && (_VersionInfo.MinorVersion == 0))
            {//Migrate ICS  configuration data, common to ICS,ICS+QX
                MigrateTables(_arrConfigTables, connAccessDB, sqlConn);

                //Migrate ICS + QX common configuration data, usable in app with ICS+QX.
                MigrateTables(_arrQxConfigTables, connAccessDB, sqlConn);
            }
        }

        //Migrate ICS Param data.
        private void MigrateLocalDatabaseParams(OleDbConnection connAccessDB, SqlConnection sqlConn)
        {
            //Check the internal version is 2.1.
            if ((_VersionInfo.MajorVersion == 2) && (_VersionInfo.MinorVersion == 1))
            {
                MigrateTables(_arrParamTables, connAccessDB, sqlConn);
            }
            //Check the internal version is 2.2.
            else if ((_VersionInfo.MajorVersion == 2) && (_VersionInfo.MinorVersion == 2))
            {
                MigrateTables(_arrParamTables, connAccessDB, sqlConn);
            }

            //Qx Migrate databse for Major version of 6 and Minor version 0 = 6.0.
            if ((_VersionInfo.MajorVersion == 6) && (_VersionInfo.MinorVersion == 0))
            {//Migrate ICS tables, common to both ICS and ICS+QX 
                MigrateTables(_arrParamTables, connAccessDB, sqlConn);

                //Migrae  ICS + QX common Tables, usable in both apps.
                MigrateTables(_arrQxGeneralSetupTables, connAccessDB, sqlConn);

            }
        }

        //Uninstall function to clear the system DSN.
        public void UninstallSystemDSN()
        {
            CreateDSN.RemoveSystemDSN(_strICSDatabase, "ICS Local Database", cmbLocalDBServer.Text, _strICSDatabase);
            CreateDSN.RemoveSystemDSN(_strSharedDatabase, "ICS Shared Database", cmbLocalDBServer.Text, _strSharedDatabase);

            CreateDSN.RemoveSystemDSN("ICSArchive", "ICS Archive Database", cmbLocalDBServer.Text, _strArchiveDatabase);
            CreateDSN.RemoveSystemDSN("ICSCommon", "ICS Common Database", cmbLocalDBServer.Text, _strCommonDatabase);
        }

        //Uninstall function to clear the user based DSN.
        public void UninstallUserDSN()
        {
            CreateDSN.RemoveUserDSN(_strICSDatabase, "ICS Local Database", cmbLocalDBServer.Text, _strICSDatabase);
            CreateDSN.RemoveUserDSN(_strSharedDatabase, "ICS Shared Database", cmbLocalDBServer.Text, _strSharedDatabase);

            CreateDSN.RemoveUserDSN("ICSArchive", "ICS Archive Database", cmbLocalDBServer.Text, _strArchiveDatabase);
            CreateDSN.RemoveUserDSN("ICSCommon", "ICS Common Database", cmbLocalDBServer.Text, _strCommonDatabase);
        }

        #endregion " --- Methods --- "
        #region " --- Events --- "

        //Traffic cop to automatically call appropriate event handler based on
        //the button that invoked it.
        private void btnLocalDBCreate_Click(object sender, EventArgs e)
        {
            //If the server name is empty break with the warning message.
            if (cmbLocalDBServer.Text.Length == 0)
            {
                MessageBox.Show("Server Name is Empty", "Access Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //If local DB is to be created new then perform override.
            if (_strButtonCaptionCreateNew == btnLocalDBCreate.Text)
            {
                ExecuteLocalDatabaseOverride();
            }
            else if (_strButtonCaptionMigrate == btnLocalDBCreate.Text)
            {//If local DB is to be migrate, first check the availability of the access database path.
                if (CheckAccessDatabase(tbxDatabaseFile.Text) == true)
                {
                    ExecuteLocalDatabaseOverride();
                }
                else
                {//If the avalability fails break with the warning.
                    MessageBox.Show("Connection to Access Database Failed", "Access Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            //If the button pressed was for "Connect to Existing"
            else if (_strButtonCaptionConnect == btnLocalDBCreate.Text)
            {
                ExecuteLocalDatabaseConnect();
            }
        }

        //Excuted when the user opted to connect to the existing ICS local database instead of creating new database or migratin the db.
        private void ExecuteLocalDatabaseConnect()
        {
            //Validate the local database server.
            if (!ValidateServer(cmbLocalDBServer.Text, _strUserName, _strPassword))
            {
                MessageBox.Show("Connection to Server Failed", "Local Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            //Validate the local database exists.
            if (!ValidateDatabase(cmbLocalDBServer.Text, _strICSDatabase, _strUserName, _strPassword))
            {
                MessageBox.Show("Connection to ICS Database Failed", "Local Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Validate the shared database is okay.
            if (!ValidateDatabase(cmbLocalDBServer.Text, _strSharedDatabase, _strUserName, _strPassword))
            {
                MessageBox.Show("Connection to ICS Shared Database Failed", "Local Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Create DSN for local database.
            if (!CreateLocalDatabaseDSN())
            {
                MessageBox.Show("DSN Creation failed", "Access Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Display the sucess cconnect status in the list box.
            LogStatus("Connection to Local Database Completed");
            gbxLocalDatabase.Enabled = false;
        }

        //---Qx start-------------------------------------------------------
        /// <summary>
        /// Executed when the user opted to connect to the existing ICS or ICS+QX database instead of creating new database
        /// </summary>
        private void ExecuteArchiveDatabaseConnect()
        {
            //Connect to Archive Database server
            if (!ValidateServer(cmbArchiveServer.Text, _strUserName, _strPassword))
            {
                MessageBox.Show("Connection to Server Failed", "Archive Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            //Validate the ICS archive database.
            if (!ValidateDatabase(cmbArchiveServer.Text, _strArchiveDatabase, _strUserName, _strPassword))
            {//If archive database not there break with the warning message.
                DialogResult result = MessageBox.Show("Connection to Archive Database Failed. Do you want to create Archive DSN?", "Archive Database", MessageBoxButtons.YesNo);

                if (result == System.Windows.Forms.DialogResult.Yes)
                {//If the user desire to create DSN case.
                    //Create DSN for ICS archive database.
                    if (!CreateArchiveDatabaseDSN())
                    {
                        MessageBox.Show("DSN Creation failed", "Archive Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    //Display the sucess cconnect status in the list box.
                    LogStatus("Connection to Archive Database Completed");
                    gbxArchiveDatabase.Enabled = false;
                }
            }
            else
            {
                //If archive database exits conenct successfully.
                //-Qx start-:X00041
                if (!ValidateDatabase(cmbArchiveServer.Text, _strCommonDatabase, _strUserName, _strPassword))
                {//If common database not there break with the warning message.
                    MessageBox.Show("Connection to Common Database Failed", "Archive Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //-Qx End-:X00041

                //Create the DSN. 
                if (!CreateArchiveDatabaseDSN())
                {
                    MessageBox.Show("DSN Creation failed", "Archive Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //Display the sucess cconnect status in the list box.
                LogStatus("Connection to Archive Database Completed");
                gbxArchiveDatabase.Enabled = false;
    
            }
        }

        //-Qx End------------------------------------------------

        //Button click event for the archive database.
        private void btnArchiveDBCreate_Click(object sender, EventArgs e)
        {
            //If override is selected perform override.
            if (btnArchiveDBCreate.Text == _strButtonCaptionCreateNew)
            {
                ExecuteArchiveDatabaseOverride();
            }
            else if (btnArchiveDBCreate.Text == _strButtonCaptionMigrate)
            {//If migration is selected, start archive db migration.
                ExecuteArchiveDatabaseMigration();
            }
            //If the button pressed was for "Connect to Existing"
            else if (btnArchiveDBCreate.Text == _strButtonCaptionConnect)
            {
                ExecuteArchiveDatabaseConnect();
            }
        }

        //Local database radio buttons events.
        private void rbtnLocalDBCreateNew_CheckedChanged(object sender, EventArgs e)
        {
            //Event fires twice, once for radio button pressed and
            //other for which is deselected.  Thus need to check which
            //triggered the event.
            if (rbtnLocalDBCreateNew.Checked)
            {
                //Mark the migrate options as disabled.
                btnLocalDBCreate.Text = _strButtonCaptionCreateNew;
                cbxLocalDBConfig.Checked = false;
                cbxLocalDBParams.Checked = false;
                cbxLocalDBEOR.Checked = false;

                gbxLocalDBCreate.Enabled = true;
                gbxLocalDBMigrate.Enabled = false;
            }
        }
        private void rbtnLocalDBMigrate_CheckedChanged(object sender, EventArgs e)
        {
            //Event fires twice, once for radio button pressed and
            //other for which is deselected.  Thus need to check which
            //triggered the event.
            if (rbtnLocalDBMigrate.Checked)
            {
                //Mark all the migrate options as checked.
                btnLocalDBCreate.Text = _strButtonCaptionMigrate;
                cbxLocalDBConfig.Checked = true;
                cbxLocalDBParams.Checked = true;
                cbxLocalDBEOR.Checked = true;
                gbxLocalDBCreate.Enabled = true;
                gbxLocalDBMigrate.Enabled = true;
            }
        }

        //Click event handler for local database connect button.
        private void rbtnLocalDBConnect_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnLocalDBConnect.Checked)
            {
                btnLocalDBCreate.Text = _strButtonCaptionConnect;
                cbxLocalDBConfig.Checked = false;
                cbxLocalDBParams.Checked = false;
                cbxLocalDBEOR.Checked = false; 
                gbxLocalDBCreate.Enabled = false;
                gbxLocalDBMigrate.Enabled = false;
            }
        }

        //Archive database radio buttons events.
        private void rbtnArchiveDBCreate_CheckedChanged(object sender, EventArgs e)
        {
            //Event fires twice, once for radio button pressed and
            //other for which is deselected.  Thus need to check which
            //triggered the event.
            if (rbtnArchiveDBCreate.Checked)
            {
                btnArchiveDBCreate.Text = _strButtonCaptionCreateNew;
                gbxArchiveDBCreate.Enabled = true;
            }
        }
        private void rbtnArchiveDBMigrate_CheckedChanged(object sender, EventArgs e)
        {
            //Event fires twice, once for radio button pressed and
            //other for which is deselected. Thus need to check which
            //triggered the event.
            if (rbtnArchiveDBMigrate.Checked)
            {
                btnArchiveDBCreate.Text = _strButtonCaptionMigrate;
                gbxArchiveDBCreate.Enabled = false;
            }
        }
        private void rbtnArchiveDBConnect_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnArchiveDBConnect.Checked)
            {
                btnArchiveDBCreate.Text = _strButtonCaptionConnect;
                gbxArchiveDBCreate.Enabled = false;
            }
        }

        //Logs the status.
        private void LogStatus(string strLog)
        {
            lbxStatus.Items.Insert(0, strLog);
            Application.DoEvents();
        }

        //Event to hadle the on leave of the server name for local database.
        private void tbxLocalDBServer_Leave(object sender, EventArgs e)
        {
        }

        //Event to hadle the on leave of the server name for archive database.
        private void tbxArchiveServer_Leave(object sender, EventArgs e)
        {
        }

        //Event specified when the form loads.
        private void formMigrateDatabase_Load(object sender, EventArgs e)
        {
            CheckForAccessDatabase();
            InsertSQLServers();
        }

        //Retrive the list of available SQL servers along with their instance names.
        private void InsertSQLServers()
        {
            //Get the machine name.
            string machineName = Environment.MachineName;

            //Retrive the list of available SQL servers along with their instance names.
            DataTable dtSQLServers = SqlDataSourceEnumerator.Instance.GetDataSources();

            //iterate through all the servers that were found.
            foreach (DataRow row in dtSQLServers.Rows)
            {
                //Server name.
                string SrvName = row[0].ToString();

                //If Instname column is not empty, then Server is installed as Instance.
                string InstName = row[1].ToString();

                if (SrvName != null)
                {
                    if (InstName.Length > 0)
                    {
                        SrvName += "\\" + InstName;
                    }

                    //Adding server names into the server combo list.
                    cmbArchiveServer.Items.Add(SrvName);
                    cmbLocalDBServer.Items.Add(SrvName);
                }
            }

            //Do not apply automatic sorting so that (local) may appear at the top (and as the selected database)
            cmbArchiveServer.Sorted = false;
            cmbLocalDBServer.Sorted = false;
            cmbLocalDBServer.Items.Insert(0, "(local)");
            cmbArchiveServer.Items.Insert(0, "(local)");

            cmbArchiveServer.SelectedIndex = 0;
            cmbLocalDBServer.SelectedIndex = 0;
        }

        #endregion " --- Events --- "
    }
}
