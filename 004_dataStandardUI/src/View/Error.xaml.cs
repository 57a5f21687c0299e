using System.Windows;
using System.Windows.Media.Imaging;


namespace dataStandard.UI.View
{
    /// <summary>
    /// Interaction logic for Error.xaml
    /// </summary>
    public partial class Error
    {
        public Error()
        {
            InitializeComponent();
            // The system error icon, at its own size, becomes the dialog image.
            var icon = System.Drawing.SystemIcons.Error;
            var bitmap = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(icon.Handle,
                System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromWidthAndHeight(icon.Width, icon.Height));
            this.icon.Source = bitmap;
        }

        /// <summary>
        /// Closes whichever window hosts the control, so it works both in the reporter's dialog and
        /// wherever GetErrorControl's result is placed.
        /// </summary>
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            Window window = Window.GetWindow(this);
            window.Close();
        }
    }
}
