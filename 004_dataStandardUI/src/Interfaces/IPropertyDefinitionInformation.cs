/*
 * Declares what the CAD configuration file yields: property definitions under string keys, plus
 * the path, file name, supported file types, check-in dialog and skip settings, each as a string.
 */
using System.Collections.Generic;

namespace dataStandard.Interfaces.Interfaces
{
    /// <summary>
    /// The contents of the CAD configuration file.
    /// </summary>
    public interface IPropertyDefinitionInformation
    {
        IDictionary<string, IPropertyDefinition> Definitions { get; }
        string PathDefinition { get; }
        string FileNameDefinition { get; }
        string SupportedFileTypes { get; }
        string ShowCheckInDialog { get; }
        string SkipForProperties { get; }
    }
}
