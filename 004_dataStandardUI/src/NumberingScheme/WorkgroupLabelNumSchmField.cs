/*
 * Shows a workgroup-label numbering-scheme field by returning the label value stored on the scheme
 * field; writes through the setter are discarded.
 */
using Autodesk.Connectivity.WebServices;

namespace dataStandard.UI.NumberingScheme
{
    public class WorkgroupLabelNumSchmField : NumSchmFieldBase<WkgrpLabelField>
    {
        public WorkgroupLabelNumSchmField(NumSchmField numSchmField) : base(numSchmField)
        {           
        }

        #region Overrides of NumSchmFieldBase

        public override string Value
        {
            get { return numSchmField.Val; }
            set { }
        }
        #endregion
    }
}
