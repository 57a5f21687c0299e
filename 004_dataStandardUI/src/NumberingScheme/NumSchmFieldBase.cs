/*
 * Base for numbering-scheme field wrappers. It holds the scheme field typed as T and forwards its
 * name and type. Subclasses supply Value and raise change notifications for bindings through
 * OnPropertyChanged.
 */
using System.ComponentModel;
using Autodesk.Connectivity.WebServices;

namespace dataStandard.UI.NumberingScheme
{
    public abstract class NumSchmFieldBase<T>: INumSchmField, INotifyPropertyChanged where T : NumSchmField
    {
        protected readonly T numSchmField;

        protected NumSchmFieldBase(NumSchmField numSchmField)
        {
            // The as cast gives null when the field is not a T, and Name and FieldTyp would then
            // throw, so pass the matching subtype.
            this.numSchmField = numSchmField as T;
        }

        public abstract string Value { get; set; }
        


        public virtual string Name => numSchmField.Name;
        public virtual FieldType FieldTyp => numSchmField.FieldTyp;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Starts true, and only subclasses can change it.
        /// </summary>
        public virtual bool  IsValid { get;protected set; } = true;

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

    }
}
