/*
 * Shows a fixed-text numbering-scheme field by returning the scheme's stored text; the empty
 * setter discards writes, so the text stays as the scheme defines it.
 */
using Autodesk.Connectivity.WebServices;

namespace dataStandard.UI.NumberingScheme
{
    public class FixedTextNumSchmField : NumSchmFieldBase<FixedTxtField>
    {
        public FixedTextNumSchmField(NumSchmField numSchmField)
            : base(numSchmField)
        {
        }

        #region Overrides of NumSchmFieldBase

        public override string Value
        {
            get { return numSchmField.FixedTxtVal; }
            set { }
        }

        #endregion   
    }
}
