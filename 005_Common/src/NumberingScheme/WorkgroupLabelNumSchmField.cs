/*
 * Exposes a workgroup-label numbering-scheme field's name, type and label value as a read-only
 * INumSchmField.
 */
using Autodesk.Connectivity.WebServices;

namespace Common.NumberingScheme
{
    /// <summary>
    /// Wraps a NumSchmField of type WKGRPLABEL
    /// </summary>
    public class WorkgroupLabelNumSchmField : INumSchmField
    {
        private readonly WkgrpLabelField _numSchmField;

        public WorkgroupLabelNumSchmField(NumSchmField numSchmField)
        {
            _numSchmField = numSchmField as WkgrpLabelField;
        }

        public string Name
        {
            get { return _numSchmField.Name; }
        }

        public FieldType FieldTyp
        {
            get { return _numSchmField.FieldTyp; }
        }

        public string Value
        {
            // Returns the field's stored label; the setter below ignores assigned values, so Value
            // always reflects the field.
            get { return _numSchmField.Val; }
            set { }
        }
    }
}
