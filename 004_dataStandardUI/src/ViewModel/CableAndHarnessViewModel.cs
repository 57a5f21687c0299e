/*
 * Narrows a multi-select view model to harness documents, sorted by their Interest value. The
 * constructor seeds the selection with one document, preferring a harness assembly over a harness
 * part, and then refreshes the shared properties. The collections and flags filter the base
 * document list and selection, and DoGetInitialSelectionType names which kind is selected.
 */
using dataStandard.Interfaces.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace dataStandard.UI.ViewModel
{
    public class CableAndHarnessViewModel : MultiSelectViewModel
    {
        public CableAndHarnessViewModel(IList<IDocumentInformation> documentInfo, Dictionary<string, string> uiString, IVaultServices vaultServices)
            : base(documentInfo, uiString, vaultServices)
        {
            // The seeding runs after the base constructor, so _documentInfo is already filled.
            HandleInitialSelection();
        }

        private void HandleInitialSelection()
        {
            // Only the first match is added, and assemblies win: a list holding a harness part and
            // a harness assembly starts with the assembly selected.
            if (_documentInfo.Any(a => IsHarnessAssembly(a.Interest)))
            {
                _selectedElements.Add(_documentInfo.First(a => IsHarnessAssembly(a.Interest)));
            }
            else if (_documentInfo.Any(a => IsHarnessPart(a.Interest)))
            {
                _selectedElements.Add(_documentInfo.First(a => IsHarnessPart(a.Interest)));
            }

            // Runs even when neither kind is present and the selection stays empty.
            UpdateMultiProperties();
        }

        protected override string DoGetInitialSelectionType()
        {
            // Assemblies are checked first, so a mixed selection reports "HarnessAssemblies".
            // Neither kind gives an empty string.
            if (ActiveSelectionIsHarnessAssemblies)
                return "HarnessAssemblies";
            if (ActiveSelectionIsHarnessParts)
                return "HarnessParts";
            return string.Empty;
        }

        public ObservableCollection<IDocumentInformation> HarnessAssemblies
        {
            get
            {
                // Each get builds a new collection, so changes to it do not reach _documentInfo.
                return new ObservableCollection<IDocumentInformation>(_documentInfo.Where(a => IsHarnessAssembly(a.Interest)));
            }
        }

        public ObservableCollection<IDocumentInformation> HarnessParts
        {
            get
            {
                return new ObservableCollection<IDocumentInformation>(_documentInfo.Where(a => IsHarnessPart(a.Interest)));
            }
        }

        public bool ActiveSelectionIsHarnessAssemblies
        {
            get
            {
                return _selectedElements.Any(a => IsHarnessAssembly(a.Interest));
            }
        }

        public bool ActiveSelectionIsHarnessParts
        {
            get
            {
                return _selectedElements.Any(a => IsHarnessPart(a.Interest));
            }
        }

        private bool IsHarnessAssembly(string interest)
        {
            // The comparison is exact and case-sensitive.
            return interest == "HarnessAssembly";
        }

        private bool IsHarnessPart(string interest)
        {
            return interest == "HarnessPart";
        }
    }
}
