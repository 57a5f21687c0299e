/*
 * Holds the change-order email template state for the customization dialog and handles its calls
 * to the change order service and the property manager. The constructor loads the saved subject,
 * the body and three lists of property definition IDs. The dialog edits these through the setters
 * and AddRemovePropertyDefinition, then SaveEmailTemplate writes them back in one call.
 * Definitions for each entity class are fetched lazily and cached, and they turn IDs into display
 * names for the summary text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;

namespace Connectivity.Explorer.ChangeOrderFW.Admin.Dialogs
{
    public class ChangeOrderEmailCustomizationDialogViewModel
    {
        private const string EMAIL_TEMPLATE_OPT_NAME = "Autodesk.ChangeOrder.EmailTemplate";
        /// <summary>
        /// Caches filled on first use, one per entity class; null means not fetched yet.
        /// </summary>
        private PropertyDefinitionDictionary m_coPropDefs;
        private PropertyDefinitionDictionary m_itemPropDefs;
        private PropertyDefinitionDictionary m_filePropDefs;

        public ChangeOrderEmailCustomizationDialogViewModel()
        {
            var emailTemplate = Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection.WebServiceManager.ChangeOrderService.GetEmailTemplate();
            // A null template from the service leaves every value null, which this class and the
            // dialog treat as an empty selection.
            Subject = emailTemplate?.Subject;
            Body = emailTemplate?.Body;
            
            CoPropDefIds = emailTemplate?.COPropDefIdArray?.ToList();
            ItemPropDefIds = emailTemplate?.ItemPropDefIdArray?.ToList();
            FilePropDefIds = emailTemplate?.FilePropDefIdArray?.ToList();
        }

        public string Subject { get; set; }
        public string Body { get; set; }
        public List<long> CoPropDefIds { get; set; }
        public List<long> ItemPropDefIds { get; set; }
        public List<long> FilePropDefIds { get; set; }

        public PropertyDefinitionDictionary CoPropDefs
        {
            get
            {
                // Fetched on first access and reused for the lifetime of this view model.
                if (m_coPropDefs == null)
                    m_coPropDefs = GetPropertyDefinitionsByEntityClass("CO");

                return m_coPropDefs;
            }
        }
        public PropertyDefinitionDictionary ItemPropDefs
        {
            get
            {
                if (m_itemPropDefs == null)
                    m_itemPropDefs = GetPropertyDefinitionsByEntityClass("ITEM");

                return m_itemPropDefs;
            }
        }
        public PropertyDefinitionDictionary FilePropDefs
        {
            get
            {
                if (m_filePropDefs == null)
                    m_filePropDefs = GetPropertyDefinitionsByEntityClass("FILE");

                return m_filePropDefs;
            }
        }

        public void SaveEmailTemplate()
        {
            // Null ID lists are passed as null arrays, not empty ones.
            Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection.WebServiceManager.ChangeOrderService.SaveEmailTemplate(
                Subject, Body,  CoPropDefIds?.ToArray(), ItemPropDefIds?.ToArray(), FilePropDefIds?.ToArray());          
        }
        public void GetDefaultEmailSubjectAndBodyTemplates(out string subject, out string body)
        {
            // Only returns the defaults; Subject and Body are neither assigned nor saved here.
            var template = Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection.WebServiceManager.ChangeOrderService.GetDefaultEmailTemplate();
            subject = template?.Subject;
            body = template?.Body;
        }

        public void AddRemovePropertyDefinition(object propDefObj, string entityClass, bool add)
        {
            var propDef = propDefObj as Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinition;
            // Tags that are not property definitions, such as a group node's string, are ignored.
            if (propDef == null) return;

            List<long> list;
            // Unknown entity classes return without changes. A missing list is created on first
            // use.
            switch (entityClass)
            {
                case "CO":
                    if (CoPropDefIds == null)
                        CoPropDefIds = new List<long>();
                    list = CoPropDefIds;
                    break;
                case "ITEM":
                    if (ItemPropDefIds == null)
                        ItemPropDefIds = new List<long>();
                    list = ItemPropDefIds;
                    break;
                case "FILE":
                    if (FilePropDefIds == null)
                        FilePropDefIds = new List<long>();
                    list = FilePropDefIds;
                    break;
                default:
                    return;
            }

            // Adding an ID already present, or removing one that is absent, does nothing, so
            // repeated check events keep each ID at most once. Example: adding 42 twice leaves a
            // single 42.
            if (add && !list.Contains(propDef.Id))
            {
                list.Add(propDef.Id);
            }
            else if (!add && list.Contains(propDef.Id))
            {
                list.Remove(propDef.Id);
            }
        }

        /// <summary>
        /// Builds three lines, one per entity class. Each line holds the group label, a separator,
        /// and either the selected display names joined by the multi-item separator or the
        /// none-selected text. Names follow list order, which is the order the IDs were loaded or
        /// added.
        /// </summary>
        public string GetSelectedPropertyDefinitionNames()
        {
            var separator = Resource.SemicolonSeparator;
            var multiItemSeparator = Explorer.Foundation.Resource.CheckedComboBox_ItemSeparator;
            var noneSelected = Connectivity.Explorer.Foundation.Resource.NoneSelected;
            var sb = new StringBuilder();

            sb.Append(Resource.ChangeOrderProperties); 
            sb.Append(separator);
            // Looking names up through CoPropDefs may trigger the first fetch of change-order
            // definitions.
            sb.AppendLine(CoPropDefIds?.Any() == true ? String.Join(multiItemSeparator, CoPropDefIds.Select(x => CoPropDefs[x].DisplayName)) : noneSelected);

            sb.Append(Resource.ItemProperties); sb.Append(separator);
            sb.AppendLine(ItemPropDefIds?.Any() == true ? String.Join(multiItemSeparator, ItemPropDefIds.Select(x => ItemPropDefs[x].DisplayName)) : noneSelected);

            sb.Append(Resource.FileProperties); sb.Append(separator);
            sb.AppendLine(FilePropDefIds?.Any() == true ? String.Join(multiItemSeparator, FilePropDefIds.Select(x => FilePropDefs[x].DisplayName)) : noneSelected);


            return sb.ToString();
        }

        private PropertyDefinitionDictionary GetPropertyDefinitionsByEntityClass(string entityClass)
        {
            // The filter includes user-defined, lifecycle and system properties.
            PropertyDefinitionFilter filter = PropertyDefinitionFilter.IncludeUserDefined | PropertyDefinitionFilter.IncludeLifecycles | PropertyDefinitionFilter.IncludeSystem;
            return Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection.PropertyManager.GetPropertyDefinitions(entityClass, null, filter);
        }
    }
}
