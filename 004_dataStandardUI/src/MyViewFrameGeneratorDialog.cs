/*
 * Gives the frame generator a dialog class built on MyViewDialog. GetViewModel builds a
 * FrameGeneratorViewModel from the document list, UI string table and Vault services.
 * GetXamlFileName takes the frame-generator file name from the configuration manager, and the
 * constructor only forwards that manager to the base.
 */
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI.ViewModel;
using System.Collections.Generic;

namespace dataStandard.UI
{
    public class MyViewFrameGeneratorDialog : MyViewDialog
    {
        public MyViewFrameGeneratorDialog(IVdsConfigurationManager vdsConfigurationManager)
            : base(vdsConfigurationManager)
        {
        }

        protected override PsViewModel GetViewModel(IList<IDocumentInformation> documentInfo, Dictionary<string, string> uiStringsXml, IVaultServices vaultServices)
        {
            return new FrameGeneratorViewModel(documentInfo, uiStringsXml, vaultServices);
        }

        public override string GetXamlFileName()
        {
            return VdsConfigurationManager.GetFrameGeneratorFullFileName();
        }
    }
}
