/*
 * Extension methods that drive Inventor and its Vault integration through Inventor's own commands.
 * Check-in, refresh, login, save and save-as run through CallInventorCmd, which looks up a control
 * definition by its internal name and executes it. ShowCheckInDialog first calls
 * CheckVaultConnection so that it stops when a Vault project is not connected.
 * GenerateVaultPathFromFilename maps a local file path onto the active project's Vault folder, and
 * ChangeTheme replaces a command's icons with themed ones from the add-in resources.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using dataStandard.InvAddIn.Properties;
using dataStandard.InvAddIn.VaultHelpers;
using dataStandard.UI;
using log4net;
using stdole;
using Application = Inventor.Application;
using ControlDefinition = Inventor.ControlDefinition;

namespace dataStandard.InvAddIn.InventorHelpers
{
    public static class InventorExtensions
    {
        /// <summary>
        /// Internal command names for CallInventorCmd. VaultCheckinTop is the one that
        /// ShowCheckInDialog executes.
        /// </summary>
        public const string VaultCheckinCommand = "VaultCheckin";
        public const string VaultCheckinTopCommand = "VaultCheckinTop";
        public const string VaultAddProjectCommand = "VaultAddProject";

        private static readonly ILog log = LogManager.GetLogger
            (MethodBase.GetCurrentMethod().DeclaringType);


        public static bool CheckVaultConnection(this Application application, bool showMsg)
        {
            bool loginRequested;
            return CheckVaultConnection(application, showMsg, out loginRequested);
        }

        /// <summary>
        /// Returns false only when the active design project is in Vault mode and EDMSecurityProxy
        /// reports no connection. A null application, manager or project counts as not a Vault
        /// project and gives true.
        /// </summary>
        public static bool CheckVaultConnection(this Application application, bool showMsg, out bool loginRequested)
        {
            loginRequested = false;
            var bIsVaultProject =
                application?.DesignProjectManager?.ActiveDesignProject?.ProjectType ==
                Inventor.MultiUserModeEnum.kVaultMode;
            var vaultConnection = new EDMSecurityProxy();
            if (bIsVaultProject && !vaultConnection.IsConnectedToVault())
            {
                if (showMsg)
                {
                    var result =
                        MessageBoxService.Instance.ShowMessage(Resources.VaultConnectionMsg, Resources.RibbonLabel,
                            Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo);
                    // On Yes the login command is enabled and started without waiting, and the
                    // method still returns false. loginRequested tells the caller that a login was
                    // started.
                    if (result == DialogResult.Yes)
                    {
                        loginRequested = true;
                        application.CallInventorCmd("VaultLogin", false, true);
                    }
                }
                return false;
            }
            return true;
        }

        public static void ShowCheckInDialog(this Application application, bool synchronous, bool vaultRefresh)
        {
            // No prompt is shown here, so an unconnected Vault project ends the call silently.
            if (!application.CheckVaultConnection(false)) return;

            // With synchronous true the refresh finishes before the check-in starts. With false,
            // both commands are started without waiting.
            if (vaultRefresh)
            {
                application.CallInventorCmd("VaultRefresh", synchronous);
            }

            application.CallInventorCmd(VaultCheckinTopCommand, synchronous);
        }

        public static void CallInventorSave(this Application application)
        {
            application.CallInventorCmd("AppFileSaveCmd");
        }

        public static void CallInventorSaveAs(this Application application)
        {
            application.CallInventorCmd("AppFileSaveAsCmd");
        }

        public static string GenerateVaultPathFromFilename(this Application application, string fullFileName)
        {
            var res = "";
            var activeDesignProject = application.DesignProjectManager.ActiveDesignProject;
            var dp = activeDesignProject.FullFileName;
            var projectFolder = System.IO.Path.GetDirectoryName(dp);
            // The project folder prefix is removed by length alone. For example, project
            // "C:\Work\P.ipj" and file "C:\Work\Parts\A.ipt" give "\Parts\A.ipt". A path no longer
            // than the folder leaves res empty.
            if (!string.IsNullOrEmpty(projectFolder) && projectFolder.Length < fullFileName.Length)
            {
                res = fullFileName.Substring(projectFolder.Length);
            }

            // Without a VaultVirtualPath the Vault root "$" is used. Continuing the example with
            // "$/Designs/", trailing slashes are trimmed and backslashes become slashes, which
            // gives "$/Designs/Parts/A.ipt".
            var vaultFolder = @"$";
            if (!string.IsNullOrEmpty(activeDesignProject.VaultVirtualPath))
            {
                vaultFolder = activeDesignProject.VaultVirtualPath;
            }

            if (vaultFolder.EndsWith("/"))
                vaultFolder = vaultFolder.TrimEnd(new char[] { '/' });

            var filepath = vaultFolder + res;
            filepath = filepath.Replace("\\", "/");
            return filepath;
        }

        private static void CallInventorCmd(this Application application, string internalName, bool synchronous = true, bool enableCmdFirst = false)
        {
            // Searches all control definitions one by one. An unknown internal name makes the
            // whole call do nothing, with no log entry.
            var ctrlDef =
                application.CommandManager.ControlDefinitions.Cast<ControlDefinition>().FirstOrDefault(
                    a => a.InternalName == internalName);
            if (ctrlDef != null)
            {
                log.DebugFormat("Command '{0}' found. Executing ...", internalName);
                // Lets a command that is currently disabled be executed; the login prompt uses
                // this.
                if(enableCmdFirst)
                {
                    ctrlDef.Enabled = true;
                }
                // Any exception from the command is logged and swallowed, so callers are never
                // told whether the command ran.
                try
                {
                    ctrlDef.Execute2(synchronous);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }
        }


        /// <summary>
        /// Loads themed icons named after the internal name plus the theme with its last five
        /// characters removed. For example, theme "LightTheme" and command "VaultCheckin" look up
        /// "VaultCheckin_Light" and "LargeVaultCheckin_Light". A theme shorter than five characters
        /// throws, and a missing icon leaves the current one in place.
        /// </summary>
        public static void ChangeTheme(this ControlDefinition controlDefinition, string theme)
        {
            var iconPictureDisp = controlDefinition.GetPictureDisp(controlDefinition.InternalName + "_" +
                                    theme.Substring(0, theme.Length - 5));
            if (iconPictureDisp != null)
                controlDefinition.StandardIcon = iconPictureDisp;

            var largeIconPictureDisp = controlDefinition.GetPictureDisp("Large" + controlDefinition.InternalName + "_" +
                                    theme.Substring(0, theme.Length - 5));
            if (largeIconPictureDisp != null)
                controlDefinition.LargeIcon = largeIconPictureDisp;
        }

        private static IPictureDisp GetPictureDisp(this ControlDefinition controlDefinition, string resourcename)
        {
            log.Debug(resourcename);
            // Only resources stored as Icon are used. A missing name or another resource type
            // gives null; otherwise the icon is converted to the IPictureDisp that the icon
            // properties take.
            var icon = Resources.ResourceManager.GetObject(resourcename) as Icon;
            if (icon == null)
                return null;
            return PictureDispConverter.ToIPictureDisp(icon);
        }
    }
}
