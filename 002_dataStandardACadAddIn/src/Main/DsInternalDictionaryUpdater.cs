/*
 * Syncs a document's drawing properties during construction. For each comma-separated title block
 * name in the definition settings, an existing title block pushes its changes into the DWG
 * properties. After that, values are migrated from the legacy dictionary. Drawings that are
 * unnamed or read-only are skipped, and exceptions raised during the update are logged as fatal
 * instead of being rethrown.
 */
using Autodesk.AutoCAD.DatabaseServices;
using log4net;
using System;
using System.Reflection;
using dataStandard.ACadAddIn.AutoCadProperties;
using dataStandard.ACadAddIn.TitleBlock;
using dataStandard.Common;

namespace dataStandard.ACadAddIn.Main
{
    public class DsInternalDictionaryUpdater
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly Autodesk.AutoCAD.ApplicationServices.Document _document;

        public DsInternalDictionaryUpdater(Autodesk.AutoCAD.ApplicationServices.Document document)
        {
            _document = document;
            // Returns before any work when the drawing has no saved name or can't be written.
            if (!_document.IsNamedDrawing || _document.IsReadOnly) return;
            try
            {
                // A null definition becomes an empty string, which gives a single empty name. For
                // example, "A,B" yields two title blocks to check.
                var names=(AutoCadPropertyDefinitionInformation.Instance.TitleBlockDefinition ?? string.Empty).Split(',');
                foreach (var name in names)
                {
                    ITitleBlock titleBlock = new TitleBlock.TitleBlock(name);
                    if (titleBlock.Exists())
                    {
                        titleBlock.UpdateChangesToDwgProperties();
                    }
                }
                // This runs only after every listed title block has been handled.
                _document.UpdateDwgPropertiesFromLegacyDictionary(AutoCadPropertyDefinitionInformation.Instance);
            }
            catch (Exception ex)
            {
                log.Fatal(ex);
            }
        }

    }
}
