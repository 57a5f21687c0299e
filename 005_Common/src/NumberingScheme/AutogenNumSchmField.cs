using Autodesk.Connectivity.WebServices;

namespace Common.NumberingScheme
{
    /// <summary>
    /// Wraps a NumSchmField of type AUTOGEN
    /// </summary>
    public class AutogenNumSchmField : INumSchmField
    {
        private readonly AutogenField _numSchmField;

        /// <summary>
        /// Expects an AutogenField. With any other type the cast yields null, and every property
        /// then fails on access.
        /// </summary>
        public AutogenNumSchmField(NumSchmField numSchmField)
        {
            _numSchmField = numSchmField as AutogenField;
        }

        public string Name
        {
            get { return _numSchmField.Name; }
        }

        public FieldType FieldTyp
        {
            get { return _numSchmField.FieldTyp; }
        }

        /// <summary>
        /// Length AUTOGEN field
        /// </summary>
        public int Len
        {
            get { return _numSchmField.Len; }
        }

        /// <summary>
        /// Placeholder of the field's length made of "#" characters
        /// </summary>
        public string Value
        {
            // One '#' per character of length, e.g. Len 4 gives "####". The setter ignores input.
            get { return new string('#', _numSchmField.Len); }
            set { }
        }
    }
}
