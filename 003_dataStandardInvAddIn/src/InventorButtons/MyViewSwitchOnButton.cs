/*
 * Switches the add-in's commands back on. It scans all Inventor control definitions and enables
 * every command registered under this add-in's class id except the turn-on button. It then has the
 * add-in server reactivate save handling and the file-metadata population event handler. This
 * reverses the switch-off button's effect.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Inventor;
using log4net;

namespace dataStandard.InvAddIn.InventorButtons
{
    class MyViewSwitchOnButton : Button
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Read from myViewAddInServer's Guid attribute and wrapped in braces below to match the
        /// stored client id.
        /// </summary>
        private readonly GuidAttribute addInClsid = (GuidAttribute) System.Attribute.GetCustomAttribute(typeof(myViewAddInServer), typeof(GuidAttribute));

        public MyViewSwitchOnButton(IMyViewAddInServer myViewAddInServer, string displayName, string internalName, CommandTypesEnum commandType, 
                                      string clientId, string description, string tooltip, ButtonDisplayEnum buttonDisplayType)
                       : base(myViewAddInServer, displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType, false)
        {
        }

        internal override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            foreach (Inventor.ControlDefinition buttonDefinition in _myViewAddInServer.InventorApplication.CommandManager.ControlDefinitions)
            {
                if (buttonDefinition.ClientId.Equals("{" + addInClsid.Value + "}"))
                {
                    // Every command of this add-in, including the about button and this one,
                    // becomes enabled; only the turn-on button is disabled.
                    buttonDefinition.Enabled = buttonDefinition.InternalName != "AD:dataStandardAddIn:BtnTurnOn";
                }
            }
            // These calls run after the buttons are toggled, mirroring the deactivate calls made
            // by the switch-off button.
            _myViewAddInServer.ReactivateMyViewSave();
            _myViewAddInServer.ReactivateOnPopulateFileMetadataEventHandler();
        }
    }
}
