// Stand-in for the 2D CAD program's drawing database, held in memory: summary info, block table and named object dictionary.
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class Database
    {
        public Database()
        {
            var blockTable = new BlockTable();
            blockTable.Add(new BlockTableRecord(BlockTableRecord.ModelSpace));
            BlockTableId = blockTable.ObjectId;
            NamedObjectsDictionaryId = new DBDictionary().ObjectId;
        }

        public DatabaseSummaryInfo SummaryInfo { get; set; } = new DatabaseSummaryInfo();

        public SecurityParameters SecurityParameters { get; } = new SecurityParameters();

        public TransactionManager TransactionManager { get; } = new TransactionManager();

        public ObjectId BlockTableId { get; }

        public ObjectId NamedObjectsDictionaryId { get; }

        /// <summary>
        /// Writes the summary info of the drawing to the file.
        /// </summary>
        public void SaveAs(string fileName)
        {
            var info = SummaryInfo;
            new XElement("Drawing",
                new XElement("Title", info.Title), new XElement("Subject", info.Subject), new XElement("Author", info.Author),
                new XElement("Keywords", info.Keywords), new XElement("Comments", info.Comments),
                new XElement("LastSavedBy", info.LastSavedBy), new XElement("RevisionNumber", info.RevisionNumber),
                info.CustomProperties.Keys.Cast<object>().Select(k => new XElement("Custom", new XAttribute("Name", k), info.CustomProperties[k])))
                .Save(fileName);
        }
    }
}
