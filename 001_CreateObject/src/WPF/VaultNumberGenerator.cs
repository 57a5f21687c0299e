/*
 * Asks the Vault service to generate a file number from the numbering scheme selected in a view
 * model, passing the current values of that scheme's editable fields in order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Connectivity.WebServices;
using Common.NumberingScheme;
using Common.Vault;
using log4net;

namespace CreateObject.WPF
{
    public class VaultNumberGenerator
    {
        private readonly DSNumSchemeCtrlViewModel _dsNumSchemeCtrlViewModel;

        public VaultNumberGenerator(DSNumSchemeCtrlViewModel numSchemeCtrlViewModel)
        {
            _dsNumSchemeCtrlViewModel = numSchemeCtrlViewModel;
        }

        public string GenerateFileNumber()
        {
            return Generate();
        }

        private string Generate()
        {
            var fields = new List<string>();
            // Only free-text and predefined-list fields are passed, in their order in
            // NumSchmFields; blank ones are sent as empty strings, so later values keep their place.
            foreach (var field in _dsNumSchemeCtrlViewModel.NumSchmFields)
                if (field.FieldTyp == FieldType.FREETXT || field.FieldTyp == FieldType.PREDEFLIST)
                {
                    fields.Add(field.Value ?? string.Empty);
                }

            // The scheme id and the field values are both read from the view model at call time,
            // so the number reflects its current selection; the service's result is returned
            // unchanged to GenerateFileNumber.
            return VaultServices.Instance.TryGenerateFileNumber(_dsNumSchemeCtrlViewModel.NumberingSchemeId, fields.ToArray(), out var exception);
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
