/*
 * Turns the name passed as the converter parameter into a WPF BitmapSource of the matching public
 * static SystemIcons property, found by reflection. The bound value is ignored, and converting
 * back throws.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace dataStandard.UI.View
{
   [ValueConversion(typeof(string), typeof(BitmapSource))]
   public class SystemIconConverter : IValueConverter
   {
      public object Convert(object value, Type type, object parameter, CultureInfo culture)
      {
         // The lookup is case-sensitive, so the parameter must spell the property name exactly,
         // for example Warning.
         Icon systemIcon = (Icon)typeof(SystemIcons).GetProperty(parameter.ToString(), BindingFlags.Static | BindingFlags.Public).GetValue(null, null);
         var bitmapSource = Imaging.CreateBitmapSourceFromHIcon(
            systemIcon.Handle,
            System.Windows.Int32Rect.Empty,
            BitmapSizeOptions.FromEmptyOptions());
         return bitmapSource;
      }

      public object ConvertBack(object value, Type type, object parameter, CultureInfo culture)
      {
         throw new System.NotSupportedException();
      }
   }
}
