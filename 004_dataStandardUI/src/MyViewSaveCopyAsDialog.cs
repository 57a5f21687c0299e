/*
 * Builds the save-copy-as dialog by loading dynamic properties from an XML file in the configured
 * views directory. It wraps them in a SaveCopyAsViewModel together with the two public delegate
 * properties, then shows the window modally and returns true only when the dialog result is true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Windows;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI.ViewModel;

namespace dataStandard.UI
{

    public class MyViewSaveCopyAsDialog : MyViewDialog
    {
        public MyViewSaveCopyAsDialog(IVdsConfigurationManager vdsConfigurationManager) : base(vdsConfigurationManager)
        {
        }
        protected override PsViewModel GetViewModel(IList<IDocumentInformation> documentInfo, Dictionary<string, string> uiStringsXml, IVaultServices vaultServices)
        {
            var settings = new dataStandard.UI.Properties.Settings();
            // The views directory goes through ExtensionHelpers.SubstitutedPathName before the
            // DynamicPropertiesXml file name is appended.
            var dsxLoader = new DsXmlLoader(Path.Combine(ExtensionHelpers.SubstitutedPathName(settings.ViewsDirectory), settings.DynamicPropertiesXml));
            var dynamicProperties = new DynamicProperties(dsxLoader);
            // The delegates are read at construction, so ShowOptionsDialog and
            // HasSaveCopyAsOptionsDialog must be assigned before this runs, otherwise null is
            // passed.
            var viewModel = new SaveCopyAsViewModel(
                    documentInfo,
                    uiStringsXml,
                    dynamicProperties,
                    vaultServices, this.ShowOptionsDialog, this.HasSaveCopyAsOptionsDialog);

            return viewModel;
        }

        public override string GetXamlFileName()
        {
            return VdsConfigurationManager.GetSaveCopyAsFullFileName();
        }

        protected override bool CommonShowDialog(object viewModel)
        {
            var window = CreateMyViewWindow(viewModel);

            window.Closed += DsWindow_Closed;
            // The window is assigned as the prompt parent before it opens.
            PromptManager.ParentWindow = window;
          
            // ShowDialog blocks until the window closes, so DsWindow_Closed has already run when
            // the result is read.
            window.ShowDialog();

            // If the user close the window without clicking the ok button, we deem it a Cancel.
            var retVal = window.DialogResult.HasValue && window.DialogResult.Value;
            return retVal;
        }
        void DsWindow_Closed(object sender, EventArgs e)
        {
            // switch the data context so if events are wired to data context have the opportunity to cleanup.
            View.DSWindow dswindow = (View.DSWindow)sender;
            dswindow.DataContext = null;
        }

        public Action<object> ShowOptionsDialog { get; set; }
        public Predicate<object> HasSaveCopyAsOptionsDialog { get; set; }

    }
}
