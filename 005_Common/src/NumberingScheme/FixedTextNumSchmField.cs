using Autodesk.Connectivity.WebServices;

namespace Common.NumberingScheme
{
    /// <summary>
    /// Wraps a NumSchmField of type FIXEDTXT
    /// </summary>
    public class FixedTextNumSchmField : INumSchmField
    {
        private readonly FixedTxtField _fixedTxtField;

        /// <summary>
        /// Expects a FixedTxtField. With any other field type the cast yields null, and every
        /// getter reads that null.
        /// </summary>
        public FixedTextNumSchmField(NumSchmField fixedTxtField)
        {
            _fixedTxtField = fixedTxtField as FixedTxtField;
        }

        public string Name
        {
            get { return _fixedTxtField.Name; }
        }

        public FieldType FieldTyp
        {
            get { return _fixedTxtField.FieldTyp; }
        }

        /// <summary>
        /// The fixed text value of this FixedTxtField
        /// </summary>
        public string Value
        {
            get { return _fixedTxtField.FixedTxtVal; }
            // Writes are ignored, so form bindings cannot change the scheme's fixed text.
            set { }
        }
    }
}
