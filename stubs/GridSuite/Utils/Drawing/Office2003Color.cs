// Stand-in for the grid suite's names of the colours of its office-style scheme.
namespace DevExpress.Utils.Drawing
{
    public enum Office2003Color
    {
        Button1,
        Button2,
        Text,
        Border
    }
}
