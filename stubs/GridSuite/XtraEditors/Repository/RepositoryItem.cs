// Stand-in for the grid suite's editor settings: a description of an editor that a grid cell or a
// stand-alone editor uses; CreateEditor makes the WinForms editor it describes.
using System.ComponentModel;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private readonly UserLookAndFeel m_lookAndFeel = new UserLookAndFeel();

        public UserLookAndFeel LookAndFeel
        {
            get { return m_lookAndFeel; }
        }

        /// <summary>The editor this item describes, or null where cells of this kind are only shown.</summary>
        public virtual BaseEdit CreateEditor()
        {
            return null;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
