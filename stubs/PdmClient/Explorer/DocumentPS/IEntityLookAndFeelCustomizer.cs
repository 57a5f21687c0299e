// Stand-in for the PDM desktop client's document commands: how a relationship grid shows and checks entities.
namespace Connectivity.Explorer.DocumentPS
{
    public interface IEntityLookAndFeelCustomizer
    {
    }
}
