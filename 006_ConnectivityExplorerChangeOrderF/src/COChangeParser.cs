using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Works out what a save of a change order must send: the ids added and removed since the
    /// dialog opened, and the properties to update or delete.
    /// </summary>
    public static class COChangeParser
    {
        /// <summary>
        /// Ids in the current list and not in the original are added; ids in the original and no
        /// longer in the current list are removed. Each id is reported once.
        /// </summary>
        public static void GetUpdateIds(List<long> originIds, List<long> currentIds, out List<long> addIds, out List<long> removeIds)
        {
            addIds = new List<long>();
            removeIds = new List<long>();
            HashSet<long> origin = new HashSet<long>(originIds ?? new List<long>());
            HashSet<long> current = new HashSet<long>(currentIds ?? new List<long>());

            foreach (long id in current)
            {
                if (!origin.Contains(id))
                {
                    addIds.Add(id);
                }
            }
            foreach (long id in origin)
            {
                if (!current.Contains(id))
                {
                    removeIds.Add(id);
                }
            }
        }

        /// <summary>
        /// The original items are the same objects the properties control edits in place, so
        /// their values cannot tell an edit apart: when the control is dirty every current item is
        /// sent. The definitions of original items that are gone are deleted.
        /// </summary>
        public static void GetUpdateProps(List<PropertyItem> originProps, List<PropertyItem> currentProps, bool isDirty, out List<PropertyItem> updateProps, out List<long> deleteProps)
        {
            updateProps = new List<PropertyItem>();
            deleteProps = new List<long>();
            if (!isDirty)
            {
                return;
            }

            HashSet<long> currentDefIds = new HashSet<long>();
            if (currentProps != null)
            {
                foreach (PropertyItem item in currentProps)
                {
                    updateProps.Add(item);
                    currentDefIds.Add(item.PropertyDefinition.Id);
                }
            }
            if (originProps != null)
            {
                foreach (PropertyItem item in originProps)
                {
                    if (!currentDefIds.Contains(item.PropertyDefinition.Id) && !deleteProps.Contains(item.PropertyDefinition.Id))
                    {
                        deleteProps.Add(item.PropertyDefinition.Id);
                    }
                }
            }
        }
    }
}
