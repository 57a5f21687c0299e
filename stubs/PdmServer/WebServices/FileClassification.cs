// Stand-in for the PDM server's web-service enumeration.
namespace Autodesk.Connectivity.WebServices
{
    public enum FileClassification
    {
        None, ConfigurationFactory, ConfigurationMember, DesignDocument, DesignVisualization, DesignSubstitute, DesignDocumentation, VaultFolderShortCut
    }
}
