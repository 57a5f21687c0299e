// Stand-in for the grid suite's appearance: font and colours a cell or a row is drawn with.
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>
    /// Setting ForeColor or BackColor here leaves Options unchanged; the grid suite's setters turn
    /// the matching Use flag on.
    /// </summary>
    public class AppearanceObject
    {
        private readonly AppearanceOptions m_options = new AppearanceOptions();
        private Color m_backColor = Color.Empty;
        private Color m_foreColor = Color.Empty;
        private Font m_font;

        public Font Font
        {
            get { return m_font ?? System.Windows.Forms.Control.DefaultFont; }
            set { m_font = value; m_options.UseFont = value != null; }
        }

        public Color ForeColor
        {
            get { return m_foreColor; }
            set { m_foreColor = value; }
        }

        public Color BackColor
        {
            get { return m_backColor; }
            set { m_backColor = value; }
        }

        public Color BackColor2 { get; set; }

        public AppearanceOptions Options
        {
            get { return m_options; }
        }
    }
}
