/*
 * Shows an about dialog with the current Windows user's role level and a server version, and can
 * launch a separate versions tool. Callers pass the server text and the tool path through the two
 * public setters. The tool path must be set before the versions button is clicked. When the form
 * loads, it checks the current identity against two Windows groups and writes the matching label.
 * Two immutable argument classes carry email settings and an old and new address pair.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Security.Principal;


namespace SysMonClientDialogs
{
	/// <summary>
	/// Summary description for FormAboutBox.
	/// </summary>
	public class FormAboutBox : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set only by specifyBrowseVersionsPath; while it is null, the versions button does
		/// nothing.
		/// </summary>
		private string pathVersionsTool;

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.Label labelGraphic;
        private System.Windows.Forms.Label labelProductName;
		private System.Windows.Forms.GroupBox groupBoxUserLevel;
		private System.Windows.Forms.Label labelUser;
        private System.Windows.Forms.Label labelServer;
		private System.Windows.Forms.GroupBox groupBoxVersions;
		private System.Windows.Forms.Button buttonVersions;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormAboutBox( )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) 
            {
                if (components != null)
    				components.Dispose();
			}
			
            base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAboutBox));
            this.labelProductName = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.labelGraphic = new System.Windows.Forms.Label();
			this.groupBoxUserLevel = new System.Windows.Forms.GroupBox();
			this.labelUser = new System.Windows.Forms.Label();
            this.labelServer = new System.Windows.Forms.Label();
			this.groupBoxVersions = new System.Windows.Forms.GroupBox();
			this.buttonVersions = new System.Windows.Forms.Button();
			this.groupBoxUserLevel.SuspendLayout();
			this.groupBoxVersions.SuspendLayout();
			this.SuspendLayout();
			// 
            // labelProductName
            // 
            this.labelProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.labelProductName.Location = new System.Drawing.Point(224, 16);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new System.Drawing.Size(216, 16);
            this.labelProductName.TabIndex = 1;
            this.labelProductName.Text = "SmartSystems Console Tray";
            this.labelProductName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(400, 264);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 5;
			this.buttonOk.Text = "OK";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// labelCopyright
			// 
            this.labelCopyright.Location = new System.Drawing.Point(168, 40);
			this.labelCopyright.Name = "labelCopyright";
			this.labelCopyright.Size = new System.Drawing.Size(312, 16);
			this.labelCopyright.TabIndex = 8;
			this.labelCopyright.Text = "Copyright (c) 2005-2008 Intermec Technologies Corporation";
			this.labelCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelGraphic
			// 
			this.labelGraphic.Image = SysMonClientDialogs.Properties.Resources.SmartSystemsSideBar;
            this.labelGraphic.Location = new System.Drawing.Point(0, 0);
			this.labelGraphic.Name = "labelGraphic";
			this.labelGraphic.Size = new System.Drawing.Size(160, 296);
			this.labelGraphic.TabIndex = 9;
			// 
			// groupBoxUserLevel
			// 
            this.groupBoxUserLevel.Controls.Add(this.labelUser);
			this.groupBoxUserLevel.Location = new System.Drawing.Point(168, 160);
			this.groupBoxUserLevel.Name = "groupBoxUserLevel";
			this.groupBoxUserLevel.Size = new System.Drawing.Size(312, 56);
			this.groupBoxUserLevel.TabIndex = 10;
			this.groupBoxUserLevel.TabStop = false;
			this.groupBoxUserLevel.Text = "Current User Level";
			// 
			// labelUser
			// 
			this.labelUser.AutoSize = true;
			this.labelUser.Location = new System.Drawing.Point(16, 24);
			this.labelUser.Name = "labelUser";
			this.labelUser.Size = new System.Drawing.Size(61, 13);
			this.labelUser.TabIndex = 11;
			this.labelUser.Text = "User Level:";
			// 
            // labelServer
            // 
            this.labelServer.Location = new System.Drawing.Point(16, 24);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new System.Drawing.Size(288, 23);
            this.labelServer.TabIndex = 7;
            this.labelServer.Text = "SmartSystems Server: ";
            // 
			// groupBoxVersions
			// 
			this.groupBoxVersions.Controls.Add(this.buttonVersions);
			this.groupBoxVersions.Controls.Add(this.labelServer);
			this.groupBoxVersions.Location = new System.Drawing.Point(168, 64);
			this.groupBoxVersions.Name = "groupBoxVersions";
			this.groupBoxVersions.Size = new System.Drawing.Size(312, 80);
			this.groupBoxVersions.TabIndex = 7;
			this.groupBoxVersions.TabStop = false;
			this.groupBoxVersions.Text = "Versions";
			// 
			// buttonVersions
			// 
			this.buttonVersions.Location = new System.Drawing.Point(16, 48);
			this.buttonVersions.Name = "buttonVersions";
			this.buttonVersions.Size = new System.Drawing.Size(136, 23);
			this.buttonVersions.TabIndex = 11;
			this.buttonVersions.Text = "Application Versions";
			this.buttonVersions.UseVisualStyleBackColor = true;
			this.buttonVersions.Click += new System.EventHandler(this.buttonVersions_Click);
            // 
            // FormAboutBox
            // 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(490, 296);
			this.Controls.Add(this.groupBoxUserLevel);
			this.Controls.Add(this.labelGraphic);
			this.Controls.Add(this.labelCopyright);
			this.Controls.Add(this.groupBoxVersions);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.labelProductName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAboutBox";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "About SmartSystems Console Tray";
			this.Load += new System.EventHandler(this.FormAboutBox_Load);
			this.groupBoxUserLevel.ResumeLayout(false);
			this.groupBoxUserLevel.PerformLayout();
			this.groupBoxVersions.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void FormAboutBox_Load(object sender, System.EventArgs e)
		{
            // The administrators group is checked first, so a user in both groups is shown as
            // administrator. Each early return stops the later text from overwriting the label.
            if (isUserSmartSystemsAdmin())
            {
                labelUser.Text = "SmartSystems Administrator";
                return;
            }

            if (isUserSmartSystemsManager())
            {
                labelUser.Text = "SmartSystems Manager";
                return;
            }

            // Reached only when the current identity is in neither group.
            labelUser.Text = "User";
		}


		/// <summary>
		/// Builds a principal from the process's current Windows identity on every call, so
		/// membership is read again each time rather than cached.
		/// </summary>
		internal static bool isUserSmartSystemsAdmin()
		{
			WindowsIdentity identity = WindowsIdentity.GetCurrent();
			WindowsPrincipal principal = new WindowsPrincipal(identity);
			bool isInRole = principal.IsInRole("SmartSystems Administrators");

			return isInRole;
		}
  

		internal static bool isUserSmartSystemsManager()
		{
			WindowsIdentity identity = WindowsIdentity.GetCurrent();
			WindowsPrincipal principal = new WindowsPrincipal(identity);
			bool isInRole = principal.IsInRole("SmartSystems Managers");

			return isInRole;
		}

        /// <summary>
        /// Replaces the whole label text, so repeated calls do not stack up; a null version leaves
        /// only the prefix.
        /// </summary>
        public void specifyServerVersion(string version)
        {
            this.labelServer.Text = "SmartSystems Server: " + version;
        }

		public void specifyBrowseVersionsPath(string pathBrowseVersions)
		{
			pathVersionsTool = pathBrowseVersions;
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
            // Disposing closes the form and its controls, so this instance cannot be shown again
            // afterwards.
            this.Dispose();
		}

		private void buttonVersions_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (pathVersionsTool != null)
				{
					// An exception from starting the process, such as a missing file, is caught
					// and dropped, and the dialog stays open with no message.
					System.Diagnostics.Process.Start(pathVersionsTool);
				}
			}
			catch
			{ }
		}
	}


    /// <summary>
    /// Event argument class used by the EmailConfigChanged event.
    /// </summary>
    public class EmailConfigEventArgs
    {
        /// <summary>
        /// Fields are readonly and set only in the constructor; the table is passed by reference,
        /// so changes to it are seen by every holder.
        /// </summary>
        public readonly DataTable emailDataTable;
        public readonly bool enableEmail;
        public readonly bool deleteAll;
        public readonly string smtpServer;
        public readonly string returnAddress;

        public EmailConfigEventArgs(DataTable table,
                                    bool enable,
                                    bool delete,
                                    string server,
                                    string returnAddr)
        {
            emailDataTable = table;
            enableEmail = enable;
            deleteAll = delete;
            smtpServer = server;
            returnAddress = returnAddr;
        }
    }


    public class EmailAddressEventArgs
    {
        public readonly string newEmailAddress;
        public readonly string oldEmailAddress;

        /// <summary>
        /// Takes the new address first and the old one second.
        /// </summary>
        public EmailAddressEventArgs(string newAddr, string oldAddr)
        {
            newEmailAddress = newAddr;
            oldEmailAddress = oldAddr;
        }
    }
}
