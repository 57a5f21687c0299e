/*
 * Decides which properties a view shows, and in what order, for one category and entity type,
 * using the XML held by an IDsXmlLoader. Execute must run first. It stores the category and type,
 * loads the document, and fills the order list and hidden list from the matching
 * DynamicPropertiesCategory element. PropertyFilter then uses the hidden list and category name,
 * and GetCustomSort wraps the order list in a CustomOrder. WriteCategoryProperties hands the shown
 * properties back to the loader to be recorded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

using CreateObject.WPF;

using log4net;

namespace CreateObject
{
    public class DynamicProperties : IDynamicProperties
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IDsXmlLoader _dsXmlLoader;
        private XDocument _xDocument;
        /// <summary>
        /// Display names whose DynamicProperty element carries Hidden="true". PropertyFilter
        /// rejects these.
        /// </summary>
        private readonly List<string> _hiddenList;
        /// <summary>
        /// Every stored display name in file order, hidden ones included. This sets the sort order.
        /// </summary>
        private readonly List<string> _list;
        private string _categoryName;
        private string _enitityType;

        public DynamicProperties(IDsXmlLoader dsXmlLoader)
        {
            _dsXmlLoader = dsXmlLoader;
            _hiddenList = new List<string>();
            _list = new List<string>();
        }

        public void WriteCategoryProperties(IEnumerable<IProperty> collectionViewFilteredProperties)
        {
            // Does nothing until Execute has set both the category and the type.
            if (string.IsNullOrEmpty(_categoryName) || string.IsNullOrEmpty(_enitityType))
                return;

            _dsXmlLoader.WriteCategoryPropertiesToXmlFile(_enitityType, _categoryName,
                collectionViewFilteredProperties);
        }

        public void Execute(string categoryName, string type)
        {
            // Clearing first stops entries from piling up across repeated Execute calls.
            _list.Clear();
            _hiddenList.Clear();

            _categoryName = categoryName;

            _xDocument = _dsXmlLoader.LoadOrCreateXDocument("DynamicProperties");
            _enitityType = type;
            ConfigureOrderAndHiddenList();
        }

        /// <summary>
        /// Accepts a property only if it is a user property, is not hidden, and has a category
        /// configuration whose name matches the current category ignoring case. For example, a user
        /// property in category "Part" passes after Execute("part", ...).
        /// </summary>
        public bool PropertyFilter(object property)
        {
            IProperty selectedPrperty = (IProperty) property;
            
            if (selectedPrperty.IsUserProperty == false)
                return false;
            if (_hiddenList.Contains(selectedPrperty.DispName))
                return false; //hide
            if (selectedPrperty.CatCfgs == null || selectedPrperty.CatCfgs.Any() == false)
                return false;
            if (selectedPrperty.CatCfgs.Any(c => c.Cat.Name.Equals(_categoryName, StringComparison.InvariantCultureIgnoreCase)))
                return true;

            return false;
        }

        public IComparer GetCustomSort()
        {
            // CustomOrder copies the list when it is built, so a later Execute does not change a
            // comparer that was already handed out.
            return new CustomOrder(_list);
        }

        private void ConfigureOrderAndHiddenList()
        {
            // Any failure, such as an unparsable Hidden value, is ignored and leaves the lists
            // partly or fully filled.
            try
            {
                if (_xDocument.Root != null)
                {
                    // Descendants searches at any depth, while the loader adds categories only as
                    // direct children of the root.
                    XElement foundElement = _xDocument.Root.Descendants("DynamicPropertiesCategory")
                        .FirstOrDefault(x => ((string) x.Attribute("Category")).Equals(_categoryName, StringComparison.InvariantCultureIgnoreCase) && ((string)x.Attribute("Type")).Equals(_enitityType, StringComparison.InvariantCultureIgnoreCase));

                    if (foundElement != null)
                    {
                        _list.AddRange(foundElement.Elements("DynamicProperty").Select(x => (string) x));

                        _hiddenList.AddRange(
                                foundElement.Elements("DynamicProperty")
                                    .Where(dp => (bool?) dp.Attributes("Hidden").FirstOrDefault() == true)
                                    .Select(a => (string) a));
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
    }
}
