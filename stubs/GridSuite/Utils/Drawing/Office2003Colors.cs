// Stand-in for the grid suite's office-style colour scheme, taken from the system colours.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class Office2003Colors
    {
        private static readonly Office2003Colors s_default = new Office2003Colors();
        private readonly Dictionary<Office2003Color, Color> m_colors = new Dictionary<Office2003Color, Color>();

        public Office2003Colors()
        {
            m_colors[Office2003Color.Button1] = SystemColors.ControlLightLight;
            m_colors[Office2003Color.Button2] = SystemColors.Control;
            m_colors[Office2003Color.Text] = SystemColors.ControlText;
            m_colors[Office2003Color.Border] = SystemColors.ControlDark;
        }

        public static Office2003Colors Default
        {
            get { return s_default; }
        }

        public Color this[Office2003Color color]
        {
            get { return m_colors[color]; }
        }
    }
}
