/*
 * Switches the add-in's commands off. When the button runs, it walks every Inventor control
 * definition and touches only those registered under this add-in's own class id. Of those, only
 * the turn-on and about buttons stay enabled. It then asks the add-in server to stop its save
 * handling and its file-metadata population event handler.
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
    class MyViewSwitchOffButton : Button
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The GUID comes from the Guid attribute on myViewAddInServer; stored client ids carry
        /// braces, so the comparison below wraps this value in them.
        /// </summary>
        private readonly GuidAttribute addInClsid = (GuidAttribute) System.Attribute.GetCustomAttribute(typeof(myViewAddInServer), typeof(GuidAttribute));

        public MyViewSwitchOffButton(IMyViewAddInServer myViewAddInServer, string displayName, string internalName, CommandTypesEnum commandType, 
                                       string clientId, string description, string tooltip, ButtonDisplayEnum buttonDisplayType) 
                       : base(myViewAddInServer, displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType, true)
        {
        }

        internal override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            foreach (Inventor.ControlDefinition buttonDefinition in _myViewAddInServer.InventorApplication.CommandManager.ControlDefinitions)
            {
                // Commands belonging to other add-ins fail this check and are left as they are.
                if (buttonDefinition.ClientId.Equals("{" + addInClsid.Value + "}"))
                {
                   // Enabled becomes true only for the turn-on and about buttons and false for
                   // every other command of this add-in, including this one.
                   buttonDefinition.Enabled = buttonDefinition.InternalName == "AD:dataStandardAddIn:BtnTurnOn" 
                                              || buttonDefinition.InternalName == "AD:dataStandardAddIn:BtnAbout";
                }
            }
            // Button states are already changed here, so an exception from these server calls
            // leaves the buttons switched.
            _myViewAddInServer.DeactivateMyViewSave();
            _myViewAddInServer.DeactivateOnPopulateFileMetadataEventHandler();
        }
    }
}
