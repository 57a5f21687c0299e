// Stand-in for the PDM desktop client's document explorer part: which relationships a relationship grid shows.
namespace Connectivity.Explorer.Document.ViewModel
{
    public class RelationshipConfiguration
    {
        public RelationshipConfiguration(RelationshipOptions options)
        {
            Options = options;
        }

        public RelationshipOptions Options { get; set; }

        /// <summary>Whether the grid shows the parents of the files as well.</summary>
        public bool IncludeParents { get; set; }

        /// <summary>Whether the grid shows what the files depend on.</summary>
        public bool IncludeDependents { get; set; } = true;
    }
}
