/*
 * Contract for loading or creating an XML document, writing one category's filtered properties
 * into it, and saving it.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace CreateObject
{
	public interface IDsXmlLoader
	{
		void Save();
		XDocument LoadOrCreateXDocument(string root);
		void WriteCategoryPropertiesToXmlFile(string entityType, string categoryName, IEnumerable<WPF.IProperty> collectionViewFilteredProperties);
	}
}
