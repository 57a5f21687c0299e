// Stand-in for the grid suite's column switches; a change is applied to the grid at once.
using System;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>
    /// Each setter calls the change callback even when the new value equals the old one; DevExpress
    /// column options skip the change notice for an equal value.
    /// </summary>
    public class OptionsColumn
    {
        private readonly Action m_changed;
        private bool m_allowEdit = true;
        private bool m_allowMove = true;
        private bool m_allowSize = true;
        private bool m_fixedWidth;
        private bool m_readOnly;
        private bool m_showCaption = true;
        private bool m_showInCustomizationForm = true;

        internal OptionsColumn(Action changed)
        {
            m_changed = changed;
        }

        public bool AllowEdit
        {
            get { return m_allowEdit; }
            set { m_allowEdit = value; m_changed(); }
        }

        public bool AllowMove
        {
            get { return m_allowMove; }
            set { m_allowMove = value; m_changed(); }
        }

        public bool AllowSize
        {
            get { return m_allowSize; }
            set { m_allowSize = value; m_changed(); }
        }

        public bool FixedWidth
        {
            get { return m_fixedWidth; }
            set { m_fixedWidth = value; m_changed(); }
        }

        public bool ReadOnly
        {
            get { return m_readOnly; }
            set { m_readOnly = value; m_changed(); }
        }

        public bool ShowCaption
        {
            get { return m_showCaption; }
            set { m_showCaption = value; m_changed(); }
        }

        public bool ShowInCustomizationForm
        {
            get { return m_showInCustomizationForm; }
            set { m_showInCustomizationForm = value; m_changed(); }
        }
    }
}
