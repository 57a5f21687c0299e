using Autodesk.Connectivity.WebServices;

namespace dataStandard.UI.NumberingScheme
{
    public class AutogenNumSchmField : NumSchmFieldBase<AutogenField>
    {
        public AutogenNumSchmField(NumSchmField numSchmField)
            : base(numSchmField)
        {
        }

        public int Len
        {
            get { return numSchmField.Len; }
        }

        #region Overrides of NumSchmFieldBase

        public override string Value
        {
            get { return new string('#', numSchmField.Len); }
            // The empty setter discards writes, so the UI cannot change the placeholder.
            set { }
        }

        #endregion       
    }
}
