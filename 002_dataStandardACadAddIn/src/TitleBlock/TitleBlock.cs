/*
 * Finds the inserts of one named block among the direct children of model space and copies values
 * both ways between their attribute texts and the drawing's summary properties through
 * DwgPropertySummaryInfo. Each call opens its own transaction on the active drawing. The two
 * update methods lock the document and commit, while Exists only reads and ends its transaction
 * without a commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using dataStandard.ACadAddIn.AutoCadAccess;
using dataStandard.ACadAddIn.DwgProperty;

namespace dataStandard.ACadAddIn.TitleBlock
{
    /// <summary>
    /// The inserts of one block in the model space of the active drawing. Each attribute tag names
    /// the drawing property that its text stands for.
    /// </summary>
    class TitleBlock : ITitleBlock
    {
        private readonly string _blockName;

        public TitleBlock(string blockName)
        {
            _blockName = blockName;
        }

        /// <summary>
        /// Read on each use, so every call works on the drawing that is active at that moment, not
        /// the one active when the title block was made.
        /// </summary>
        private static Document Document
        {
            get { return Application.DocumentManager.MdiActiveDocument; }
        }

        public bool Exists()
        {
            using (var transaction = Document.Database.TransactionManager.StartTransaction())
            {
                return References(transaction).Any();
            }
        }

        /// <summary>
        /// Each attribute text becomes the drawing property named by its tag.
        /// </summary>
        public void UpdateChangesToDwgProperties()
        {
            // The document lock and the transaction both end when this using block closes.
            using (Document.LockDocument())
            using (var transaction = Document.Database.TransactionManager.StartTransaction())
            {
                // The builder starts from the drawing's current summary info. SetProperty changes
                // only the builder, so nothing reaches the drawing until the rebuilt info is
                // assigned below. When two attributes share a tag, the later one wins: texts "A"
                // then "B" under tag Title leave Title as "B".
                var summaryInfo = new DwgPropertySummaryInfo(new DatabaseSummaryInfoBuilder(Document.Database.SummaryInfo));
                foreach (var attribute in Attributes(transaction))
                    summaryInfo.SetProperty(attribute.Tag, attribute.TextString);
                Document.Database.SummaryInfo = summaryInfo.ToDatabaseSummaryInfo();
                transaction.Commit();
            }
        }

        /// <summary>
        /// Each attribute whose tag names a drawing property gets that property's value; the others
        /// keep their text.
        /// </summary>
        public void UpdateTitleBlockFromPropertyDictionary()
        {
            using (Document.LockDocument())
            using (var transaction = Document.Database.TransactionManager.StartTransaction())
            {
                var summaryInfo = new DwgPropertySummaryInfo(new DatabaseSummaryInfoBuilder(Document.Database.SummaryInfo));
                // Attributes come back opened for read.
                foreach (var attribute in Attributes(transaction))
                {
                    var value = summaryInfo.GetProperty(attribute.Tag);
                    // GetProperty gives null for a custom name the drawing lacks, so such tags are
                    // skipped. Text that already matches is also skipped, and that attribute is
                    // never opened for write.
                    if (value == null || value.ToString() == attribute.TextString) continue;
                    attribute.UpgradeOpen();
                    attribute.TextString = value.ToString();
                }
                transaction.Commit();
            }
        }

        private IEnumerable<BlockReference> References(Transaction transaction)
        {
            var database = Document.Database;
            var blockTable = (BlockTable)transaction.GetObject(database.BlockTableId, OpenMode.ForRead);
            // Only entities placed directly in model space are searched, so inserts in layouts or
            // inside other blocks are not found.
            var modelSpace = (BlockTableRecord)transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForRead);
            return modelSpace.Cast<ObjectId>()
                .Select(id => transaction.GetObject(id, OpenMode.ForRead))
                .OfType<BlockReference>()
                .Where(b => string.Equals(b.Name, _blockName, StringComparison.OrdinalIgnoreCase))
                .ToList();
        }

        private IEnumerable<IAttributeReference> Attributes(Transaction transaction)
        {
            return References(transaction)
                .SelectMany(b => b.AttributeCollection.Cast<ObjectId>())
                .Select(id => new AttributeReferenceAccess((AttributeReference)transaction.GetObject(id, OpenMode.ForRead)))
                .ToList();
        }
    }
}
