/*
 * Exposes a numbering-scheme delimiter field's name, type and single-character value as an
 * INumSchmField.
 */
using Autodesk.Connectivity.WebServices;

namespace Common.NumberingScheme
{
    /// <summary>
    /// Wraps a NumSchmField of type DELIM
    /// </summary>
    public class DelimNumSchmField : INumSchmField
    {
        private readonly DelimField _delimField;

        public DelimNumSchmField(NumSchmField delimField)
        {
            _delimField = delimField as DelimField;
        }

        public string Name
        {
            get { return _delimField.Name; }
        }

        public FieldType FieldTyp
        {
            get { return _delimField.FieldTyp; }
        }

        /// <summary>
        /// The delimiter value
        /// </summary>
        public string Value
        {
            // Wraps the one delimiter character in a string, e.g. '-' becomes "-"; the setter
            // below discards assigned values.
            get { return new string(new[] { _delimField.DelimVal }); }
            set { }
        }
    }
}
