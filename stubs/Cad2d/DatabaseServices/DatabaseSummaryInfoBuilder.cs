// Stand-in for the 2D CAD program's builder of drawing properties.
using System.Collections;
using System.Collections.Specialized;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class DatabaseSummaryInfoBuilder
    {
        public DatabaseSummaryInfoBuilder(DatabaseSummaryInfo summaryInfo)
        {
            Title = summaryInfo.Title;
            Subject = summaryInfo.Subject;
            Author = summaryInfo.Author;
            Keywords = summaryInfo.Keywords;
            Comments = summaryInfo.Comments;
            LastSavedBy = summaryInfo.LastSavedBy;
            RevisionNumber = summaryInfo.RevisionNumber;
            foreach (DictionaryEntry entry in summaryInfo.CustomProperties)
                CustomPropertyTable.Add(entry.Key, entry.Value);
        }

        public string Title { get; set; }

        public string Subject { get; set; }

        public string Author { get; set; }

        public string Keywords { get; set; }

        public string Comments { get; set; }

        public string LastSavedBy { get; set; }

        /// <summary>
        /// The real builder also has HyperlinkBase, which this stub leaves out.
        /// </summary>
        public string RevisionNumber { get; set; }

        public IDictionary CustomPropertyTable { get; } = new OrderedDictionary();

        public DatabaseSummaryInfo ToDatabaseSummaryInfo()
        {
            return new DatabaseSummaryInfo(this);
        }
    }
}
