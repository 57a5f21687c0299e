// Stand-in for the PDM desktop client's document explorer part: the sub-tab the file viewer created.
namespace Connectivity.Explorer.Document
{
    public class TabPageControlCreatedEventAgrs
    {
    }
}
