// Stand-in for the 3D CAD program's API: a button command.
using stdole;

namespace Inventor
{
    public class ButtonDefinition : ControlDefinition
    {
        internal ButtonDefinition(string displayName, string internalName, CommandTypesEnum classification, string clientId,
            string descriptionText, string toolTipText, IPictureDisp standardIcon, IPictureDisp largeIcon, ButtonDisplayEnum buttonDisplay)
            : base(displayName, internalName, clientId)
        {
            Classification = classification;
            DescriptionText = descriptionText;
            ToolTipText = toolTipText;
            StandardIcon = standardIcon;
            LargeIcon = largeIcon;
            ButtonDisplay = buttonDisplay;
        }

        public event ButtonDefinitionSink_OnExecuteEventHandler OnExecute;

        public CommandTypesEnum Classification { get; }

        public string DescriptionText { get; }

        public string ToolTipText { get; }

        public ButtonDisplayEnum ButtonDisplay { get; }

        protected override void Run(NameValueMap context) => OnExecute?.Invoke(context);
    }
}
