/*
 * Exposes a part's material as a list property whose choices default to the part's material names.
 * Saving assigns the chosen material, looked up by name, to the part's component definition, and
 * logs instead of throwing when that fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dataStandard.UI.Localization;
using log4net;

namespace dataStandard.InvAddIn
{
    /// <summary>
    /// The Material of a part: offers the part's materials as list values and saves by assigning
    /// the chosen material to the part.
    /// </summary>
    internal class InventorMaterialProperty : InventorProperty
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly Inventor.PartDocument _partDocument;

        /// <summary>
        /// When listValues is null, the choices are the names in the part's Materials collection. A
        /// document that is not a PartDocument makes the cast throw here, before the object exists.
        /// </summary>
        public InventorMaterialProperty(Inventor._Document document, Inventor.Property prop, object tempValue, IEnumerable<string> listValues, IUIlocalization uIlocalization)
            : base(prop, tempValue, listValues ?? ((Inventor.PartDocument)document).Materials.Select(m => m.Name), null, uIlocalization)
        {
            _partDocument = (Inventor.PartDocument)document;
        }

        public override void Save()
        {
            if (!IsDirty() || !CanExecute()) return;

            try
            {
                // The text of Value is the lookup key. A name missing from Materials makes the
                // indexer throw, which the catch turns into a log entry, so Save still returns
                // normally.
                _partDocument.ComponentDefinition.Material = _partDocument.Materials[Value.ToString()];
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Material {0} cannot be assigned: {1}", Value, ex.Message);
            }
        }
    }
}
