/*
 * Declares the add-in and views directories and the main window and dynamic-properties file names,
 * all as settable strings.
 */
namespace dataStandard.Interfaces.Interfaces
{
    public interface ISettings
    {
        string AddinDirectory { get; set; }
        string DynamicPropertiesXml { get; set; }
        string MainWindowFile { get; set; }
        string ViewsDirectory { get; set; }
    }
}
