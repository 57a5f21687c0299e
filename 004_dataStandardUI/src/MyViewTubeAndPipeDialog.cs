/*
 * Gives tube and pipe documents a dialog class built on MyViewDialog. GetViewModel builds a
 * TubeAndPipeViewModel from the document list, UI string table and Vault services. GetXamlFileName
 * takes the tube-and-pipe file name from the configuration manager, and the constructor only
 * forwards that manager to the base.
 */
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI.ViewModel;
using System.Collections.Generic;

namespace dataStandard.UI
{
    public class MyViewTubeAndPipeDialog : MyViewDialog
    {
        public MyViewTubeAndPipeDialog(IVdsConfigurationManager vdsConfigurationManager)
            : base(vdsConfigurationManager)
        {
        }

        protected override PsViewModel GetViewModel(IList<IDocumentInformation> documentInfo, Dictionary<string, string> uiStringsXml, IVaultServices vaultServices)
        {
            return new TubeAndPipeViewModel(documentInfo, uiStringsXml, vaultServices);
        }

        public override string GetXamlFileName()
        {
            return VdsConfigurationManager.GetTubeAndPipeFullFileName();
        }
    }
}
