/*
 * Gets a new file number from the Vault server for the numbering scheme selected in the view
 * model. GenerateFileNumber checks the connection first and returns null when disconnected.
 * Otherwise Generate gathers the user's field values and sends them with the scheme ID to the
 * service.
 */
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI.ViewModel;
using log4net;
using System.Collections.Generic;
using System.Reflection;

namespace dataStandard.UI.NumberingScheme
{
    public class VaultNumberGenerator
    {
        private readonly IVaultServices _vaultServices;
        private readonly DSNumSchemeCtrlViewModel _numSchemeCtrlViewModel;
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        public VaultNumberGenerator(IVaultServices vaultServices, DSNumSchemeCtrlViewModel numSchemeCtrlViewModel)
        {
            _vaultServices = vaultServices;
            _numSchemeCtrlViewModel = numSchemeCtrlViewModel;

        }
        public string GenerateFileNumber()
        {
            // A disconnected server gives null rather than an exception, so callers must check the
            // result.
            if (!CanExecute())
                return null;
            return Generate();
        }

        private bool CanExecute()
        {
            return _vaultServices.IsConnected();
        }

        private string Generate()
        {
            // Delimiter and other field types add nothing, so the array can be shorter than the
            // field list.
            List<string> agrs = new List<string>();
            foreach (var f in _numSchemeCtrlViewModel.NumSchmFields)
            {
                // Only free text and list values are sent, in scheme order, and empty ones are
                // sent as empty strings. For example, free "A", delimiter, list "", free "B" gives ["A","","B"].
                if (f.FieldTyp == Autodesk.Connectivity.WebServices.FieldType.FreeText || f.FieldTyp == Autodesk.Connectivity.WebServices.FieldType.PredefinedList)
                    if (!string.IsNullOrEmpty(f.Value))  
                        agrs.Add(f.Value);  
                    else
                        agrs.Add(string.Empty);
            }

            // The scheme ID and field values are read from the view model at call time, so edits
            // made after construction are included.
            return _vaultServices.GenerateFileNumber(_numSchemeCtrlViewModel.NumberingSchemeId,  agrs.ToArray());
        }
    }
}
