/*
 * Declares an attached string property stored on dependency objects, read and written through
 * GetTabTitle and SetTabTitle. For a UserControl, it includes handlers that defer work until the
 * control has loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace Common.Wpf
{
    public static class TabTitleBehavior
    {

        /// <summary>
        /// Registered with no metadata, so it has no default value and no change callback; an unset
        /// value reads as null.
        /// </summary>
        public static readonly DependencyProperty TabTitleProperty =
            DependencyProperty.RegisterAttached("TabTitleProperty", typeof(string), typeof(UserControl));

        public static string GetTabTitle(DependencyObject element)
        {
            return (string)element.GetValue(TabTitleProperty);
        }

        public static void SetTabTitle(DependencyObject element, string value)
        {
            element.SetValue(TabTitleProperty, value);
        }

        /// <summary>
        /// Only a UserControl that has not loaded yet is affected: setTitle is attached to its
        /// Loaded event. Other objects and already-loaded controls are left as they are.
        /// </summary>
        private static void WindowTitlePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var userControl = d as UserControl;
            if (userControl != null)
            {
                if (!userControl.IsLoaded)
                {
                    userControl.Loaded += setTitle;
                    return;
                }
            }

        }

        private static void setTitle(object sender, RoutedEventArgs e)
        {
            var uc = sender as UserControl;
            if (uc != null)
            {
                // Unsubscribes itself, so it runs at most once for each subscription.
                uc.Loaded -= setTitle;
            }
        }

    }
}
