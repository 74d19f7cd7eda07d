namespace Migrate
{
    partial class formMigrateDatabase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxLocalDatabase = new System.Windows.Forms.GroupBox();
            this.cmbLocalDBServer = new System.Windows.Forms.ComboBox();
            this.rbtnLocalDBMigrate = new System.Windows.Forms.RadioButton();
            this.gbxLocalDBCreate = new System.Windows.Forms.GroupBox();
            this.tbxLocalDBPassword = new System.Windows.Forms.TextBox();
            this.tbxLocalDBUserName = new System.Windows.Forms.TextBox();
            this.lblLocalDBPassword = new System.Windows.Forms.Label();
            this.lblLocalDBUserName = new System.Windows.Forms.Label();
            this.rbtnLocalDBConnect = new System.Windows.Forms.RadioButton();
            this.gbxLocalDBMigrate = new System.Windows.Forms.GroupBox();
            this.tbxDatabaseFile = new System.Windows.Forms.TextBox();
            this.btnBrowseDatabaseFile = new System.Windows.Forms.Button();
            this.cbxLocalDBConfig = new System.Windows.Forms.CheckBox();
            this.cbxLocalDBEOR = new System.Windows.Forms.CheckBox();
            this.lblLocalDatabaseFile = new System.Windows.Forms.Label();
            this.cbxLocalDBParams = new System.Windows.Forms.CheckBox();
            this.rbtnLocalDBCreateNew = new System.Windows.Forms.RadioButton();
            this.btnLocalDBCreate = new System.Windows.Forms.Button();
            this.lblLocalDatabaseServer = new System.Windows.Forms.Label();
            this.btnArchiveDBCreate = new System.Windows.Forms.Button();
            this.gbxArchiveDatabase = new System.Windows.Forms.GroupBox();
            this.cmbArchiveServer = new System.Windows.Forms.ComboBox();
            this.rbtnArchiveDBMigrate = new System.Windows.Forms.RadioButton();
            this.gbxArchiveDBCreate = new System.Windows.Forms.GroupBox();
            this.tbxArchiveDBPassword = new System.Windows.Forms.TextBox();
            this.tbxArchiveDBUserName = new System.Windows.Forms.TextBox();
            this.lblArchiveDBPassword = new System.Windows.Forms.Label();
            this.lblArchiveDBUserName = new System.Windows.Forms.Label();
            this.rbtnArchiveDBConnect = new System.Windows.Forms.RadioButton();
            this.rbtnArchiveDBCreate = new System.Windows.Forms.RadioButton();
            this.lblArchiveDatabaseServer = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.lbxStatus = new System.Windows.Forms.ListBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.gbxLocalDatabase.SuspendLayout();
            this.gbxLocalDBCreate.SuspendLayout();
            this.gbxLocalDBMigrate.SuspendLayout();
            this.gbxArchiveDatabase.SuspendLayout();
            this.gbxArchiveDBCreate.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxLocalDatabase
            // 
            this.gbxLocalDatabase.Controls.Add(this.cmbLocalDBServer);
            this.gbxLocalDatabase.Controls.Add(this.rbtnLocalDBMigrate);
            this.gbxLocalDatabase.Controls.Add(this.gbxLocalDBCreate);
            this.gbxLocalDatabase.Controls.Add(this.rbtnLocalDBConnect);
            this.gbxLocalDatabase.Controls.Add(this.gbxLocalDBMigrate);
            this.gbxLocalDatabase.Controls.Add(this.rbtnLocalDBCreateNew);
            this.gbxLocalDatabase.Controls.Add(this.btnLocalDBCreate);
            this.gbxLocalDatabase.Controls.Add(this.lblLocalDatabaseServer);
            this.gbxLocalDatabase.Location = new System.Drawing.Point(10, 12);
            this.gbxLocalDatabase.Name = "gbxLocalDatabase";
            this.gbxLocalDatabase.Size = new System.Drawing.Size(359, 245);
            this.gbxLocalDatabase.TabIndex = 0;
            this.gbxLocalDatabase.TabStop = false;
            this.gbxLocalDatabase.Text = "Local Database";
            // 
            // cmbLocalDBServer
            // 
            this.cmbLocalDBServer.FormattingEnabled = true;
            this.cmbLocalDBServer.Location = new System.Drawing.Point(125, 14);
            this.cmbLocalDBServer.Name = "cmbLocalDBServer";
            this.cmbLocalDBServer.Size = new System.Drawing.Size(219, 21);
            this.cmbLocalDBServer.Sorted = true;
            this.cmbLocalDBServer.TabIndex = 8;
            // 
            // rbtnLocalDBMigrate
            // 
            this.rbtnLocalDBMigrate.AutoSize = true;
            this.rbtnLocalDBMigrate.Location = new System.Drawing.Point(116, 45);
            this.rbtnLocalDBMigrate.Name = "rbtnLocalDBMigrate";
            this.rbtnLocalDBMigrate.Size = new System.Drawing.Size(60, 17);
            this.rbtnLocalDBMigrate.TabIndex = 3;
            this.rbtnLocalDBMigrate.Text = _strButtonCaptionMigrate;
            this.rbtnLocalDBMigrate.UseVisualStyleBackColor = true;
            this.rbtnLocalDBMigrate.CheckedChanged += new System.EventHandler(this.rbtnLocalDBMigrate_CheckedChanged);
            // 
            // gbxLocalDBCreate
            // 
            this.gbxLocalDBCreate.Controls.Add(this.tbxLocalDBPassword);
            this.gbxLocalDBCreate.Controls.Add(this.tbxLocalDBUserName);
            this.gbxLocalDBCreate.Controls.Add(this.lblLocalDBPassword);
            this.gbxLocalDBCreate.Controls.Add(this.lblLocalDBUserName);
            this.gbxLocalDBCreate.Location = new System.Drawing.Point(7, 65);
            this.gbxLocalDBCreate.Name = "gbxLocalDBCreate";
            this.gbxLocalDBCreate.Size = new System.Drawing.Size(347, 76);
            this.gbxLocalDBCreate.TabIndex = 5;
            this.gbxLocalDBCreate.TabStop = false;
            this.gbxLocalDBCreate.Text = "Create";
            // 
            // tbxLocalDBPassword
            // 
            this.tbxLocalDBPassword.Location = new System.Drawing.Point(80, 52);
            this.tbxLocalDBPassword.Name = "tbxLocalDBPassword";
            this.tbxLocalDBPassword.PasswordChar = '*';
            this.tbxLocalDBPassword.Size = new System.Drawing.Size(100, 20);
            this.tbxLocalDBPassword.TabIndex = 3;
            // 
            // tbxLocalDBUserName
            // 
            this.tbxLocalDBUserName.Location = new System.Drawing.Point(80, 19);
            this.tbxLocalDBUserName.Name = "tbxLocalDBUserName";
            this.tbxLocalDBUserName.Size = new System.Drawing.Size(100, 20);
            this.tbxLocalDBUserName.TabIndex = 1;
            // 
            // lblLocalDBPassword
            // 
            this.lblLocalDBPassword.AutoSize = true;
            this.lblLocalDBPassword.Location = new System.Drawing.Point(14, 52);
            this.lblLocalDBPassword.Name = "lblLocalDBPassword";
            this.lblLocalDBPassword.Size = new System.Drawing.Size(53, 13);
            this.lblLocalDBPassword.TabIndex = 2;
            this.lblLocalDBPassword.Text = "Password";
            // 
            // lblLocalDBUserName
            // 
            this.lblLocalDBUserName.AutoSize = true;
            this.lblLocalDBUserName.Location = new System.Drawing.Point(14, 22);
            this.lblLocalDBUserName.Name = "lblLocalDBUserName";
            this.lblLocalDBUserName.Size = new System.Drawing.Size(60, 13);
            this.lblLocalDBUserName.TabIndex = 0;
            this.lblLocalDBUserName.Text = "User Name";
            // 
            // rbtnLocalDBConnect
            // 
            this.rbtnLocalDBConnect.AutoSize = true;
            this.rbtnLocalDBConnect.Location = new System.Drawing.Point(183, 45);
            this.rbtnLocalDBConnect.Name = "rbtnLocalDBConnect";
            this.rbtnLocalDBConnect.Size = new System.Drawing.Size(116, 17);
            this.rbtnLocalDBConnect.TabIndex = 4;
            this.rbtnLocalDBConnect.Text = _strButtonCaptionConnect;
            this.rbtnLocalDBConnect.UseVisualStyleBackColor = true;
            this.rbtnLocalDBConnect.CheckedChanged += new System.EventHandler(this.rbtnLocalDBConnect_CheckedChanged);
            // 
            // gbxLocalDBMigrate
            // 
            this.gbxLocalDBMigrate.Controls.Add(this.tbxDatabaseFile);
            this.gbxLocalDBMigrate.Controls.Add(this.btnBrowseDatabaseFile);
            this.gbxLocalDBMigrate.Controls.Add(this.cbxLocalDBConfig);
            this.gbxLocalDBMigrate.Controls.Add(this.cbxLocalDBEOR);
            this.gbxLocalDBMigrate.Controls.Add(this.lblLocalDatabaseFile);
            this.gbxLocalDBMigrate.Controls.Add(this.cbxLocalDBParams);
            this.gbxLocalDBMigrate.Enabled = false;
            this.gbxLocalDBMigrate.Location = new System.Drawing.Point(7, 139);
            this.gbxLocalDBMigrate.Name = "gbxLocalDBMigrate";
            this.gbxLocalDBMigrate.Size = new System.Drawing.Size(348, 78);
            this.gbxLocalDBMigrate.TabIndex = 6;
            this.gbxLocalDBMigrate.TabStop = false;
            this.gbxLocalDBMigrate.Text = _strButtonCaptionMigrate;
            // 
            // tbxDatabaseFile
            // 
            this.tbxDatabaseFile.Location = new System.Drawing.Point(108, 23);
            this.tbxDatabaseFile.Name = "tbxDatabaseFile";
            this.tbxDatabaseFile.Size = new System.Drawing.Size(182, 20);
            this.tbxDatabaseFile.TabIndex = 1;
            // 
            // btnBrowseDatabaseFile
            // 
            this.btnBrowseDatabaseFile.Location = new System.Drawing.Point(294, 23);
            this.btnBrowseDatabaseFile.Name = "btnBrowseDatabaseFile";
            this.btnBrowseDatabaseFile.Size = new System.Drawing.Size(31, 22);
            this.btnBrowseDatabaseFile.TabIndex = 2;
            this.btnBrowseDatabaseFile.Text = "...";
            this.btnBrowseDatabaseFile.UseVisualStyleBackColor = true;
            this.btnBrowseDatabaseFile.Click += new System.EventHandler(this.btnBrowseDatabaseFile_Click);
            // 
            // cbxLocalDBConfig
            // 
            this.cbxLocalDBConfig.AutoSize = true;
            this.cbxLocalDBConfig.Location = new System.Drawing.Point(8, 56);
            this.cbxLocalDBConfig.Name = "cbxLocalDBConfig";
            this.cbxLocalDBConfig.Size = new System.Drawing.Size(93, 17);
            this.cbxLocalDBConfig.TabIndex = 3;
            this.cbxLocalDBConfig.Text = "Configurations";
            this.cbxLocalDBConfig.UseVisualStyleBackColor = true;
            // 
            // cbxLocalDBEOR
            // 
            this.cbxLocalDBEOR.AutoSize = true;
            this.cbxLocalDBEOR.Location = new System.Drawing.Point(232, 56);
            this.cbxLocalDBEOR.Name = "cbxLocalDBEOR";
            this.cbxLocalDBEOR.Size = new System.Drawing.Size(49, 17);
            this.cbxLocalDBEOR.TabIndex = 5;
            this.cbxLocalDBEOR.Text = "EOR";
            this.cbxLocalDBEOR.UseVisualStyleBackColor = true;
            // 
            // lblLocalDatabaseFile
            // 
            this.lblLocalDatabaseFile.AutoSize = true;
            this.lblLocalDatabaseFile.Location = new System.Drawing.Point(5, 26);
            this.lblLocalDatabaseFile.Name = "lblLocalDatabaseFile";
            this.lblLocalDatabaseFile.Size = new System.Drawing.Size(101, 13);
            this.lblLocalDatabaseFile.TabIndex = 0;
            this.lblLocalDatabaseFile.Text = "Local Database File";
            // 
            // cbxLocalDBParams
            // 
            this.cbxLocalDBParams.AutoSize = true;
            this.cbxLocalDBParams.Location = new System.Drawing.Point(107, 56);
            this.cbxLocalDBParams.Name = "cbxLocalDBParams";
            this.cbxLocalDBParams.Size = new System.Drawing.Size(119, 17);
            this.cbxLocalDBParams.TabIndex = 4;
            this.cbxLocalDBParams.Text = "General Parameters";
            this.cbxLocalDBParams.UseVisualStyleBackColor = true;
            // 
            // rbtnLocalDBCreateNew
            // 
            this.rbtnLocalDBCreateNew.AutoSize = true;
            this.rbtnLocalDBCreateNew.Checked = true;
            this.rbtnLocalDBCreateNew.Location = new System.Drawing.Point(25, 45);
            this.rbtnLocalDBCreateNew.Name = "rbtnLocalDBCreateNew";
            this.rbtnLocalDBCreateNew.Size = new System.Drawing.Size(81, 17);
            this.rbtnLocalDBCreateNew.TabIndex = 2;
            this.rbtnLocalDBCreateNew.TabStop = true;
            this.rbtnLocalDBCreateNew.Text = _strButtonCaptionCreateNew;
            this.rbtnLocalDBCreateNew.UseVisualStyleBackColor = true;
            this.rbtnLocalDBCreateNew.CheckedChanged += new System.EventHandler(this.rbtnLocalDBCreateNew_CheckedChanged);
            // 
            // btnLocalDBCreate
            // 
            this.btnLocalDBCreate.Location = new System.Drawing.Point(115, 220);
            this.btnLocalDBCreate.Name = "btnLocalDBCreate";
            this.btnLocalDBCreate.Size = new System.Drawing.Size(129, 23);
            this.btnLocalDBCreate.TabIndex = 7;
            this.btnLocalDBCreate.Text = _strButtonCaptionCreateNew;
            this.btnLocalDBCreate.UseVisualStyleBackColor = true;
            this.btnLocalDBCreate.Click += new System.EventHandler(this.btnLocalDBCreate_Click);
            // 
            // lblLocalDatabaseServer
            // 
            this.lblLocalDatabaseServer.AutoSize = true;
            this.lblLocalDatabaseServer.Location = new System.Drawing.Point(4, 22);
            this.lblLocalDatabaseServer.Name = "lblLocalDatabaseServer";
            this.lblLocalDatabaseServer.Size = new System.Drawing.Size(116, 13);
            this.lblLocalDatabaseServer.TabIndex = 0;
            this.lblLocalDatabaseServer.Text = "Local Database Server";
            // 
            // btnArchiveDBCreate
            // 
            this.btnArchiveDBCreate.Location = new System.Drawing.Point(114, 220);
            this.btnArchiveDBCreate.Name = "btnArchiveDBCreate";
            this.btnArchiveDBCreate.Size = new System.Drawing.Size(129, 23);
            this.btnArchiveDBCreate.TabIndex = 6;
            this.btnArchiveDBCreate.Text = _strButtonCaptionCreateNew;
            this.btnArchiveDBCreate.UseVisualStyleBackColor = true;
            this.btnArchiveDBCreate.Click += new System.EventHandler(this.btnArchiveDBCreate_Click);
            // 
            // gbxArchiveDatabase
            // 
            this.gbxArchiveDatabase.Controls.Add(this.cmbArchiveServer);
            this.gbxArchiveDatabase.Controls.Add(this.rbtnArchiveDBMigrate);
            this.gbxArchiveDatabase.Controls.Add(this.gbxArchiveDBCreate);
            this.gbxArchiveDatabase.Controls.Add(this.rbtnArchiveDBConnect);
            this.gbxArchiveDatabase.Controls.Add(this.rbtnArchiveDBCreate);
            this.gbxArchiveDatabase.Controls.Add(this.lblArchiveDatabaseServer);
            this.gbxArchiveDatabase.Controls.Add(this.btnArchiveDBCreate);
            this.gbxArchiveDatabase.Location = new System.Drawing.Point(385, 12);
            this.gbxArchiveDatabase.Name = "gbxArchiveDatabase";
            this.gbxArchiveDatabase.Size = new System.Drawing.Size(357, 245);
            this.gbxArchiveDatabase.TabIndex = 1;
            this.gbxArchiveDatabase.TabStop = false;
            this.gbxArchiveDatabase.Text = "Archive Database";
            // 
            // cmbArchiveServer
            // 
            this.cmbArchiveServer.FormattingEnabled = true;
            this.cmbArchiveServer.Location = new System.Drawing.Point(133, 19);
            this.cmbArchiveServer.Name = "cmbArchiveServer";
            this.cmbArchiveServer.Size = new System.Drawing.Size(219, 21);
            this.cmbArchiveServer.Sorted = true;
            this.cmbArchiveServer.TabIndex = 8;
            // 
            // rbtnArchiveDBMigrate
            // 
            this.rbtnArchiveDBMigrate.AutoSize = true;
            this.rbtnArchiveDBMigrate.Location = new System.Drawing.Point(115, 45);
            this.rbtnArchiveDBMigrate.Name = "rbtnArchiveDBMigrate";
            this.rbtnArchiveDBMigrate.Size = new System.Drawing.Size(60, 17);
            this.rbtnArchiveDBMigrate.TabIndex = 3;
            this.rbtnArchiveDBMigrate.Text = _strButtonCaptionMigrate;
            this.rbtnArchiveDBMigrate.UseVisualStyleBackColor = true;
            this.rbtnArchiveDBMigrate.CheckedChanged += new System.EventHandler(this.rbtnArchiveDBMigrate_CheckedChanged);
            // 
            // gbxArchiveDBCreate
            // 
            this.gbxArchiveDBCreate.Controls.Add(this.tbxArchiveDBPassword);
            this.gbxArchiveDBCreate.Controls.Add(this.tbxArchiveDBUserName);
            this.gbxArchiveDBCreate.Controls.Add(this.lblArchiveDBPassword);
            this.gbxArchiveDBCreate.Controls.Add(this.lblArchiveDBUserName);
            this.gbxArchiveDBCreate.Location = new System.Drawing.Point(5, 65);
            this.gbxArchiveDBCreate.Name = "gbxArchiveDBCreate";
            this.gbxArchiveDBCreate.Size = new System.Drawing.Size(347, 76);
            this.gbxArchiveDBCreate.TabIndex = 5;
            this.gbxArchiveDBCreate.TabStop = false;
            this.gbxArchiveDBCreate.Text = "Create";
            // 
            // tbxArchiveDBPassword
            // 
            this.tbxArchiveDBPassword.Location = new System.Drawing.Point(80, 52);
            this.tbxArchiveDBPassword.Name = "tbxArchiveDBPassword";
            this.tbxArchiveDBPassword.PasswordChar = '*';
            this.tbxArchiveDBPassword.Size = new System.Drawing.Size(100, 20);
            this.tbxArchiveDBPassword.TabIndex = 3;
            // 
            // tbxArchiveDBUserName
            // 
            this.tbxArchiveDBUserName.Location = new System.Drawing.Point(80, 19);
            this.tbxArchiveDBUserName.Name = "tbxArchiveDBUserName";
            this.tbxArchiveDBUserName.Size = new System.Drawing.Size(100, 20);
            this.tbxArchiveDBUserName.TabIndex = 1;
            // 
            // lblArchiveDBPassword
            // 
            this.lblArchiveDBPassword.AutoSize = true;
            this.lblArchiveDBPassword.Location = new System.Drawing.Point(14, 52);
            this.lblArchiveDBPassword.Name = "lblArchiveDBPassword";
            this.lblArchiveDBPassword.Size = new System.Drawing.Size(53, 13);
            this.lblArchiveDBPassword.TabIndex = 2;
            this.lblArchiveDBPassword.Text = "Password";
            // 
            // lblArchiveDBUserName
            // 
            this.lblArchiveDBUserName.AutoSize = true;
            this.lblArchiveDBUserName.Location = new System.Drawing.Point(14, 22);
            this.lblArchiveDBUserName.Name = "lblArchiveDBUserName";
            this.lblArchiveDBUserName.Size = new System.Drawing.Size(60, 13);
            this.lblArchiveDBUserName.TabIndex = 0;
            this.lblArchiveDBUserName.Text = "User Name";
            // 
            // rbtnArchiveDBConnect
            // 
            this.rbtnArchiveDBConnect.AutoSize = true;
            this.rbtnArchiveDBConnect.Location = new System.Drawing.Point(182, 45);
            this.rbtnArchiveDBConnect.Name = "rbtnArchiveDBConnect";
            this.rbtnArchiveDBConnect.Size = new System.Drawing.Size(116, 17);
            this.rbtnArchiveDBConnect.TabIndex = 4;
            this.rbtnArchiveDBConnect.Text = _strButtonCaptionConnect;
            this.rbtnArchiveDBConnect.UseVisualStyleBackColor = true;
            this.rbtnArchiveDBConnect.CheckedChanged += new System.EventHandler(this.rbtnArchiveDBConnect_CheckedChanged);
            // 
            // rbtnArchiveDBCreate
            // 
            this.rbtnArchiveDBCreate.AutoSize = true;
            this.rbtnArchiveDBCreate.Checked = true;
            this.rbtnArchiveDBCreate.Location = new System.Drawing.Point(24, 45);
            this.rbtnArchiveDBCreate.Name = "rbtnArchiveDBCreate";
            this.rbtnArchiveDBCreate.Size = new System.Drawing.Size(81, 17);
            this.rbtnArchiveDBCreate.TabIndex = 2;
            this.rbtnArchiveDBCreate.TabStop = true;
            this.rbtnArchiveDBCreate.Text = _strButtonCaptionCreateNew;
            this.rbtnArchiveDBCreate.UseVisualStyleBackColor = true;
            this.rbtnArchiveDBCreate.CheckedChanged += new System.EventHandler(this.rbtnArchiveDBCreate_CheckedChanged);
            // 
            // lblArchiveDatabaseServer
            // 
            this.lblArchiveDatabaseServer.AutoSize = true;
            this.lblArchiveDatabaseServer.Location = new System.Drawing.Point(5, 22);
            this.lblArchiveDatabaseServer.Name = "lblArchiveDatabaseServer";
            this.lblArchiveDatabaseServer.Size = new System.Drawing.Size(126, 13);
            this.lblArchiveDatabaseServer.TabIndex = 0;
            this.lblArchiveDatabaseServer.Text = "Archive Database Server";
            // 
            // btnExit
            // 
            this.btnExit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnExit.Location = new System.Drawing.Point(667, 270);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lbxStatus
            // 
            this.lbxStatus.FormattingEnabled = true;
            this.lbxStatus.Location = new System.Drawing.Point(10, 261);
            this.lbxStatus.Name = "lbxStatus";
            this.lbxStatus.ScrollAlwaysVisible = true;
            this.lbxStatus.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lbxStatus.Size = new System.Drawing.Size(380, 43);
            this.lbxStatus.TabIndex = 5;
            // 
            // lblStatus
            // 
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(401, 271);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(260, 22);
            this.lblStatus.TabIndex = 6;
            this.lblStatus.Text = ".......................";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // formMigrateDatabase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(754, 305);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lbxStatus);
            this.Controls.Add(this.gbxArchiveDatabase);
            this.Controls.Add(this.gbxLocalDatabase);
            this.Controls.Add(this.btnExit);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formMigrateDatabase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Database Manager";
            this.Load += new System.EventHandler(this.formMigrateDatabase_Load);
            this.gbxLocalDatabase.ResumeLayout(false);
            this.gbxLocalDatabase.PerformLayout();
            this.gbxLocalDBCreate.ResumeLayout(false);
            this.gbxLocalDBCreate.PerformLayout();
            this.gbxLocalDBMigrate.ResumeLayout(false);
            this.gbxLocalDBMigrate.PerformLayout();
            this.gbxArchiveDatabase.ResumeLayout(false);
            this.gbxArchiveDatabase.PerformLayout();
            this.gbxArchiveDBCreate.ResumeLayout(false);
            this.gbxArchiveDBCreate.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbxLocalDatabase;
        private System.Windows.Forms.Button btnArchiveDBCreate;
        private System.Windows.Forms.GroupBox gbxArchiveDatabase;
        private System.Windows.Forms.Label lblArchiveDatabaseServer;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Label lblLocalDatabaseServer;
        private System.Windows.Forms.TextBox tbxLocalDBPassword;
        private System.Windows.Forms.TextBox tbxLocalDBUserName;
        private System.Windows.Forms.Label lblLocalDBPassword;
        private System.Windows.Forms.Label lblLocalDBUserName;
        private System.Windows.Forms.GroupBox gbxLocalDBCreate;
        private System.Windows.Forms.GroupBox gbxLocalDBMigrate;
        private System.Windows.Forms.TextBox tbxDatabaseFile;
        private System.Windows.Forms.CheckBox cbxLocalDBEOR;
        private System.Windows.Forms.Button btnBrowseDatabaseFile;
        private System.Windows.Forms.CheckBox cbxLocalDBParams;
        private System.Windows.Forms.Label lblLocalDatabaseFile;
        private System.Windows.Forms.CheckBox cbxLocalDBConfig;
        private System.Windows.Forms.Button btnLocalDBCreate;
        private System.Windows.Forms.GroupBox gbxArchiveDBCreate;
        private System.Windows.Forms.TextBox tbxArchiveDBPassword;
        private System.Windows.Forms.TextBox tbxArchiveDBUserName;
        private System.Windows.Forms.Label lblArchiveDBPassword;
        private System.Windows.Forms.Label lblArchiveDBUserName;
        private System.Windows.Forms.RadioButton rbtnArchiveDBCreate;
        private System.Windows.Forms.RadioButton rbtnArchiveDBConnect;
        private System.Windows.Forms.RadioButton rbtnArchiveDBMigrate;
        private System.Windows.Forms.RadioButton rbtnLocalDBMigrate;
        private System.Windows.Forms.RadioButton rbtnLocalDBConnect;
        private System.Windows.Forms.RadioButton rbtnLocalDBCreateNew;
        private System.Windows.Forms.ListBox lbxStatus;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ComboBox cmbLocalDBServer;
        private System.Windows.Forms.ComboBox cmbArchiveServer;
    }
}
