/*
 * Specializes the multi-select view model for piping documents, sorted into three kinds by their
 * exact Interest string: run assemblies, route parts and run components. The constructor
 * preselects the first document of the first kind present, checked in that order, and merges its
 * properties. DoGetInitialSelectionType then reports that kind by the same name a ListBox uses for
 * ShareSelection, so the matching list selects its first item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using dataStandard.Interfaces.Interfaces;
using System.Linq;

namespace dataStandard.UI.ViewModel
{
    public class TubeAndPipeViewModel : MultiSelectViewModel
    {

        public TubeAndPipeViewModel(IList<IDocumentInformation> documentInfo,  Dictionary<string, string> uiString,IVaultServices vaultServices)  : base(documentInfo, uiString, vaultServices) 
        {
            HandleInitialSelection();
        }

        private void HandleInitialSelection()
        {
            // For example, with one "Piping Segment" document and one "Piping Hose Environment"
            // document, the hose document is chosen because route parts are checked before run
            // components. If no document matches any kind, the selection stays empty.
            if (_documentInfo.Any(a => IsRunAssemblies(a.Interest)))
                _selectedElements.Add(_documentInfo.First(a => IsRunAssemblies(a.Interest)));
            else if (_documentInfo.Any(a => IsRouteParts(a.Interest)))
                _selectedElements.Add(_documentInfo.First(a => IsRouteParts(a.Interest)));
            else if (_documentInfo.Any(a => IsRunComponents(a.Interest)))
                _selectedElements.Add(_documentInfo.First(a => IsRunComponents(a.Interest)));

            UpdateMultiProperties();
        }

        protected override string DoGetInitialSelectionType()
        {
            if (ActiveSelectionIsRunAssemblies) return "RunAssemblies";
            if (ActiveSelectionIsRouteParts) return "RouteParts";
            if (ActiveSelectionIsRunComponents) return "RunComponents";

            return string.Empty;
        }

        /// <summary>
        /// Each read builds a new collection from the documents, so items added to a returned
        /// collection are not kept.
        /// </summary>
        public ObservableCollection<IDocumentInformation> RunAssemblies => 
                            new ObservableCollection<IDocumentInformation>(_documentInfo.Where(a => IsRunAssemblies(a.Interest)));

        public ObservableCollection<IDocumentInformation> RouteParts => 
                            new ObservableCollection<IDocumentInformation>(_documentInfo.Where(a => IsRouteParts(a.Interest)));


        public ObservableCollection<IDocumentInformation> RunComponents => 
                            new ObservableCollection<IDocumentInformation>(_documentInfo.Where(a => IsRunComponents(a.Interest)));

        public bool ActiveSelectionIsRunAssemblies => _selectedElements.Any(a => IsRunAssemblies(a.Interest));
        public bool ActiveSelectionIsRouteParts => _selectedElements.Any(a => IsRouteParts(a.Interest));

        public bool ActiveSelectionIsRunComponents => _selectedElements.Any(a => IsRunComponents(a.Interest));

        private bool IsRunAssemblies(string interest)
        {
            // Matches are exact and case-sensitive, and an interest string outside these lists
            // belongs to no kind.
            return (interest == "Piping Assembly Environment" ||
                    interest == "Piping Runs Environment" || interest == "Piping Run Environment");
        }

        private bool IsRouteParts(string interest)
        {
            return (interest == "Piping Route Environment" || interest == "Piping Hose Environment");
        }

        private bool IsRunComponents(string interest)
        {
            return interest == "Piping Segment";
        }
    }
}
