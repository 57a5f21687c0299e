/*
 * Gives the design accelerator a dialog class built on MyViewDialog. GetViewModel builds a
 * DesignAcceleratorViewModel from the document list, UI string table and Vault services.
 * GetXamlFileName takes the design-accelerator file name from the configuration manager, and the
 * constructor only forwards that manager to the base.
 */
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI.ViewModel;
using System.Collections.Generic;

namespace dataStandard.UI
{
    public class MyViewDesignAcceleratorDialog : MyViewDialog
    {
        protected override PsViewModel GetViewModel(IList<IDocumentInformation> documentInfo, Dictionary<string, string> uiStringsXml, IVaultServices vaultServices)
        {
            return new DesignAcceleratorViewModel(documentInfo, uiStringsXml, vaultServices);
        }

        public override string GetXamlFileName()
        {
            return VdsConfigurationManager.GetDesignAcceleratorFullFileName();
        }

        public MyViewDesignAcceleratorDialog(IVdsConfigurationManager vdsConfigurationManager) : base(vdsConfigurationManager)
        {
        }
    }
}
