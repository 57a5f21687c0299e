/*
 * Sorts the document list by its Interest string into frame, frame member and skeleton documents,
 * offers each group as its own collection, and reports which group the current selection holds.
 * The constructor runs the base constructor first, then preselects one document, then asks the
 * base class to refresh its multi properties. The group names DoGetInitialSelectionType returns
 * ("FrameDocuments" and so on) differ from the Interest values matched ("FrameDoc" and so on).
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using dataStandard.Interfaces.Interfaces;
// ReSharper disable StringLiteralTypo

namespace dataStandard.UI.ViewModel
{
    public class FrameGeneratorViewModel : MultiSelectViewModel
    {
        public FrameGeneratorViewModel(IList<IDocumentInformation> documentInfo, Dictionary<string, string> uiString, IVaultServices vaultServices)
            : base(documentInfo, uiString, vaultServices)
        {
            HandleInitialSelection();
        }

        /// <summary>
        /// Priority is frame, then frame member, then skeleton. For example, with two frame member
        /// documents and one skeleton document, only the first frame member document is selected.
        /// If no group matches, nothing is selected, but UpdateMultiProperties still runs.
        /// </summary>
        private void HandleInitialSelection()
        {
            if (_documentInfo.Any(a => IsFrameDoc(a.Interest)))
            {
                _selectedElements.Add(_documentInfo.First(a => IsFrameDoc(a.Interest)));
            }
            else if (_documentInfo.Any(a => IsFrameMemberDoc(a.Interest)))
            {
                _selectedElements.Add(_documentInfo.First(a => IsFrameMemberDoc(a.Interest)));
            }
            else if (_documentInfo.Any(a => IsSkeletonDoc(a.Interest)))
            {
                _selectedElements.Add(_documentInfo.First(a => IsSkeletonDoc(a.Interest)));
            }

            UpdateMultiProperties();
        }

        /// <summary>
        /// The checks follow the same priority as the initial selection, so a selection holding a
        /// frame and a skeleton document reports "FrameDocuments". An empty string means none of
        /// the three kinds is selected.
        /// </summary>
        protected override string DoGetInitialSelectionType()
        {
            if (ActiveSelectionIsFrameDocuments)
            {
                return "FrameDocuments";
            }

            if (ActiveSelectionIsFrameMemberDocuments)
            {
                return "FrameMemberDocuments";
            }

            if (ActiveSelectionIsSkeletonDocuments)
            {
                return "SkeletonDocuments";
            }

            return string.Empty;            
        }


        /// <summary>
        /// Each read builds a new collection filtered from _documentInfo, so edits to the result
        /// are not kept.
        /// </summary>
        public ObservableCollection<IDocumentInformation> FrameDocuments
        {
            get { return new ObservableCollection<IDocumentInformation>(_documentInfo.Where(a => IsFrameDoc(a.Interest))); }
        }

        public ObservableCollection<IDocumentInformation> FrameMemberDocuments
        {
            get { return new ObservableCollection<IDocumentInformation>(_documentInfo.Where(a => IsFrameMemberDoc(a.Interest))); }
        }

        public ObservableCollection<IDocumentInformation> SkeletonDocuments
        {
            get { return new ObservableCollection<IDocumentInformation>(_documentInfo.Where(a => IsSkeletonDoc(a.Interest))); }
        }


        public bool ActiveSelectionIsFrameDocuments
        {
            get { return _selectedElements.Any(a => IsFrameDoc(a.Interest)); }
        }

        public bool ActiveSelectionIsFrameMemberDocuments
        {
            get { return _selectedElements.Any(a => IsFrameMemberDoc(a.Interest)); }
        }

        public bool ActiveSelectionIsSkeletonDocuments
        {
            get { return _selectedElements.Any(a => IsSkeletonDoc(a.Interest)); }
        }


        /// <summary>
        /// The match is exact, so an Interest of "FrameDocuments" would match none of these checks.
        /// </summary>
        private bool IsFrameDoc(string interest)
        {
            return interest == "FrameDoc";
        }

        private bool IsFrameMemberDoc(string interest)
        {
            return interest == "FrameMemberDoc";
        }

        private bool IsSkeletonDoc(string interest)
        {
            return interest == "SkeletonDoc";
        }
    }
}
