/*
 * Themed WPF window base that gives the view two commands for closing with a dialog result:
 * CloseWindowCommand returns true and CancelWindowCommand returns false. Refresh asks a
 * PsViewModel DataContext to raise change notifications for every property.
 */
using System.Windows;
using System.Windows.Input;
using Autodesk.DataManagement.Client.Framework.Forms.Controls.WPF;
using dataStandard.UI.ViewModel;

namespace dataStandard.UI.View
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DSWindow: ThemedWPFWindow
	{
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ICommand _CloseWindowCommand;
		private readonly ICommand _CancelWindowCommand;

        public DSWindow()
        {
			_CloseWindowCommand = new RelayCommand(a =>
			{
				// Setting DialogResult is only allowed on a window opened with ShowDialog, and the
				// value set here is what ShowDialog returns to the caller.
				DialogResult = true;
                Close();
			});

			_CancelWindowCommand = new RelayCommand(a =>
			{
				DialogResult = false;
				this.Close();
			});
        }

        public ICommand CloseWindowCommand
        {
            get => _CloseWindowCommand;
        }

        public ICommand CancelWindowCommand
        {
            get => _CancelWindowCommand;
        }

        public void Refresh()
        {
            // Refresh does nothing when the DataContext is not a PsViewModel.
            var vm = DataContext as PsViewModel;
            vm?.NotifyAllPropertiesChanged();
        }
    }

}
