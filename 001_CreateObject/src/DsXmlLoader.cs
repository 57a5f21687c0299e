/*
 * Loads an XML file at a fixed path into an XDocument, or builds a new document with the given
 * root element when the file does not exist. It also records property display names under a
 * category-and-type element and saves the result back to that path. LoadOrCreateXDocument,
 * WriteCategoryPropertiesToXmlFile and Save all share one document field, so Save writes whatever
 * was last loaded or built. Errors are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

using CreateObject.WPF;

using log4net;

namespace CreateObject
{
    public class DsXmlLoader : IDsXmlLoader
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly string _path;
        /// <summary>
        /// Set by LoadOrCreateXDocument and written out by Save, so a load has to come before any
        /// Save.
        /// </summary>
        private XDocument _xmlDoc;

        public DsXmlLoader(string path)
        {
            _path = path;
        }

        /// <summary>
        /// If the file is missing, returns a new document holding only an element named by root. On
        /// any other load error, the error is logged and the field keeps its earlier value, which
        /// is returned (null if nothing was ever loaded).
        /// </summary>
        public XDocument LoadOrCreateXDocument(string root)
        {
            try
            {
                _xmlDoc = XDocument.Load(_path);
            }
            catch (FileNotFoundException)
            {
                log.Debug($"{_path} doesn't exist.");

                _xmlDoc = new XDocument();
                _xmlDoc.Add(new XElement(root));
            }
            catch (Exception e)
            {
                log.Error(e);
            }

            return _xmlDoc;
        }

        public void Save()
        {
            _xmlDoc.Save(_path);
        }

        public void WriteCategoryPropertiesToXmlFile(string entityType, string categoryName,
            IEnumerable<IProperty> collectionViewFilteredProperties)
        {
            try
            {
                // Reuses the sequence when it is already a list, so Any and the foreach below do
                // not enumerate it twice.
                IList<IProperty> fItems = collectionViewFilteredProperties as IList<IProperty> ?? collectionViewFilteredProperties.ToList();
                // An empty input returns at once and leaves the file untouched.
                if (!fItems.Any())
                    return;

                // Reloads the file on each call, so new names are merged into its current
                // contents.
                LoadOrCreateXDocument("DynamicProperties");
                
                var rootElement = _xmlDoc.Root;
                // Adds a root element when the document has none, so the category lookup has a
                // parent to search and add to.
                if (rootElement == null)
                {
                    rootElement = new XElement("DynamicProperties");
                    _xmlDoc.Add(rootElement);
                }

                var dynamicProp = GetOrCreateDynamicPropertiesXElement(rootElement, categoryName, entityType);
                foreach (IProperty property in fItems)
                {
                    // Adds only names that no DynamicProperty element already holds as text, so
                    // repeated writes create no duplicates. Existing entries keep their
                    // attributes, such as Hidden.
                    XElement foundProperty = dynamicProp.Elements("DynamicProperty").FirstOrDefault(e => e.Value == property.DispName);
                    if (foundProperty == null)
                        dynamicProp.Add(new XElement("DynamicProperty", property.DispName));
                }

                Save();
            }
            catch (Exception ex)
            {
                // Any failure is logged as a warning and swallowed, so the caller never sees an
                // exception.
                log.WarnFormat(
                    "SaveCategoryPropertiesToXmlFile(): Failed to write properties for category '{0}' in VaultDynamicProperties.xml: {1}",
                    categoryName, ex.Message);
            }
        }

        private XElement GetOrCreateDynamicPropertiesXElement(XElement rootElement, string categoryName,
            string entityType)
        {
            try
            {
                // Category and Type are compared ignoring case, so "Part" and "part" match the
                // same element. Only direct children of the root are searched.
                XElement foundElement = rootElement.Elements("DynamicPropertiesCategory").FirstOrDefault(x => ((string)x.Attribute("Category")).Equals(categoryName, StringComparison.InvariantCultureIgnoreCase) && ((string)x.Attribute("Type")).Equals(entityType, StringComparison.InvariantCultureIgnoreCase));
                if (foundElement == null)
                {
                    foundElement = new XElement("DynamicPropertiesCategory");
                    foundElement.SetAttributeValue("Category", categoryName);
                    foundElement.SetAttributeValue("Type", entityType);
                    rootElement.Add(foundElement);
                }

                return foundElement;
            }
            catch (Exception e)
            {
                log.Error(e);
            }
            // Reached only after a logged error. The caller then fails on the null, and its own
            // catch handles that.
            return null;
        }
    }
}
