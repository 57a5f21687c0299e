/*
 * Handles a save of several documents at once: one dialog covers all of them, and each document is
 * then renamed, numbered and saved. InitializeHandlerAndProperties builds a handler and a property
 * collection for every entry in _documentAndInterests and stores them as DocumentInformation.
 * ShouldSkipMyView lets the dialog run only at kBefore timing. Afterwards, DoPostMyViewStuff
 * processes each entry in turn and then asks the check-in caller to check in later.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows.Markup;
using dataStandard.Interfaces.Interfaces;
using dataStandard.InvAddIn.InventorHelpers;
using dataStandard.InvAddIn.VaultHelpers;
using dataStandard.UI;
using dataStandard.UI.Localization;
using dataStandard.UI.NumberingScheme;
using dataStandard.UI.ViewModel;
using Inventor;
using System.Linq;
using log4net;
using Path = System.IO.Path;

namespace dataStandard.InvAddIn.EventHandlers
{
    internal class MyViewCallerSaveMulti : MyViewCallerBaseMulti
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public MyViewCallerSaveMulti(Inventor.Application inventorApplication, List<Document> alreadyShownDocuments, ICheckInCaller checkInCaller,
            IMyViewDialog myViewDialog, IUIlocalization uIlocalization)
            : base(inventorApplication, alreadyShownDocuments, checkInCaller, myViewDialog, uIlocalization)
        {

        }

        protected override void DoPostMyViewStuff()
        {
            // Entries are processed one at a time, so a number is generated separately for each
            // document.
            foreach (var item in _documentInformations)
            {
                DoPostMyView(item);
            }
            _checkInCaller.CheckInLater(true);
        }

        private void DoPostMyView(IDocumentInformation documentInformation)
        {
            var pathAndFileNameHandler = documentInformation.Handler;
            var doc = documentInformation.Document;
            var properties = documentInformation.Properties;
            
            var mainViewModel = _myViewDialog.ViewModel as MultiSelectViewModel;
            if (mainViewModel != null)
            {
                if (!mainViewModel.EditMode)
                {
                    // Numbers are generated only outside edit mode, so documents being edited keep
                    // their existing numbers.
                    GenerateNumbers(mainViewModel, properties);
                }
                mainViewModel.ExecutePostCloseDialogFunction(documentInformation);
            }

            var directory = Path.GetDirectoryName(pathAndFileNameHandler.FullFileName);
            if (!string.IsNullOrEmpty(directory))
            {
                // The target folder is created before the document is renamed into it;
                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(directory);
            }
            // The comparison ignores case, so a name that differs only in case is left as it is.
            if (!string.Equals(doc.FullFileName, pathAndFileNameHandler.FullFileName, StringComparison.OrdinalIgnoreCase))
            {
                doc.FullFileName = pathAndFileNameHandler.FullFileName;
            }

            if (_alreadyShownDocuments.Contains((Document) doc))
            {
                _alreadyShownDocuments.Remove((Document) doc);
            }

            CorrectFrameMemberPartNumbers(properties, pathAndFileNameHandler.FileNameNoExtension);

            // Properties are saved after the part number correction so that it reaches the
            // document; the document is updated after that.
            properties.Save();
            doc.Update();
        }

        protected override bool ShouldSkipMyView()
        {
            if (SkipForNotExistingXamlFile())
            {
                return true;
            }

            if (_timing != EventTimingEnum.kBefore)
            {
                return true;
            }

            return false;
        }

        protected override bool DetermineInitialPath()
        {
            return true;
        }

        protected override bool InitializeHandlerAndProperties()
        {
            _documentInformations = new List<IDocumentInformation>();
            foreach (var item in _documentAndInterests)
            {
                var doc = item.Document;
                var handler = new InventorPathAndFileNameHandler(_inventorApplication, doc, InventorPropertyDefinitionInformation.Instance,
                                                doc.FullFileName, false, false, false, true);
                var properties = new InventorProperties(doc, InventorPropertyDefinitionInformation.Instance, handler, UIlocalization, false, false);
                // Handler and properties refer to each other, so the link is set after both are
                // built.
                handler.PropertyCollection = properties;
                _documentInformations.Add(new DocumentInformation(handler, properties, doc, item.Interest));
            }
            return true;
        }
        
        private void GenerateNumbers(MultiSelectViewModel multiSelectViewModel, IPropertyCollection inventorProperties)
        {
            try
            {
                var numSchCtrl = multiSelectViewModel.NumSchemeCtrlViewModel;
                // With no scheme control or no scheme fields, no number is produced and no error
                // is logged.
                if (numSchCtrl == null || !numSchCtrl.NumSchmFields.Any())
                {
                    return;
                }

                var numberGenerator = new VaultNumberGenerator(multiSelectViewModel.VaultServices, numSchCtrl);
                var generatedNumber = numberGenerator.GenerateFileNumber();

                // An empty generated number leaves the property unchanged. A configured property
                // missing from this document is logged and skipped.
                if (!string.IsNullOrEmpty(generatedNumber))
                {
                    var generatedNumberProperty = inventorProperties.Properties.FirstOrDefault(a => a.Name.Equals(numSchCtrl.GeneratedNumberProperty));

                    if (generatedNumberProperty == null)
                    {
                        log.Error(numSchCtrl.GeneratedNumberProperty + " does not exists. Please add it in the configuration file");
                        return;
                    }
                    generatedNumberProperty.Value = generatedNumber;
                }
            }
            catch (Exception e)
            {
                // Errors are logged by message only, and the save goes on without a number.
                log.ErrorFormat("Error in GenerateNumbers(): {0}", e.Message);
            }
        }

        private void CorrectFrameMemberPartNumbers(IPropertyCollection inventorProperties, string filename)
        {
            try
            {
                var prop = inventorProperties.Properties.FirstOrDefault(a => !((InventorProperty)a).IsCustomProperty && a.Name.Equals("Part Number"));
                // A built-in Part Number starting with _DS_FGM_ is replaced by the file name
                // without extension, e.g. "Frame1" for Frame1.ipt. A null value throws inside the
                // try and is only logged.
                if (prop != null && prop.Value.ToString().StartsWith("_DS_FGM_"))
                {
                    prop.Value = filename;
                }
            }
            catch (Exception e)
            {
                log.ErrorFormat("Error in CorrectFrameMemberPartNumbers(): {0}", e.Message);
            }
        }
    }
}
