/*
 * Lets an administrator choose where change-order markups are stored: a user-selected folder, the
 * source file's folder, or a single configured folder picked through a folder dialog. Initialize
 * reads the stored choice into m_lastSavedState and checks the matching radio button while
 * m_bIgnoreCheck is set. Each radio handler saves its choice to the service as soon as its button
 * becomes checked, and restores the last saved choice when the service fails. Selecting the
 * configured-folder option enables the configure button, and the other two options disable it.
 */
using System;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Common.Windows;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using Library = Autodesk.DataManagement.Client.Framework.Forms.Library;


namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
	public class ChangeOrderMarkupFolderControl : System.Windows.Forms.UserControl, IAdminInitializer
	{
		private System.ComponentModel.Container components = null;
		private Connectivity.Common.HeaderLabelControl m_headerLabelControl;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button m_configureButton;
		private System.Windows.Forms.Label m_markupFolderLabel;
		private System.Windows.Forms.RadioButton m_userSelectedMarkupFolder;
		private System.Windows.Forms.RadioButton m_sourceFileMarkupFolder;
		private System.Windows.Forms.RadioButton m_configureMarkupFolder;

		/// <summary>
		/// This is the last choice known to be stored on the server. The error paths fall back to
		/// it, and the configure click writes it again before it opens the dialog. It starts as
		/// UserSelectedFolder, which matches the button the designer checks by default.
		/// </summary>
		ChangeOrderMarkupFolderConfig m_lastSavedState = ChangeOrderMarkupFolderConfig.UserSelectedFolder;

		/// <summary>
		/// Set while radio buttons are changed from code, so that the CheckedChanged handlers skip
		/// saving to the service.
		/// </summary>
		bool m_bIgnoreCheck = false;

		public ChangeOrderMarkupFolderControl()
		{
			InitializeComponent();
		}

		public bool Initialize(AdminToolRightsTypeEnum rightsType)
		{
			try
			{
				// Checking a button fires CheckedChanged, and this flag stops that event from
				// saving back the value that was just read.
				m_bIgnoreCheck = true;
				m_lastSavedState = COServices.Instance.GetChangeOrderMarkupFolderConfiguration(ConnectionManager.Instance.Connection);
				SetRadioButtonStates();
				m_bIgnoreCheck = false;
				m_configureButton.Enabled = m_configureMarkupFolder.Checked;
			}
			catch (Exception e)
			{
				Library.ShowError(e, null);
				return false;
			}

			return true;
		}

		private void m_configureButton_Click(object sender, System.EventArgs e)
		{
			Int64 FolderId = -1;

			SelectFolderDialog dlg = null;

			// The stored choice is written again before a folder is picked. If that write fails,
			// the dialog is not shown.
			try
			{
				// Set the last state in the service
				COServices.Instance.SetChangeOrderMarkupFolderConfiguration(ConnectionManager.Instance.Connection, m_lastSavedState);
			}
			catch (VaultServiceErrorException vsee)
			{
				Library.ShowError(vsee, null);
				return;
			}

			try
			{
				// get the existing markup folder id
				FolderId = COServices.Instance.GetChangeOrderMarkupFolderId(ConnectionManager.Instance.Connection);
			}
			catch (VaultServiceErrorException vsee)
			{
				// Error code 1024 is not shown to the user. FolderId then stays -1, and the dialog
				// opens at the root.
				if (vsee.ErrorCode != 1024)
				{
					Library.ShowError(vsee, null);
				}
			}

			// Show the select folder dialog, seed with the existing markup folder id, if doesn't exist, set to root
			try
			{
				if(FolderId != -1)
					dlg = new SelectFolderDialog(RequestWrapper.GetRootFolderRequestWrapper(), FolderServices.Instance.GetFolder(ConnectionManager.Instance.Connection, FolderId).FullName, String.Empty);
				else
					dlg = new SelectFolderDialog(RequestWrapper.GetRootFolderRequestWrapper());

				dlg.EnableNewFolder();

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// The id is saved only when the chosen path differs from the opening path, so
					// confirming the current folder makes no service call.
					if(!dlg.SelectedFolderPath.Equals(dlg.InitialFolderPath))
						COServices.Instance.SetChangeOrderMarkupFolderId(ConnectionManager.Instance.Connection, dlg.SelectedFolder.Id);
				}

				// This check runs even when the dialog was cancelled, so a folder created in the
				// dialog still shows up in the navigation pane.
				if (dlg.NewFolderCreated)
				{
					if (ExplorerApp.Application.ExplorerForm.NavigationControl != null)
					{
						ExplorerApp.Application.ExplorerForm.NavigationControl.RefreshControl();
					}
				}

				dlg.Dispose();
			}
			catch (VaultServiceErrorException vsee)
			{
				Library.ShowError(vsee, null);

				if (dlg != null)
					dlg.Dispose();
			}
		}

		private void m_userSelectedMarkupFolder_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The button being unchecked also fires CheckedChanged. The Checked test ignores
				// it, so only the newly checked option is saved.
				if(!m_bIgnoreCheck && m_userSelectedMarkupFolder.Checked)
				{
					COServices.Instance.SetChangeOrderMarkupFolderConfiguration(ConnectionManager.Instance.Connection, ChangeOrderMarkupFolderConfig.UserSelectedFolder);
					m_lastSavedState = ChangeOrderMarkupFolderConfig.UserSelectedFolder;
					m_configureButton.Enabled = false;
				}
			}
			catch (VaultServiceErrorException vsee)
			{
				Library.ShowError(vsee, null);

				// The buttons return to the last saved choice, and the flag keeps that change from
				// triggering another save.
				m_bIgnoreCheck = true;
				SetRadioButtonStates();
				m_bIgnoreCheck = false;
			}
		}

		private void m_sourceFileMarkupFolder_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(!m_bIgnoreCheck && m_sourceFileMarkupFolder.Checked)
				{
					COServices.Instance.SetChangeOrderMarkupFolderConfiguration(ConnectionManager.Instance.Connection, ChangeOrderMarkupFolderConfig.SourceFileFolder);
					m_lastSavedState = ChangeOrderMarkupFolderConfig.SourceFileFolder;
					m_configureButton.Enabled = false;
				}
			}
			catch (VaultServiceErrorException vsee)
			{
				Library.ShowError(vsee, null);

				m_bIgnoreCheck = true;
				SetRadioButtonStates();
				m_bIgnoreCheck = false;
			}
		}

		private void m_configureMarkupFolder_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(!m_bIgnoreCheck && m_configureMarkupFolder.Checked)
				{
					COServices.Instance.SetChangeOrderMarkupFolderConfiguration(ConnectionManager.Instance.Connection, ChangeOrderMarkupFolderConfig.ConfiguredFolder);
					m_lastSavedState = ChangeOrderMarkupFolderConfig.ConfiguredFolder;
					m_configureButton.Enabled = true;
				}
			}
			catch (VaultServiceErrorException vsee)
			{
				Library.ShowError(vsee, null);

				m_bIgnoreCheck = true;
				SetRadioButtonStates();
				m_bIgnoreCheck = false;
			}
		}

		private void SetRadioButtonStates()
		{
			// Radio buttons in the same container uncheck each other, so setting one of them to
			// Checked is enough.
			switch(m_lastSavedState)
			{
				case ChangeOrderMarkupFolderConfig.UserSelectedFolder:
					m_userSelectedMarkupFolder.Checked = true;
					break;
				case ChangeOrderMarkupFolderConfig.ConfiguredFolder:
					m_configureMarkupFolder.Checked = true;
					break;
				case ChangeOrderMarkupFolderConfig.SourceFileFolder:
					m_sourceFileMarkupFolder.Checked = true;
					break;
				default:
					// An unrecognized stored value is shown as UserSelectedFolder, and
					// m_lastSavedState is changed to match.
					m_lastSavedState = ChangeOrderMarkupFolderConfig.UserSelectedFolder;
					m_userSelectedMarkupFolder.Checked = true;
					break;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeOrderMarkupFolderControl));
			this.m_headerLabelControl = new Connectivity.Common.HeaderLabelControl();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_configureButton = new System.Windows.Forms.Button();
			this.m_markupFolderLabel = new System.Windows.Forms.Label();
			this.m_userSelectedMarkupFolder = new System.Windows.Forms.RadioButton();
			this.m_sourceFileMarkupFolder = new System.Windows.Forms.RadioButton();
			this.m_configureMarkupFolder = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// m_headerLabelControl
			// 
			resources.ApplyResources(this.m_headerLabelControl, "m_headerLabelControl");
			this.m_headerLabelControl.Name = "m_headerLabelControl";
			this.m_headerLabelControl.TabStop = false;
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// m_configureButton
			// 
			resources.ApplyResources(this.m_configureButton, "m_configureButton");
			this.m_configureButton.Name = "m_configureButton";
			this.m_configureButton.Click += new System.EventHandler(this.m_configureButton_Click);
			// 
			// m_markupFolderLabel
			// 
			resources.ApplyResources(this.m_markupFolderLabel, "m_markupFolderLabel");
			this.m_markupFolderLabel.Name = "m_markupFolderLabel";
			// 
			// m_userSelectedMarkupFolder
			// 
			this.m_userSelectedMarkupFolder.Checked = true;
			resources.ApplyResources(this.m_userSelectedMarkupFolder, "m_userSelectedMarkupFolder");
			this.m_userSelectedMarkupFolder.Name = "m_userSelectedMarkupFolder";
			this.m_userSelectedMarkupFolder.TabStop = true;
			this.m_userSelectedMarkupFolder.UseVisualStyleBackColor = true;
			this.m_userSelectedMarkupFolder.CheckedChanged += new System.EventHandler(this.m_userSelectedMarkupFolder_CheckedChanged);
			// 
			// m_sourceFileMarkupFolder
			// 
			resources.ApplyResources(this.m_sourceFileMarkupFolder, "m_sourceFileMarkupFolder");
			this.m_sourceFileMarkupFolder.Name = "m_sourceFileMarkupFolder";
			this.m_sourceFileMarkupFolder.UseVisualStyleBackColor = true;
			this.m_sourceFileMarkupFolder.CheckedChanged += new System.EventHandler(this.m_sourceFileMarkupFolder_CheckedChanged);
			// 
			// m_configureMarkupFolder
			// 
			resources.ApplyResources(this.m_configureMarkupFolder, "m_configureMarkupFolder");
			this.m_configureMarkupFolder.Name = "m_configureMarkupFolder";
			this.m_configureMarkupFolder.UseVisualStyleBackColor = true;
			this.m_configureMarkupFolder.CheckedChanged += new System.EventHandler(this.m_configureMarkupFolder_CheckedChanged);
			// 
			// ChangeOrderMarkupFolderControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.m_userSelectedMarkupFolder);
			this.Controls.Add(this.m_sourceFileMarkupFolder);
			this.Controls.Add(this.m_configureMarkupFolder);
			this.Controls.Add(this.m_configureButton);
			this.Controls.Add(this.m_markupFolderLabel);
			this.Controls.Add(this.m_headerLabelControl);
			this.Controls.Add(this.pictureBox1);
			this.Name = "ChangeOrderMarkupFolderControl";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
