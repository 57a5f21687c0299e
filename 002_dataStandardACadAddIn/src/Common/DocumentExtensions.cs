/*
 * Moves values from an older per-drawing dictionary into the drawing's summary info properties.
 * Under a document lock and a single transaction, it reads the named objects dictionary and walks
 * the entries of the legacy dictionary. Each entry that is an Xrecord fills a defined property
 * that is still empty in the drawing. The rebuilt summary info is then written back and the
 * transaction committed.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using dataStandard.ACadAddIn.AutoCadAccess;
using dataStandard.ACadAddIn.DwgProperty;
using dataStandard.ACadAddIn.TitleBlock;
using dataStandard.Common.Global.Constants;
using dataStandard.Interfaces.Interfaces;

namespace dataStandard.Common
{
    public static class DocumentExtensions
    {
        /// <summary>
        /// Copies the records of the legacy dictionary into the drawing properties, for defined
        /// properties that have no value in the drawing yet.
        /// </summary>
        public static void UpdateDwgPropertiesFromLegacyDictionary(this Document document, IPropertyDefinitionInformation propertyDefinitions)
        {
            var database = document.Database;
            using (document.LockDocument())
            using (var transaction = database.TransactionManager.StartTransaction())
            {
                var namedObjects = (DBDictionary)transaction.GetObject(database.NamedObjectsDictionaryId, OpenMode.ForRead);
                // Returning here leaves the using blocks without Commit, so the transaction is
                // aborted on dispose and the drawing is unchanged.
                if (!namedObjects.Contains(LegacyDictionary.Name))
                    return;
                var legacyDictionary = (DBDictionary)transaction.GetObject(namedObjects.GetAt(LegacyDictionary.Name), OpenMode.ForRead);
                var summaryInfo = new DwgPropertySummaryInfo(new DatabaseSummaryInfoBuilder(database.SummaryInfo));
                foreach (DBDictionaryEntry entry in legacyDictionary)
                {
                    var xrecord = transaction.GetObject(entry.Value, OpenMode.ForRead) as Xrecord;
                    // Entries that are not Xrecords are skipped.
                    if (xrecord == null) continue;
                    IXRecord record = new XRecordAccess(entry.Key, xrecord);
                    // Existing drawing values are never overwritten; a blank value counts as
                    // empty. Records whose key is not a defined property are ignored.
                    if (propertyDefinitions.Definitions.ContainsKey(record.Property) && string.IsNullOrEmpty(summaryInfo.GetProperty(record.Property)?.ToString()))
                        summaryInfo.SetProperty(record.Property, record.Value);
                }
                // The summary info is assigned once, after the loop, so all copied values reach
                // the database in a single write.
                database.SummaryInfo = summaryInfo.ToDatabaseSummaryInfo();
                transaction.Commit();
            }
        }
    }
}
