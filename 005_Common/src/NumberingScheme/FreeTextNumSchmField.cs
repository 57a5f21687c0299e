/*
 * Wraps a free-text numbering-scheme field. It holds a user-editable Value seeded with the field's
 * default and exposes the field's minimum and maximum lengths. Through IDataErrorInfo, it reports
 * an error for Value when Value is null or shorter than the minimum length.
 */
using System;
using System.ComponentModel;
using Autodesk.Connectivity.WebServices;

namespace Common.NumberingScheme
{
    /// <summary>
    /// Wraps a NumSchmField of type FREETXT
    /// </summary>
    public class FreeTextNumSchmField : INumSchmField, IDataErrorInfo
    {
        private readonly FreeTxtField _freeTxtField;

        public FreeTextNumSchmField(NumSchmField freeTxtField)
        {
            _freeTxtField = freeTxtField as FreeTxtField;
            if (_freeTxtField != null)
            {
                // Seeds the editable value with the field's default; if the cast failed, Value
                // stays null.
                Value = _freeTxtField.DfltVal;
            }
        }

        public string Name
        {
            get { return _freeTxtField.Name; }
        }

        public FieldType FieldTyp
        {
            get { return _freeTxtField.FieldTyp; }
        }

        public int MinLength
        {
            get
            {
                return _freeTxtField.MinLen;
            }
        }

        public string DefaultValue
        {
            get { return _freeTxtField.DfltVal; }
        }

        /// <summary>
        /// Maximum length of the field, exposed under the name Length.
        /// </summary>
        public int Length
        {
            get { return _freeTxtField.MaxLen; }
        }

        /// <summary>
        /// The free text value of this FreeTxtField
        /// </summary>
        public string Value { get; set; }

        public string this[string columnName]
        {
            get { return Validate(columnName); }
        }

        /// <summary>
        /// Only "Value" is checked, and any other name or null yields an empty string, which means
        /// no error. Example: MinLength 3 and Value "ab" give "Too less. Must be minimum 3".
        /// </summary>
        private string Validate(string properyName)
        {
            var errorMessage = String.Empty;
            if (properyName != null)
            {
                if (properyName == "Value")
                {
                    var lengthToLess = String.Format("Must be minimum {0}", MinLength);
                    if (Value == null || Value.Length < MinLength)
                        errorMessage = "Too less. " + lengthToLess;
                }
            }
            return errorMessage;
        }

        public string Error
        {
            get;
            private set;
        }
    }
}
