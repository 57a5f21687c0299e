/*
 * Drives one pass of a document-information dialog for a batch of Inventor documents and turns the
 * result into an Inventor event handling code. Execute stores the event timing and the documents,
 * then TryExecute runs a fixed sequence: the derived skip check, the derived initial path step,
 * loading Vault security info, the derived handler and property setup, and finally the dialog.
 * Derived classes plug in through the four abstract steps and share the protected fields. Any
 * exception in the sequence is logged and reported as not handled.
 */
using dataStandard.UI;
using Inventor;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using DsInterfaces = dataStandard.Interfaces.Interfaces;
using UILocalization = dataStandard.UI.Localization;

namespace dataStandard.InvAddIn.EventHandlers
{
    internal abstract class MyViewCallerBaseMulti
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
              
        private readonly UILocalization.IUIlocalization _uIlocalization;

        private IFile _file;

        /// <summary>
        /// Assigned in both branches of InitializeVaultInfo, so it is set whenever ShowMyView runs.
        /// </summary>
        private DsInterfaces.IVaultSecurityInfo securityInfo;

        protected readonly Application _inventorApplication;
        protected readonly List<Document> _alreadyShownDocuments;
        protected readonly VaultHelpers.ICheckInCaller _checkInCaller;

        protected DsInterfaces.IMyViewDialog _myViewDialog;

        protected IList<InventorHelpers.DocumentAndInterest> _documentAndInterests;

        /// <summary>
        /// Passed to the dialog in ShowMyView but never assigned in this class, so a derived step
        /// has to fill it before the dialog is shown.
        /// </summary>
        protected IList<DsInterfaces.IDocumentInformation> _documentInformations;

        /// <summary>
        /// Set by Execute before any derived step runs, so the abstract steps can read the current
        /// event timing.
        /// </summary>
        protected EventTimingEnum _timing;

        internal UILocalization.IUIlocalization UIlocalization => _uIlocalization;

        internal IFile File
        {
            get => _file;
            set => _file = value;
        }

        internal MyViewCallerBaseMulti(Application inventorApplication,
                                           List<Document> alreadyShownDocuments,
                                           VaultHelpers.ICheckInCaller checkInCaller,
                                           DsInterfaces.IMyViewDialog myViewDialog,
                                           UILocalization.IUIlocalization uIlocalization)
        {
            _inventorApplication = inventorApplication;
            _alreadyShownDocuments = alreadyShownDocuments;
            _checkInCaller = checkInCaller;
            _myViewDialog = myViewDialog;
            _uIlocalization = uIlocalization;
            // Default file helper; the File setter allows it to be replaced after construction.
            _file = new FileImpl();
        }

        public HandlingCodeEnum Execute(IList<InventorHelpers.DocumentAndInterest> documentAndInterests, EventTimingEnum timing)
        {
            _timing = timing;
            _documentAndInterests = documentAndInterests;

            // Any exception from the steps or the dialog is logged and mapped to kEventNotHandled
            // instead of reaching Inventor.
            try
            {
                return TryExecute();
            }
            catch (Exception ex)
            {
                log.Error("Exception when calling myView", ex);
                return HandlingCodeEnum.kEventNotHandled;
            }
        }

        private HandlingCodeEnum TryExecute()
        {
            // Order matters: a skip yields kEventNotHandled, a false from either setup step yields
            // kEventHandled without showing the dialog, and Vault info is fetched only after the
            // initial path step succeeds.
            if (ShouldSkipMyView())
            {
                return HandlingCodeEnum.kEventNotHandled;
            }

            if (!DetermineInitialPath())
            {
                return HandlingCodeEnum.kEventHandled;
            }

            InitializeVaultInfo();

            if (!InitializeHandlerAndProperties())
            {
                return HandlingCodeEnum.kEventHandled;
            }

            return ShowMyView();
        }

        /// <summary>
        /// Helper for derived classes: asks the file helper whether the dialog's XAML file name
        /// should be skipped as not existing.
        /// </summary>
        protected bool SkipForNotExistingXamlFile()
        {
            return File.SkipForNotExistingFile(_myViewDialog.GetXamlFileName());
        }

        private void InitializeVaultInfo()
        {
            try
            {
                var proxy = new VaultHelpers.EDMSecurityProxy();
                securityInfo = proxy.SecurityInfo;
            }
            catch (Exception ex)
            {
                log.Error($"exception while generating EDMSecurityProxy", ex);
                // If the security proxy cannot be created, placeholder info with UserID -1 is used
                // so the dialog can still be shown.
                securityInfo = new DsInterfaces.VaultSecurityInfo
                {
                    RemoteHost = "",
                    Ticket = "",
                    Vault = "",
                    UserID = -1
                };
            }
        }

        private HandlingCodeEnum ShowMyView()
        {
            HandlingCodeEnum returnValue;
            // A missing localization gives an empty dictionary instead of null. A true dialog
            // result runs the derived post step and returns kEventHandled, while false maps to
            // kEventCanceled.
            if (_myViewDialog.ShowMyView(_documentInformations, securityInfo, _inventorApplication, null, this._uIlocalization?.UIString ?? new Dictionary<string, string>()))
            {
                DoPostMyViewStuff();
                returnValue = HandlingCodeEnum.kEventHandled;
            }
            else
            {
                returnValue = HandlingCodeEnum.kEventCanceled;
            }

            // Runs after both branches, so the multi-select view model is cleaned up whether the
            // dialog was confirmed or canceled.
            if (_myViewDialog.ViewModel is UI.ViewModel.MultiSelectViewModel multiSelectViewModel)
            {
                multiSelectViewModel.CleanUp();
            }

            return returnValue;
        }
        /// <summary>
        /// Derived hooks are called in TryExecute order: ShouldSkipMyView, DetermineInitialPath,
        /// InitializeHandlerAndProperties, and DoPostMyViewStuff only after the dialog returns
        /// true.
        /// </summary>
        protected abstract void DoPostMyViewStuff();

        protected abstract bool ShouldSkipMyView();

        protected abstract bool DetermineInitialPath();

        protected abstract bool InitializeHandlerAndProperties();
    }
}
