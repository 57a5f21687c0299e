/*
 * Groups the document list by its Interest string into design accelerator assemblies and parts,
 * offers each group as its own collection, and reports which group the current selection holds.
 * The constructor runs the base constructor first, then preselects one document, then has the base
 * class refresh its multi properties. The names DoGetInitialSelectionType returns are the same
 * strings as the Interest values it checks.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using dataStandard.Interfaces.Interfaces;

namespace dataStandard.UI.ViewModel
{
    public class DesignAcceleratorViewModel : MultiSelectViewModel
    {
        public DesignAcceleratorViewModel(IList<IDocumentInformation> documentInfo, Dictionary<string, string> uiString, IVaultServices vaultServices)
            : base(documentInfo, uiString, vaultServices)
        {
            HandleInitialSelection();
        }


        /// <summary>
        /// Assemblies win over parts: if both exist, only the first assembly is selected. If
        /// neither exists, nothing is added, but UpdateMultiProperties is still called.
        /// </summary>
        private void HandleInitialSelection()
        {
            if (_documentInfo.Any(a => IsAssembly(a.Interest)))
            {
                _selectedElements.Add(_documentInfo.First(a => IsAssembly(a.Interest)));
            }
            else if (_documentInfo.Any(a => IsPart(a.Interest)))
            {
                _selectedElements.Add(_documentInfo.First(a => IsPart(a.Interest)));
            }

            UpdateMultiProperties();
        }

        /// <summary>
        /// Assemblies are checked first, so a selection holding both kinds reports
        /// "DesignAcceleratorAssemblies". An empty string means the selection holds neither.
        /// </summary>
        protected override string DoGetInitialSelectionType()
        {
            if (ActiveSelectionIsDesignAcceleratorAssemblies)
            {
                return "DesignAcceleratorAssemblies";
            }

            if (ActiveSelectionIsDesignAcceleratorParts)
            {
                return "DesignAcceleratorParts";
            }

            return string.Empty;            
        }


        /// <summary>
        /// Each read builds a new collection, so changes made to the returned collection never
        /// reach _documentInfo.
        /// </summary>
        public ObservableCollection<IDocumentInformation> DesignAcceleratorAssemblies
        {
            get { return new ObservableCollection<IDocumentInformation>(_documentInfo.Where(a => IsAssembly(a.Interest))); }
        }

        public ObservableCollection<IDocumentInformation> DesignAcceleratorParts
        {
            get { return new ObservableCollection<IDocumentInformation>(_documentInfo.Where(a => IsPart(a.Interest))); }
        }


        public bool ActiveSelectionIsDesignAcceleratorAssemblies
        {
            get { return _selectedElements.Any(a => IsAssembly(a.Interest)); }
        }

        public bool ActiveSelectionIsDesignAcceleratorParts
        {
            get { return _selectedElements.Any(a => IsPart(a.Interest)); }
        }


        /// <summary>
        /// The match is exact and case-sensitive, so a null or differently cased Interest falls in
        /// neither group.
        /// </summary>
        private bool IsAssembly(string interest)
        {
            return interest == "DesignAcceleratorAssemblies";
        }

        private bool IsPart(string interest)
        {
            return interest == "DesignAcceleratorParts";
        }
    }
}
