/*
 * Shows the fields of a numbering scheme and reports whether they are all valid. Setting Scheme
 * runs SchemChangedCallback, which raises the ValueChanged routed event, and the control's own
 * handler reacts to it. That handler reloads the view model's fields from NumSchmService, attaches
 * the view model to the host's DataContext, and puts a fresh observer on each field's IsValid.
 * IsValid and NumSchmFieldsEmpty are recomputed on every scheme change, and IsValid is also
 * recomputed whenever any single field's IsValid changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Autodesk.Connectivity.WebServices;
using dataStandard.UI.NumberingScheme;
using dataStandard.UI.ViewModel;

namespace dataStandard.UI.View
{
    public partial class DSNumSchemeCtrl : UserControl
    {
        public static readonly DependencyProperty IsValidProperty =
             DependencyProperty.Register("IsValid",
                                         typeof(bool),
                                         typeof(DSNumSchemeCtrl),
                                         new PropertyMetadata(true));

        /// <summary>
        /// Defaults to true and becomes false only after a scheme loads with at least one field.
        /// </summary>
        public static readonly DependencyProperty NumSchmFieldsEmptyProperty =
            DependencyProperty.Register("NumSchmFieldsEmpty",
                                        typeof(bool),
                                        typeof(DSNumSchemeCtrl),
                                        new PropertyMetadata(true));

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            private set { SetValue(IsValidProperty, value); }
        }

        public bool NumSchmFieldsEmpty
        {
            get => (bool)GetValue(NumSchmFieldsEmptyProperty);
            set => SetValue(NumSchmFieldsEmptyProperty, value);
        } 


        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly NumSchmService _numSchmService;
        private readonly List<PropertyObserver<INumSchmField>> _observerList;
        private readonly DSNumSchemeCtrlViewModel _dsNumSchemeCtrlViewModel;


        /// <summary>
        /// The control subscribes to its own ValueChanged event, so a change to Scheme leads back
        /// to DSNumSchemeCtrl_ValueChanged.
        /// </summary>
        public DSNumSchemeCtrl()
        {
            InitializeComponent();
            _numSchmService = new NumSchmService();
            ValueChanged += DSNumSchemeCtrl_ValueChanged;

            _dsNumSchemeCtrlViewModel = new DSNumSchemeCtrlViewModel();
            // Only LayoutRoot gets the private view model, so inner bindings resolve against it
            // while the control's own DataContext stays inherited from the host.
            LayoutRoot.DataContext = _dsNumSchemeCtrlViewModel;

            _observerList = new List<PropertyObserver<INumSchmField>>();
        }

        /// <summary>
        /// NumSchmFieldsEmpty is reset first, so an exception partway through leaves it true. The
        /// catch does not touch IsValid, so IsValid keeps its previous value. The host DataContext
        /// is reached through dynamic, so a host without a NumSchemeCtrlViewModel property makes
        /// this throw into the catch.
        /// </summary>
        private void DSNumSchemeCtrl_ValueChanged(object sender, RoutedPropertyChangedEventArgs<NumSchm> e)
        {
            try
            {
                NumSchmFieldsEmpty = true;
                ((dynamic)DataContext).NumSchemeCtrlViewModel = _dsNumSchemeCtrlViewModel;
                // Observers on the old fields are detached before the collection is cleared, so
                // fields from a previous scheme no longer change IsValid.
                UnRegisterHandler();

                _dsNumSchemeCtrlViewModel.NumSchmFields.Clear();
                foreach (var item in _numSchmService.GetNumSchmFields(e.NewValue))
                {
                    _dsNumSchemeCtrlViewModel.NumSchmFields.Add(item);
                }

                _dsNumSchemeCtrlViewModel.NumberingSchemeId = e.NewValue.SchmID;
                _dsNumSchemeCtrlViewModel.GeneratedNumberProperty = this.GeneratedNumberProperty;

                // For example, a scheme with three fields sets this to false, while a scheme with
                // none leaves it true.
                if(_dsNumSchemeCtrlViewModel.NumSchmFields.Count > 0) NumSchmFieldsEmpty = false;

                RegisterHandler();
                // All over an empty collection yields true, so a scheme without fields counts as
                // valid.
                IsValid = _dsNumSchemeCtrlViewModel.NumSchmFields.All(f => f.IsValid);
            }
            catch (Exception ex)
            {
                log.Error("DSNumSchemeCtrl_ValueChanged:" + ex);
                NumSchmFieldsEmpty = true;
            }

        }

        /// <summary>
        /// Call this after the fields are loaded. Every call adds new observers, so calling it
        /// twice without UnRegisterHandler makes each IsValid change fire the callback twice.
        /// </summary>
        public void RegisterHandler()
        {
            foreach (var numSchmField in _dsNumSchemeCtrlViewModel.NumSchmFields)
            {
                var observer = new PropertyObserver<INumSchmField>(numSchmField)
                    .RegisterHandler(a => a.IsValid, NumSchemeIsValidChanged);
                _observerList.Add(observer);
            }
        }

        public void UnRegisterHandler()
        {
            foreach (var observer in _observerList)
            {
                observer.UnregisterHandler(a => a.IsValid);
            }
            _observerList.Clear();
        }

        public void NumSchemeIsValidChanged(INumSchmField field)
        {
            IsValid = _dsNumSchemeCtrlViewModel.NumSchmFields.All(f => f.IsValid);
        }


        /// <summary>
        /// Values that are not a NumSchm, including null, are logged and dropped. ValueChanged
        /// therefore only fires with a non-null NewValue, and the handler relies on that when it
        /// reads SchmID.
        /// </summary>
        private static void SchemChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            if (!(args.NewValue is NumSchm))
            {
                log.Error("Invalid numschm value. Only object of Type NumSchm are accepted as value.");
                return;
            }

            var schemeControl = (DSNumSchemeCtrl)d;

            var arg = new RoutedPropertyChangedEventArgs<NumSchm>(
                (NumSchm)args.OldValue,
                (NumSchm)args.NewValue,
                ValueChangedEvent);

            schemeControl.OnValueChanged(arg);
        }

        /// <summary>
        /// Direct routing raises the event only on this control; it does not bubble to its parents.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged",
            RoutingStrategy.Direct,
            typeof(RoutedPropertyChangedEventHandler<NumSchm>),
            typeof(DSNumSchemeCtrl));

        private void OnValueChanged(RoutedPropertyChangedEventArgs<NumSchm> routedPropertyChangedEventArgs)
        {
            RaiseEvent(routedPropertyChangedEventArgs);
        }

        public event RoutedPropertyChangedEventHandler<NumSchm> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        public static readonly DependencyProperty SchemeProperty =
            DependencyProperty.Register(
                "Scheme",
                typeof(NumSchm),
                typeof(DSNumSchemeCtrl),
                new PropertyMetadata(
                    null, 
                    SchemChangedCallback));
        

        public NumSchm Scheme
        {
            get => (NumSchm)GetValue(SchemeProperty);
            set => SetValue(SchemeProperty, value);

        }

        /// <summary>
        /// This value is copied into the view model only on a scheme change, so set it before
        /// Scheme. A later change to it does not reach the view model until the next scheme change.
        /// </summary>
        public string GeneratedNumberProperty { get; set; }
	}


    // a class which converts from boolean values to the other way around
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InverseBoolConverter : IValueConverter
    {
        /// <summary>
        /// The value must be a bool, or the cast throws. ConvertBack applies the same negation, so
        /// a two-way binding round-trips.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var b = (bool)value;
            return (!b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var b = (bool)value;
            return (!b);
        }
    }
}
