/*
 * A property whose value is read either from a supplied function, which is called fresh on each
 * read, or from the temporary value held by AutoCadProperty. Name and DispName both return the
 * constructor name. Save does nothing.
 */
using System;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI.Localization;

namespace dataStandard.ACadAddIn.AutoCadProperties
{
    class DataStandardSystemProperty:AutoCadProperty
    {
        private readonly string _name;
        private readonly Func<object> _func;

        public DataStandardSystemProperty(string name, object value,IUIlocalization uIlocalization,Func<object> func) :
            base(-1, null, value, name, null, null, uIlocalization,TypeCode.Empty)
        {
            // The name is required because it serves as both Name and DispName.
            if(string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            _name = name;
            _func = func;
        }
        public override void Save()
        {
        }
        public override string DispName
        {
            get
            {
                return _name;
            }
        }

        public override string Name
        {
            get
            {
                return _name;
            }
        }

        public override object Value
        {
            // With a function, each read calls it, so the result reflects the current state rather
            // than the value given at construction.
            get { return _func==null?base.Value:_func.Invoke(); }
            set {
                // Writes are ignored when a function supplies the value, and null writes are
                // always ignored, so this path can't clear the stored value.
                if(_func==null && value!=null)
                {
                    _tempValue = value;
                }
            }
        }
    }
}
