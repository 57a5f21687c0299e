/*
 * Wraps a predefined-list numbering-scheme field. It keeps a selectable Value initialized to the
 * field's default and lists the allowed codes.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;

namespace Common.NumberingScheme
{
    /// <summary>
    /// Wraps a NumSchmField of type PREDEFLIST
    /// </summary>
    public class PredefinedListNumSchmField : INumSchmField
    {
        private readonly PredefListField _predefListField;

        public PredefinedListNumSchmField(NumSchmField predefListField)
        {
            _predefListField = predefListField as PredefListField;
            if (_predefListField != null)
            {
                // Value starts as the default code and can then be set to any string; nothing
                // checks it against Items.
                Value = _predefListField.DfltVal;
            }
        }

        public string Name
        {
            get { return _predefListField.Name; }
        }

        public FieldType FieldTyp
        {
            get { return _predefListField.FieldTyp; }
        }

        public string Value { get; set; }

        public List<string> Items
        {
            get
            {
                // Builds a new list of codes from CodeArray on each access.
                return _predefListField.CodeArray.Select(codeWord => codeWord.Code).ToList();
            }
        }
    }
}
