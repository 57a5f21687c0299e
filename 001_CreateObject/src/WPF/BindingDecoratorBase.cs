/*
 * Every property forwards to one Binding object held by the extension. Attributes written on the
 * extension in XAML therefore configure that binding, and ProvideValue returns the binding's own
 * result. The target ends up bound exactly as if a plain Binding with those settings had been
 * written.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace CreateObject.WPF
{
    /// <summary>
    /// A markup extension that stands for a Binding: subclasses preset the binding's settings, and
    /// the target gets the binding itself.
    /// </summary>
    public abstract class BindingDecoratorBase : MarkupExtension
    {
        /// <summary>
        /// Each extension instance owns its own binding. A subclass can preset values on it that
        /// XAML attributes may still override.
        /// </summary>
        private readonly Binding _binding = new Binding();

        public PropertyPath Path
        {
            get { return _binding.Path; }
            set { _binding.Path = value; }
        }

        public object TargetNullValue
        {
            get { return _binding.TargetNullValue; }
            set { _binding.TargetNullValue = value; }
        }

        public UpdateSourceTrigger UpdateSourceTrigger
        {
            get { return _binding.UpdateSourceTrigger; }
            set { _binding.UpdateSourceTrigger = value; }
        }

        public bool ValidatesOnDataErrors
        {
            get { return _binding.ValidatesOnDataErrors; }
            set { _binding.ValidatesOnDataErrors = value; }
        }

        public bool ValidatesOnExceptions
        {
            get { return _binding.ValidatesOnExceptions; }
            set { _binding.ValidatesOnExceptions = value; }
        }

        public CultureInfo ConverterCulture
        {
            get { return _binding.ConverterCulture; }
            set { _binding.ConverterCulture = value; }
        }

        /// <summary>
        /// The settings must be in place before this call. Once WPF has used a binding, changing it
        /// afterwards throws.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _binding.ProvideValue(serviceProvider);
        }
    }
}
