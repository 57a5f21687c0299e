// Stand-in for the PDM desktop client's contract of a control that names its help topic.
namespace Connectivity.Explorer.Framework
{
    public interface IExplorerControlHelpContextProvider
    {
        string HelpContext { get; }
    }
}
