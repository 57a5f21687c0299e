// Stand-in for the 2D CAD program's drawing properties, read-only; the builder changes them.
using System.Collections;
using System.Collections.Specialized;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class DatabaseSummaryInfo
    {
        internal DatabaseSummaryInfo()
        {
        }

        internal DatabaseSummaryInfo(DatabaseSummaryInfoBuilder builder)
        {
            Title = builder.Title;
            Subject = builder.Subject;
            Author = builder.Author;
            Keywords = builder.Keywords;
            Comments = builder.Comments;
            LastSavedBy = builder.LastSavedBy;
            RevisionNumber = builder.RevisionNumber;
            foreach (DictionaryEntry entry in builder.CustomPropertyTable)
                CustomProperties.Add(entry.Key, entry.Value);
        }

        public string Title { get; } = "";

        public string Subject { get; } = "";

        public string Author { get; } = "";

        public string Keywords { get; } = "";

        public string Comments { get; } = "";

        public string LastSavedBy { get; } = "";

        public string RevisionNumber { get; } = "";

        /// <summary>
        /// Custom properties are internal here; the real summary info exposes them publicly as an
        /// enumerator.
        /// </summary>
        internal IDictionary CustomProperties { get; } = new OrderedDictionary();
    }
}
