// Stand-in for the 3D CAD program's API: a button command.
using stdole;

namespace Inventor
{
    public class ButtonDefinition : ControlDefinition
    {
        internal ButtonDefinition(string displayName, string internalName, string clientId, IPictureDisp standardIcon, IPictureDisp largeIcon)
            : base(displayName, internalName, clientId)
        {
            StandardIcon = standardIcon;
            LargeIcon = largeIcon;
        }

        public event ButtonDefinitionSink_OnExecuteEventHandler OnExecute;

        protected override void Run(NameValueMap context) => OnExecute?.Invoke(context);
    }
}
