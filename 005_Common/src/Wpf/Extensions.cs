/*
 * Lazily walks the WPF visual tree depth-first and yields every descendant of type T in pre-order.
 * A null root yields nothing.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;

namespace Common.Wpf
{
    public static class Extensions
    {
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    var child = VisualTreeHelper.GetChild(depObj, i);
                    // A matching child is yielded and is still searched, so a T nested inside
                    // another T also comes out. The match comes before its own descendants.
                    if ((child != null) && (child is T))
                    {
                        yield return (T) child;
                    }

                    foreach (var childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }
    }
}
