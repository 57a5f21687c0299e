/*
 * Extends the main view model with a ShowOptionsDialog command whose action and availability test
 * are both supplied by the caller. The host therefore decides whether a save-as options dialog
 * exists and what showing it does. The other constructor arguments go unchanged to the base class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI;

namespace dataStandard.UI.ViewModel
{
   public class SaveCopyAsViewModel : MainViewModel
   {
      private readonly RelayCommand _showOptionsDialogCommand;

      public SaveCopyAsViewModel(IList<IDocumentInformation> documentInfo, Dictionary<string, string> uiStringsXml, IDynamicProperties dynamicProperties, IVaultServices vaultServices,
         Action<object> showOptionsDialogAction, Predicate<object> hasSaveAsOptionsDialog) :
         base(documentInfo, uiStringsXml, dynamicProperties, vaultServices)
      {
         // Both delegates are held only by the command, and the view model keeps no other
         // reference to them.
         _showOptionsDialogCommand = new RelayCommand(showOptionsDialogAction, hasSaveAsOptionsDialog);
      }

      public ICommand ShowOptionsDialog => _showOptionsDialogCommand;
   }
}
