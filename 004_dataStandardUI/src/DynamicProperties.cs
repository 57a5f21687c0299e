/*
 * Reads a per-category XML configuration and uses it to decide which properties are shown and in
 * what order. Execute must run first: it resets both lists, loads the document and reads the
 * matching category. PropertyFilter and GetCustomSort then read the state Execute left behind. A
 * property passes the filter when its display name is not hidden and it belongs to the current
 * category, and the sort wraps the configured name order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using dataStandard.Interfaces.Interfaces;
using log4net;

namespace dataStandard.UI
{
    public class DynamicProperties : IDynamicProperties
    {
        private readonly DsXmlLoader _dsXmlLoader;
        private XDocument _xDocument;
        private List<string> _hiddenList;
        private List<string> _list;
        private string _categoryName;
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public DynamicProperties(DsXmlLoader dsXmlLoader)
        {
            _dsXmlLoader = dsXmlLoader;
        }

        public void Execute(string categoryName)
        {
            _categoryName = categoryName;
            _hiddenList = new List<string>();
            _list = new List<string>();
            // The document is loaded again on every Execute, so changes to it take effect on the
            // next call.
            _xDocument = _dsXmlLoader.LoadOrCreateXDocument("DynamicProperties");
            ConfigureOrderAndHiddenList();
        }

        public bool PropertyFilter(object property)
        {
            var p = (IProperty)property;

            // Hidden wins over category membership: a hidden name is rejected even when the
            // property lists this category.
            if (_hiddenList.Contains(p.DispName)) { return false; }
            return p.CategoryNames.Contains(_categoryName);
        }

        public IComparer GetCustomSort()
        {
            return new CustomOrder(_list);
        }

        private void ConfigureOrderAndHiddenList()
        {
            try
            {
                if (_xDocument.Root != null)
                {
                    // The category match ignores case. Any exception raised while reading the
                    // document is logged by the catch below, and the lists stay partly or wholly
                    // empty.
                    var category = _xDocument.Root.Descendants("DynamicPropertiesCategory")
                        .FirstOrDefault(x => ((string)x.Attribute("Category")).Equals(_categoryName,
                            StringComparison.InvariantCultureIgnoreCase));
                    if (category != null)
                    {
                        _list.AddRange(category.Elements("DynamicProperty").Select(x => (string)x));
                        // Every DynamicProperty stays in the order list, hidden or not. Only those
                        // whose Hidden attribute reads as true also go into the hidden list.
                        _hiddenList.AddRange(category.Elements("DynamicProperty")
                            .Where(dp => (bool?)dp.Attributes("Hidden").FirstOrDefault() == true)
                            .Select(a => (string)a));
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("Issues found in the AutoCadDynamicProperties.xml!" + e);
            }
        }
    }
}
