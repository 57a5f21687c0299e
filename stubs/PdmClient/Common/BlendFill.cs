// Stand-in for the PDM desktop client's common controls: a two-colour gradient fill.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Connectivity.Common
{
    public class BlendFill
    {
        public BlendFill(BlendStyle style, Color startColor, Color finishColor)
        {
            Style = style;
            StartColor = startColor;
            FinishColor = finishColor;
        }

        public BlendStyle Style { get; private set; }

        public Color StartColor { get; private set; }

        public Color FinishColor { get; private set; }

        public Brush CreateBrush(Rectangle bounds)
        {
            LinearGradientMode mode = Style == BlendStyle.Horizontal ? LinearGradientMode.Horizontal
                                    : Style == BlendStyle.Vertical ? LinearGradientMode.Vertical : LinearGradientMode.ForwardDiagonal;
            return new LinearGradientBrush(bounds, StartColor, FinishColor, mode);
        }
    }
}
