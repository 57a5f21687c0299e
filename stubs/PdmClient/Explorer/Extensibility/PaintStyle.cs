// Stand-in for the PDM desktop client's ways of showing a command.
namespace Autodesk.Connectivity.Explorer.Extensibility
{
    public enum PaintStyle
    {
        Text,
        Glyph,
        TextAndGlyph
    }
}
