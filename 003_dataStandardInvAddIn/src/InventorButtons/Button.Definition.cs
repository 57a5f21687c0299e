/*
 * Creates a Button subclass's command in the program and removes it again. The constructor
 * registers a button definition with its icons and hooks the click handler. Delete unhooks that
 * handler and then deletes the definition.
 */
namespace dataStandard.InvAddIn.InventorButtons
{
    internal abstract partial class Button
    {
        /// <summary>
        /// Creates the button definition in the program's command manager and wires its
        /// OnExecute to the subclass.
        /// </summary>
        protected Button(IMyViewAddInServer myViewAddInServer,
            string displayName,
            string internalName,
            Inventor.CommandTypesEnum commandType,
            string clientId,
            string description,
            string tooltip,
            Inventor.ButtonDisplayEnum buttonDisplayType,
            bool enabled)
        {
            _myViewAddInServer = myViewAddInServer;
            _application = myViewAddInServer.InventorApplication;
            // The small icon is looked up by the internal name and the large one by "Large"
            // followed by that name.
            _buttonDefinition = _application.CommandManager.ControlDefinitions.AddButtonDefinition(displayName, internalName, commandType,
                clientId, description, tooltip, GetPictureDisp(internalName), GetPictureDisp("Large" + internalName), buttonDisplayType);
            // The delegate is kept in a field so that Delete can unsubscribe this same instance.
            _buttonDefinitionOnExecuteEventDelegate = ButtonDefinition_OnExecute;
            _buttonDefinition.OnExecute += _buttonDefinitionOnExecuteEventDelegate;
            _buttonDefinition.Enabled = enabled;
        }

        internal void Delete()
        {
            _buttonDefinition.OnExecute -= _buttonDefinitionOnExecuteEventDelegate;
            _buttonDefinition.Delete();
        }
    }
}
