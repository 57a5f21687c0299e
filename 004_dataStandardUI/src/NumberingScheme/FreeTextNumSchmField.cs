/*
 * Backs the editable free-text part of a numbering scheme. Value starts at the scheme default.
 * Bindings ask the IDataErrorInfo indexer for errors, and it checks the value for emptiness, then
 * minimum length, then characters that are invalid in file names. Messages come from the shared UI
 * string table, with built-in English fallbacks. Each check sets IsValid, which raises a
 * property-change notification.
 */
using Autodesk.Connectivity.WebServices;
using System.IO;
using dataStandard.UI.Localization;
using System.ComponentModel;

namespace dataStandard.UI.NumberingScheme
{
    public class FreeTextNumSchmField : NumSchmFieldBase<FreeTxtField>, IDataErrorInfo
    {
        public FreeTextNumSchmField(NumSchmField numSchmField)
            : base(numSchmField)
        {
            if (this.numSchmField != null)
            {
                // Seeding Value with the default means the first validation judges the default
                // before the user types anything.
                Value = this.numSchmField.DfltVal;                
            }
        }

        // ReSharper disable once UnusedMember.Global
        // It is used in UI
        public int MinLength
        {
            get { return numSchmField.MinLen; }
        }

        private bool _isValid;

        // ReSharper disable once UnusedMember.Global
        // It is used in UI
        public string DefaultValue
        {
            get { return numSchmField.DfltVal; }
        }

        // ReSharper disable once UnusedMember.Global
        // It is used in UI
        public int Length
        {
            // Length exposes the scheme's maximum length.
            get { return numSchmField.MaxLen; }
        }

         #region Overrides of NumSchmFieldBase

        public override string Value { get; set; }        
   
        /// <summary>
        /// IDataErrorInfo's per-property hook: an empty string means no error, and every property
        /// other than "Value" always gets one.
        /// </summary>
        public string this[string columnName]
        {
            get { return Validate(columnName); }
        }


        private string Validate(string properyName)
        {
            var validationString = string.Empty;
            var uiStrings = UILocalizationBuilder.Instance.UIlocalization;
            if (properyName != "Value")
                return validationString;

            // Checks stop at the first failure. For example, with MinLength 3 and Value "ab", the
            // value is not empty, so the length check fails and returns "Minimum Length of 3
            // characters required".
            if (string.IsNullOrEmpty(Value))
            {
                // When the string table was never loaded the lookup is skipped; a missing or empty
                // entry falls back to the English text below.
                uiStrings?.UIString.TryGetValue("VAL1", out validationString);
                if (string.IsNullOrEmpty(validationString))
                {
                    validationString = "Field should not be empty";
                }
                IsValid = false;
                return validationString;
            }
            if (Value.Length < MinLength)
            {
                uiStrings?.UIString.TryGetValue("VAL3", out validationString);
                if (string.IsNullOrEmpty(validationString))
                {
                    validationString = "Minimum Length of {0} characters required";
                }
                // A localized VAL3 text must use only the {0} placeholder, because string.Format
                // throws on an index that has no argument.
                validationString = string.Format(validationString,  MinLength);
                IsValid = false;
                return validationString;
            }
            // Any character in the platform's invalid file-name set fails the value; for example,
            // "a/b" fails on '/'.
            if (Value.IndexOfAny(Path.GetInvalidFileNameChars()) > -1)
            {
                uiStrings?.UIString.TryGetValue("VAL15", out validationString);
                if (string.IsNullOrEmpty(validationString))
                {
                    validationString =
                        "The field cannot contain any of the following charactors \"/?<>\\;*|";
                }

                IsValid = false;
                return validationString;
            }
            // Passing every check returns the empty string, which clears the error shown by the
            // binding.
            IsValid = true;
            return validationString;
        }

        public string Error { get; private set; }

        public override bool IsValid
        {
            get { return _isValid; }
            // Raises the notification on every assignment, even when the value is unchanged.
            protected set
            {
                _isValid = value;
                OnPropertyChanged("IsValid");
            }
        }
        #endregion  
    }
}
