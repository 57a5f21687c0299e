// Stand-in for the 3D CAD program's API: all commands of the program and its add-ins.
using System;
using System.Linq;
using stdole;

namespace Inventor
{
    public class ControlDefinitions : ItemList<ControlDefinition>
    {
        public ControlDefinition this[string internalName] =>
            Items.FirstOrDefault(c => c.InternalName == internalName) ?? throw new ArgumentException("No command " + internalName);

        public ButtonDefinition AddButtonDefinition(string DisplayName, string InternalName, CommandTypesEnum Classification, string ClientId = "",
            string DescriptionText = "", string ToolTipText = "", IPictureDisp StandardIcon = null, IPictureDisp LargeIcon = null,
            ButtonDisplayEnum ButtonDisplay = ButtonDisplayEnum.kDisplayTextInLearningMode)
        {
            if (Items.Any(c => c.InternalName == InternalName))
                throw new ArgumentException("Command already defined: " + InternalName);
            // The description, tooltip and display style are dropped here; the program keeps them
            // on the definition.
            var button = new ButtonDefinition(DisplayName, InternalName, ClientId, StandardIcon, LargeIcon);
            button.Owner = this;
            Items.Add(button);
            return button;
        }

        internal void Remove(ControlDefinition definition) => Items.Remove(definition);
    }
}
