/*
 * Shows a numbering-scheme delimiter field as a one-character string built from the scheme's
 * delimiter character; any assignment to Value is ignored.
 */
using Autodesk.Connectivity.WebServices;

namespace dataStandard.UI.NumberingScheme
{
    public class DelimNumSchmField : NumSchmFieldBase<DelimField>
    {
        public DelimNumSchmField(NumSchmField numSchmField)
            : base(numSchmField)
        {
        }

        #region Overrides of NumSchmFieldBase

        public override string Value
        {
            get { return new string(new[] {numSchmField.DelimVal}); }
            set { }
        }

        #endregion     
    }
}
