/*
 * Provides the attached property ShareSelection. Setting it on a ListBox to one of a fixed set of
 * kind names joins that list to the shared selection of its IMultiSelectViewModel data context.
 * Selection changes are forwarded to the view model. When the data context first becomes such a
 * view model, the list registers itself and attaches a one-shot ListBoxInitializerEvent. That
 * handler waits for items to arrive and selects the first item if the list's kind equals the view
 * model's initial selection type.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using dataStandard.Interfaces.Interfaces;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;

namespace dataStandard.UI.ViewModel
{
    /// <summary>
    /// Derives from DependencyObject only to own the attached property, and all its members are
    /// static.
    /// </summary>
    public class SharedSelectionGroup : DependencyObject
    {
        // Using a DependencyProperty as the backing store for ShareSelection.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ShareSelectionProperty =
            DependencyProperty.RegisterAttached("ShareSelection", typeof(string),
            typeof(SharedSelectionGroup), new PropertyMetadata("", OnShareSelectionChanged));

        /// <summary>
        /// There is no matching getter, so ListBoxInitializerEvent reads the value through GetValue
        /// directly.
        /// </summary>
        public static void SetShareSelection(DependencyObject d, string use)
        {
            d.SetValue(ShareSelectionProperty, use);
        }

        public static void OnShareSelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Targets that are not ListBoxes, and names that IsSupportedValue rejects, are
            // ignored.
            if (d is ListBox list)
            {
                string value = e.NewValue as string;
                if (IsSupportedValue(value))
                {
                    list.SelectionChanged += lb_SelectionChanged;
                    list.DataContextChanged += lb_Initialized;
                }
            }
        }

        /// <summary>
        /// Runs on each DataContextChanged. It unsubscribes only once the list is registered and
        /// hooked to its items, so an unsuitable data context leaves it waiting for a later change.
        /// Registering again on a later change is harmless because the view model stores lists in a
        /// HashSet.
        /// </summary>
        static void lb_Initialized(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (!(sender is ListBox list)) return;
            if (!(list.DataContext is IMultiSelectViewModel vm)) return;

            vm.RegisterSharedSelection(list);

            if (!(list.Items is INotifyCollectionChanged items)) return;

            ListBoxInitializerEvent ev = new ListBoxInitializerEvent(list);
            items.CollectionChanged += ev.lb_CollectionChanged;
            list.DataContextChanged -= lb_Initialized;
        }

        static void lb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(sender is ListBox list)) return;
            if (!(list.DataContext is IMultiSelectViewModel vm)) return;
            // The list itself is passed on so the view model can read its SelectedItems and skip
            // it when unselecting the others.
            vm.SharedSelectionChanged( list);
        }

        static bool IsSupportedValue(string value)
        {
            // The comparisons are ordinal and case-sensitive, so "runassemblies" is rejected.
            if (string.IsNullOrEmpty(value)) return false;
            if (value.Equals("RunAssemblies")) return true;
            if (value.Equals("RouteParts")) return true;
            if (value.Equals("RunComponents")) return true;

            if (value.Equals("HarnessAssemblies")) return true;
            if (value.Equals("HarnessParts")) return true;

            if (value.Equals("DesignAcceleratorAssemblies")) return true;
            if (value.Equals("DesignAcceleratorParts")) return true;

            if (value.Equals("FrameDocuments")) return true;
            if (value.Equals("SkeletonDocuments")) return true;
            if (value.Equals("FrameMemberDocuments"))
                return true;

            return false;
        }
    }

    /// <summary>
    /// Each instance is bound to one ListBox, so the collection-change handler knows which list to
    /// act on after items arrive.
    /// </summary>
    internal class ListBoxInitializerEvent
    {
        private readonly ListBox _list;
        public ListBoxInitializerEvent(ListBox list)
        {
            _list = list;
        }

        public void lb_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (null == _list) return;
            // A change that leaves the list empty keeps the handler subscribed until items
            // actually arrive.
            if (_list.Items.Count == 0) return;
            if (!(_list.DataContext is IMultiSelectViewModel vm)) return;
            var type = _list.GetValue(SharedSelectionGroup.ShareSelectionProperty) as string;

            var initialType = vm.GetInitialSelectionType();
            // For example, a TubeAndPipe view model that starts with a run assembly returns
            // "RunAssemblies", so only the list marked RunAssemblies selects its first item. The
            // selection is deferred to ApplicationIdle, and the count is checked again because the
            // items may change in the meantime. Selecting raises SelectionChanged, which goes
            // through SharedSelectionChanged and unselects the other lists.
            if (initialType == type)
                _list.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                            new Action(() => { if (_list.Items.Count > 0) _list.SelectedItem = _list.Items[0]; }));

            // Removed after the first collection change that brings items, whether or not the kinds matched.
            if (!(_list.Items is INotifyCollectionChanged items)) return;
            items.CollectionChanged -= this.lb_CollectionChanged;
        }
        
    }
}
