namespace dataStandard.InvAddIn.Properties {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The add-in's texts, read from Resources.resx.
    /// </summary>
    internal class Resources {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager("dataStandard.InvAddIn.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string AddFileComment => ResourceManager.GetString("AddFileComment", Culture);

        internal static string CheckInFileComment => ResourceManager.GetString("CheckInFileComment", Culture);

        internal static string CopyButtonLabel => ResourceManager.GetString("CopyButtonLabel", Culture);

        internal static string CopyButtonTooltip => ResourceManager.GetString("CopyButtonTooltip", Culture);

        internal static string CopyWithDrawingsButtonLabel => ResourceManager.GetString("CopyWithDrawingsButtonLabel", Culture);

        internal static string CopyWithDrawingsButtonTooltip => ResourceManager.GetString("CopyWithDrawingsButtonTooltip", Culture);

        internal static string EditButtonLabel => ResourceManager.GetString("EditButtonLabel", Culture);

        internal static string EditButtonTooltip => ResourceManager.GetString("EditButtonTooltip", Culture);

        internal static string ReplaceButtonLabel => ResourceManager.GetString("ReplaceButtonLabel", Culture);

        internal static string ReplaceButtonTooltip => ResourceManager.GetString("ReplaceButtonTooltip", Culture);

        internal static string ReplaceWithDrawingsButtonLabel => ResourceManager.GetString("ReplaceWithDrawingsButtonLabel", Culture);

        internal static string ReplaceWithDrawingsButtonTooltip => ResourceManager.GetString("ReplaceWithDrawingsButtonTooltip", Culture);

        internal static string RibbonLabel => ResourceManager.GetString("RibbonLabel", Culture);

        internal static string RWCDerivedMsg => ResourceManager.GetString("RWCDerivedMsg", Culture);

        internal static string RWCFunctionalDocNotAllowedMsg => ResourceManager.GetString("RWCFunctionalDocNotAllowedMsg", Culture);

        internal static string RWCiFactoryNotAllowedMsg => ResourceManager.GetString("RWCiFactoryNotAllowedMsg", Culture);

        internal static string RWCOleMsg => ResourceManager.GetString("RWCOleMsg", Culture);

        internal static string SaveButtonLabel => ResourceManager.GetString("SaveButtonLabel", Culture);

        internal static string SaveButtonTooltip => ResourceManager.GetString("SaveButtonTooltip", Culture);

        internal static string SaveCopyAsButtonLabel => ResourceManager.GetString("SaveCopyAsButtonLabel", Culture);

        internal static string SaveCopyAsButtonTooltip => ResourceManager.GetString("SaveCopyAsButtonTooltip", Culture);

        internal static string SaveMessage2 => ResourceManager.GetString("SaveMessage2", Culture);

        internal static string SelectComponentPrompt => ResourceManager.GetString("SelectComponentPrompt", Culture);

        internal static string TurnOffButtonLabel => ResourceManager.GetString("TurnOffButtonLabel", Culture);

        internal static string TurnOffButtonTooltip => ResourceManager.GetString("TurnOffButtonTooltip", Culture);

        internal static string TurnOnButtonLabel => ResourceManager.GetString("TurnOnButtonLabel", Culture);

        internal static string TurnOnButtonTooltip => ResourceManager.GetString("TurnOnButtonTooltip", Culture);

        internal static string VaultConnectionMsg => ResourceManager.GetString("VaultConnectionMsg", Culture);
    }
}
