/*
 * Gives cable and harness documents a dialog class built on MyViewDialog. GetViewModel builds a
 * CableAndHarnessViewModel from the document list, UI string table and Vault services.
 * GetXamlFileName takes the cable-and-harness file name from the configuration manager, and the
 * constructor only forwards that manager to the base.
 */
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI.ViewModel;
using System.Collections.Generic;

namespace dataStandard.UI
{
    public class MyViewHarnessAndCableDialog : MyViewDialog
    {
        protected override PsViewModel GetViewModel(IList<IDocumentInformation> documentInfo,
            Dictionary<string, string> uiStringsXml, IVaultServices vaultServices)
        {
            return new CableAndHarnessViewModel(documentInfo, uiStringsXml, vaultServices);
        }

        public override string GetXamlFileName()
        {
            return VdsConfigurationManager.GetCableAndHarnessFullFileName();
        }

        public MyViewHarnessAndCableDialog(IVdsConfigurationManager vdsConfigurationManager) : base(vdsConfigurationManager)
        {
        }
    }
}
