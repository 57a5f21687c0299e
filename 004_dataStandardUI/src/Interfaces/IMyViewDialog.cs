/*
 * Contract for showing the dialog over several documents with security info, host objects and UI
 * strings, exposing its view model and XAML name.
 */
using System.Collections.Generic;

namespace dataStandard.Interfaces.Interfaces
{
    public interface IMyViewDialog
    {
        bool ShowMyView(IList<IDocumentInformation> documentInfo, IVaultSecurityInfo securityInfo, object application, object document, Dictionary<string, string> uiStringsXml);
        object ViewModel { get; }
        string GetXamlFileName();
    }
}
