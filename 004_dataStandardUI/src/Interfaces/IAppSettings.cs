namespace dataStandard.Interfaces.Interfaces
{
    /// <summary>
    /// Settings of the dialog library, read from its config file.
    /// </summary>
    public interface IAppSettings
    {
        string AddinDirectory { get; }
        string ViewsDirectory { get; }
        string MainWindowFile { get; }
        string DynamicPropertiesXml { get; }
        string AutoCadCfgFile { get; }
        string InventorCfgFile { get; }
    }
}
