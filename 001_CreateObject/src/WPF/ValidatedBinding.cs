using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CreateObject.WPF
{
    /// <summary>
    ///     Class ValidatedBinding.
    ///     event: ValidatesOnDataErrors = true, ValidatesOnExceptions = true, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, TargetNullValue = string.Empty
    /// </summary>
    public class ValidatedBinding : BindingDecoratorBase
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ValidatedBinding" /> class.
        ///     path setting: new PropertyPath(path)
        /// </summary>
        /// <param name="path">The path.</param>
        public ValidatedBinding(string path) :
            this()
        {
            // The path is applied after the defaults from the parameterless constructor.
            Path = new PropertyPath(path);
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ValidatedBinding" /> class.
        /// </summary>
        public ValidatedBinding()
        {
            // A null source value shows as empty text instead of nothing.
            TargetNullValue = string.Empty;
            // The source is written on each keystroke, so validation errors appear while typing.
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ValidatesOnDataErrors = true; // component must implement the IDataErrorInfo interface.
            ValidatesOnExceptions = true;
            // Values are converted with the user's culture instead of the element's Language.
            ConverterCulture = CultureInfo.CurrentCulture;
        }
    }
}
