using System.Collections.Generic;
using dataStandard.Interfaces.Interfaces;

namespace dataStandard.InvAddIn.Tests
{
    /// <summary>
    /// Stands where the WPF dialog would open: keeps what it was shown and gives the user's answer.
    /// </summary>
    internal class TestDialog : IMyViewDialog
    {
        private readonly bool _accept;
        private readonly string _xamlFileName;

        public TestDialog(string xamlFileName, bool accept = true)
        {
            _xamlFileName = xamlFileName;
            _accept = accept;
        }

        public IList<IDocumentInformation> Shown { get; private set; }

        public object ViewModel => null;

        public string GetXamlFileName() => _xamlFileName;

        public bool ShowMyView(IList<IDocumentInformation> documentInfo, IVaultSecurityInfo securityInfo, object application, object document, Dictionary<string, string> uiStringsXml)
        {
            Shown = documentInfo;
            return _accept;
        }
    }
}
