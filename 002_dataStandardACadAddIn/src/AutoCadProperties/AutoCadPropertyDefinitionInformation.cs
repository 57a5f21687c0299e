/*
 * Reads add-in settings and property definitions from an XML document whose root must be
 * Configuration. The text of the PathDefinition, FileNameDefinition, SkipForProperties,
 * ShowCheckInDialog and TitleBlock children becomes string settings. Each PropertyDefinition under
 * PropertyDefinitions becomes an AutoCadPropertyDefinition keyed by its PropertyName. Instance
 * lazily builds one shared object from a SettingsDocument, while the internal constructor accepts
 * any document. Failures are logged rather than thrown: a bad root leaves every setting at its
 * default, and a bad entry drops only that entry.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Reflection;

using log4net;

using dataStandard.Interfaces.Interfaces;

namespace dataStandard.ACadAddIn.AutoCadProperties
{
    internal class AutoCadPropertyDefinitionInformation : IPropertyDefinitionInformation
    {
        #region static variables and functions
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static AutoCadPropertyDefinitionInformation _thePropDefs = null;
        #endregion

        #region IPropertyDefinitionCollection Members
        public static AutoCadPropertyDefinitionInformation Instance
        {
            // Created on the first read and reused by every later read.
            get { return _thePropDefs ?? (_thePropDefs = new AutoCadPropertyDefinitionInformation()); }
        }
        #endregion

        /// <summary>
        /// Keyed by PropertyName with the default case-sensitive comparer, so names that differ
        /// only in case are separate entries.
        /// </summary>
        private Dictionary<string, IPropertyDefinition> _propDefs = new Dictionary<string, IPropertyDefinition>();
        public IDictionary<string, IPropertyDefinition> Definitions
        {
            get { return _propDefs; }
        }

        string _sPathDefinition = null;
        public string PathDefinition { get { return _sPathDefinition; } }

        string _sFileNameDefinition = null;
        public string FileNameDefinition { get { return _sFileNameDefinition; } }

        public string SupportedFileTypes
        {
            get;
            private set;
        }

        /// <summary>
        /// Backs both SkipMyViewForProperties and SkipForProperties, so the two always return the
        /// same text. It stays empty until a SkipForProperties element is read.
        /// </summary>
        private string _sSkipForProperties = string.Empty;
        public string SkipMyViewForProperties
        {
            get { return _sSkipForProperties; }
        }

        public string SkipForProperties
        {
            get { return _sSkipForProperties; }
        }

        /// <summary>
        /// Stays True unless the configuration holds exactly False.
        /// </summary>
        private string _sShowCheckInDialog = "True";
        public string ShowCheckInDialog { get { return _sShowCheckInDialog; } }

        private string _sTitleBlockDefinition;
        public string TitleBlockDefinition { get { return _sTitleBlockDefinition; } }

        private AutoCadPropertyDefinitionInformation() : this(new SettingsDocument())
        {
        }

        /// <summary>
        /// Any exception that escapes the loader is logged here, so construction always completes,
        /// possibly with only some definitions filled.
        /// </summary>
        internal AutoCadPropertyDefinitionInformation(XmlDocument document)
        {
            Log.Debug("Enter AutoCadPropertyDefinitionCollection");
            try
            {
                FillPropertyDefinitionsFromConfigFile(document);
            }
            catch (Exception e1)
            {
                Log.ErrorFormat("Exception in AutoCadPropertyDefinitionCollection: {0}", e1.Message);
            }
            finally
            {
                Log.Debug("Leave AutoCadPropertyDefinitionCollection");
            }
        }

        private void FillPropertyDefinitionsFromConfigFile(XmlDocument xmlDoc)
        {
            try
            {
                XmlElement root = xmlDoc.DocumentElement;
                // The root name check ignores case, but the XPath child lookups below match case.
                // For example, <configuration> passes, yet <pathdefinition> is not found.
                if ((root == null) || (string.Compare(root.Name, "Configuration", StringComparison.OrdinalIgnoreCase) != 0))
                {
                    throw new XmlException("Expect <Configuration> as root node");
                }

                // SelectSingleNode takes only the first matching child, and a missing element
                // leaves the field at its default.
                XmlNode subnode = root.SelectSingleNode("PathDefinition");
                if (subnode != null) _sPathDefinition = subnode.InnerText;

                subnode = root.SelectSingleNode("FileNameDefinition");
                if (subnode != null) _sFileNameDefinition = subnode.InnerText;

                subnode = root.SelectSingleNode("SkipForProperties");
                if (subnode != null) _sSkipForProperties = subnode.InnerText;

                subnode = root.SelectSingleNode("ShowCheckInDialog");
                // Compares case-sensitively with bool.FalseString, so "False" is kept while
                // "false", "no" or an empty element all become "True".
                if (subnode != null)
                    _sShowCheckInDialog = subnode.InnerText.Equals(bool.FalseString) ? subnode.InnerText : bool.TrueString;

                subnode = root.SelectSingleNode("TitleBlock");
                if (subnode != null) _sTitleBlockDefinition = subnode.InnerText;

                // Without this element the settings read above still apply, but the dictionary
                // stays empty.
                XmlNode propDefs = root.SelectSingleNode("PropertyDefinitions");
                if (propDefs == null)
                {
                    Log.InfoFormat("FillPropertyDefinitionsFromConfigFile: No PropertyDefinitions found");
                    return;
                }


                // The descendant axis also finds PropertyDefinition elements nested at any depth
                // below PropertyDefinitions.
                XmlNodeList nodes = propDefs.SelectNodes("descendant::PropertyDefinition");
                if (nodes == null)
                {
                    Log.InfoFormat("FillPropertyDefinitionsFromConfigFile: No PropertyDefinition in PropertyDefinitions found");
                    return;
                }
                foreach (XmlNode node in nodes)
                {
                    // Stays empty until read, so an entry without PropertyName is logged with an
                    // empty name.
                    string propName = string.Empty;
                    try
                    {
                        if (node.Attributes == null) throw new ApplicationException("Attributes are missing");
                        if (node.Attributes["PropertyName"] == null)
                            throw new ApplicationException("'PropertyName' for PropertyDefinition is missing");
                        
                        propName = node.Attributes["PropertyName"].Value;
                        // A missing DataType means text, and an unrecognised one throws so the
                        // entry is skipped. Matching is case-sensitive, so "text" is rejected.
                        TypeCode dataType = TypeCode.String;
                        if (node.Attributes["DataType"] != null)
                        {
                            switch (node.Attributes["DataType"].Value)
                            {
                                case "Text":
                                    dataType = TypeCode.String;
                                    break;
                                case "Date":
                                    dataType = TypeCode.DateTime;
                                    break;
                                case "Boolean":
                                    dataType = TypeCode.Boolean;
                                    break;
                                case "Integer":
                                    dataType = TypeCode.Int32;
                                    break;
                                case "Double":
                                    dataType = TypeCode.Double;
                                    break;
                                default:
                                    throw new ApplicationException(string.Format("Unknown DataType for PropertyDefinition '{0}': {1}", propName, node.Attributes["DataType"].Value));
                            }
                        }

                        string initialValue = null;
                        if (node.Attributes["InitialValue"] != null)
                            initialValue = node.Attributes["InitialValue"].Value;

                        // Kept as the raw attribute string, not parsed into a bool.
                        object requiresValue = null;
                        if (node.Attributes["RequiresValue"] != null)
                            requiresValue = node.Attributes["RequiresValue"].Value;

                        List<string> listOfValues = new List<string>();
                        if (node.Attributes["ListValues"] != null)
                        {
                            // Splits on commas and drops empty pieces without trimming. For
                            // example, "A,,B" gives A and B, while "A, B" gives A and " B".
                            listOfValues = new List<string>(node.Attributes["ListValues"].Value.Split(new[] { ',' },
                                StringSplitOptions.RemoveEmptyEntries));
                        }

                        double minimumValue = double.MinValue;
                        if (node.Attributes["Minimum"] != null)
                            minimumValue = Convert.ToDouble(node.Attributes["Minimum"].Value);

                        double maximumValue = double.MaxValue;
                        if (node.Attributes["Maximum"] != null)
                            maximumValue = Convert.ToDouble(node.Attributes["Maximum"].Value);

                        string regex = null;
                        if (node.Attributes["Regex"] != null)
                            regex = node.Attributes["Regex"].Value;

                        // TryParse accepts True or False in any letter case. Any other text leaves
                        // the flag false without an error.
                        bool syncDWGPropsWithVault = false;
                        if (node.Attributes["SyncDWGProperty"] != null)
                            bool.TryParse(node.Attributes["SyncDWGProperty"].Value, out syncDWGPropsWithVault);

                        // Add throws on a repeated PropertyName, so the first definition wins and
                        // later duplicates are logged and ignored.
                        _propDefs.Add(propName,
                            new AutoCadPropertyDefinition(propName, dataType, initialValue, requiresValue,
                                listOfValues,
                                minimumValue, maximumValue, regex, syncDWGPropsWithVault));
                    }
                    catch (Exception e1)
                    {
                        // Catching per entry lets the loop go on with the remaining definitions.
                        Log.ErrorFormat("FillPropertyDefinitionsFromConfigFile: Ignore PropertyDefinition '{0}': {1}", propName, e1.Message);
                    }
                }
            }
            catch (Exception e1)
            {
                Log.ErrorFormat("Exception in FillPropertyDefinitionsFromConfigFile: {0}", e1.Message);
            }
            finally
            {
                Log.Debug("Leave FillPropertyDefinitionsFromConfigFile");
            }
        }
    }
}
