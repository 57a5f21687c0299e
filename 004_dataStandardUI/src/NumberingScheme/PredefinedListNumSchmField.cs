/*
 * Backs a pick-list numbering-scheme field. Value starts at the scheme default and accepts any
 * assignment, IsValid starts true and nothing here changes it, and Items offers the scheme's code
 * words.
 */
using Autodesk.Connectivity.WebServices;
using System.Collections.Generic;
using System.Linq;

namespace dataStandard.UI.NumberingScheme
{
    public class PredefinedListNumSchmField : NumSchmFieldBase<PredefListField>
    {
        public PredefinedListNumSchmField(NumSchmField numSchmField) : base(numSchmField)
        {
            if (this.numSchmField != null)
            {
                Value = this.numSchmField.DfltVal;
            }
        }

        public override bool IsValid { get; protected set; } = true;

        public override string Value { get; set; }

        /// <summary>
        /// ToList builds a new list on every read, so callers get a fresh copy each time.
        /// </summary>
        public List<CodeWord> Items => numSchmField.CodeArray.ToList();
    }
}
