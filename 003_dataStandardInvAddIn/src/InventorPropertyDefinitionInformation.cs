/*
 * Reads add-in settings and property definitions from an XML configuration document whose root is
 * <Configuration>, and shares the result through one lazily created instance. The constructor runs
 * FillPropertyDefinitionsFromConfigFile once: optional top-level elements set plain string
 * settings, and each PropertyDefinition element under PropertyDefinitions becomes an
 * InventorPropertyDefinition in a case-insensitive dictionary keyed by its PropertyName. Failures
 * are logged instead of thrown. A wrong root leaves every default, and a malformed single
 * definition is skipped while the rest still load. Unit tests can swap the shared instance through
 * SetInstanceForUnitTest.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using dataStandard.Interfaces.Interfaces;
using log4net;

namespace dataStandard.InvAddIn
{
    public class InventorPropertyDefinitionInformation : IPropertyDefinitionInformation
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Null until Instance is first read or a test assigns it; it holds the object that every
        /// later Instance read returns.
        /// </summary>
        private static IPropertyDefinitionInformation _thePropDefs = null;
        /// <summary>
        /// The first read builds the object from a SettingsDocument through the private
        /// constructor, so the configuration is parsed once and then reused.
        /// </summary>
        public static IPropertyDefinitionInformation Instance
        { get { return _thePropDefs ?? (_thePropDefs = new InventorPropertyDefinitionInformation()); } }

        /// <summary>
        /// Assigning null makes the next Instance read build and parse a fresh instance.
        /// </summary>
        internal static IPropertyDefinitionInformation SetInstanceForUnitTest
        { set { _thePropDefs = value; } }
        /// <summary>
        /// Casts the SettingsDocument to XmlDocument and hands it to the internal constructor,
        /// which does the parsing.
        /// </summary>
        private InventorPropertyDefinitionInformation() : this((XmlDocument)new SettingsDocument())
        {
        }

        /// <summary>
        /// Keys ignore case under the invariant culture, so "Title" and "TITLE" are the same
        /// property, and a second definition with that name fails on Add.
        /// </summary>
        private readonly Dictionary<string, IPropertyDefinition>
            _propDefs = new Dictionary<string, IPropertyDefinition>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Stays empty when the configuration has no SkipForProperties element.
        /// </summary>
        private string _sSkipForProperties = string.Empty; // fill from Inventor.cfg

        /// <summary>
        /// Null unless a PathDefinition element is present; the same holds for the file-name and
        /// file-type settings below.
        /// </summary>
        private string _sPathDefinition;
        private string _sFileNameDefinition;
        /// <summary>
        /// Holds only "True" or "False" after parsing; see the normalisation in
        /// FillPropertyDefinitionsFromConfigFile.
        /// </summary>
        private string _sShowCheckInDialog = "True";
        private string _sSupportedFileTypes;

        /// <summary>
        /// Internal so tests can pass their own XmlDocument; any exception from parsing is logged,
        /// and the object still gets built with whatever was read.
        /// </summary>
        internal InventorPropertyDefinitionInformation(XmlDocument document)
        {
            try
            {
                FillPropertyDefinitionsFromConfigFile(document);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Exception in InventorPropertyDefinitionInformation: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Vault Properties as defined in Inventor.cfg
        /// </summary>
        public IDictionary<string, IPropertyDefinition> Definitions { get { return _propDefs; } }

        /// <summary>
        /// Path definition read from the configuration
        /// </summary>
        public string PathDefinition
        { get { return _sPathDefinition; } }

        /// <summary>
        /// Filename definition read from the configuration
        /// </summary>
        public string FileNameDefinition
        { get { return _sFileNameDefinition; } }
        /// <summary>
        /// Raw inner text of SupportedFileTypes, not split or checked here; null when absent.
        /// </summary>
        public string SupportedFileTypes
        { get { return _sSupportedFileTypes; } }

        /// <summary>
        /// Test if dialog for showing "Check In" dialog will be shown
        /// </summary>
        public string ShowCheckInDialog
        { get { return _sShowCheckInDialog; } }

        /// <summary>
        /// Raw inner text of SkipForProperties, not parsed here.
        /// </summary>
        public string SkipForProperties
        { get { return _sSkipForProperties; } }

        private void FillPropertyDefinitionsFromConfigFile(XmlDocument xmlDoc)
        {
            // fill settings from config file Inventor.cfg
            try
            {
                // test root node Configuration as XmlElement
                XmlElement xmlEleRoot = xmlDoc.DocumentElement;
                // Case-insensitive compare, so <configuration> is accepted. Throwing jumps to the
                // outer catch, which leaves all defaults and an empty dictionary.
                if (xmlEleRoot == null || string.Compare(xmlEleRoot.Name, "Configuration", true) != 0)
                    throw new XmlException("Expect <Configuration> as root node");

                // "PathDefinition" is not necessary
                XmlNode xmlNodePathDefinition = xmlEleRoot.SelectSingleNode("PathDefinition");
                // SelectSingleNode with a bare name matches only a direct child of the root, and
                // the first one when several exist.
                if (xmlNodePathDefinition != null)
                    _sPathDefinition = xmlNodePathDefinition.InnerText;

                // "FileNameDefinition" is not necessary
                XmlNode xmlNodeFileNameDefinition = xmlEleRoot.SelectSingleNode("FileNameDefinition");
                if (xmlNodeFileNameDefinition != null)
                    _sFileNameDefinition = xmlNodeFileNameDefinition.InnerText;

                // "SupportedFileTypes" is not necessary
                XmlNode xmlNodeSupportedFileTypes = xmlEleRoot.SelectSingleNode("SupportedFileTypes");
                if (xmlNodeSupportedFileTypes != null)
                    _sSupportedFileTypes = xmlNodeSupportedFileTypes.InnerText;

                // "SkipForProperties" is not necessary and defaults to string.Empty
                XmlNode xmlNodeSkipForProperties = xmlEleRoot.SelectSingleNode("SkipForProperties");
                if (xmlNodeSkipForProperties != null)
                    _sSkipForProperties = xmlNodeSkipForProperties.InnerText;

                // "ShowCheckInDialog" is not necessary and defaults to "True"
                XmlNode xmlNodeShowCheckInDialog = xmlEleRoot.SelectSingleNode("ShowCheckInDialog");
                // Equals is case-sensitive, so only an exact "False" is kept. "false", "0" or
                // empty text all become "True".
                if (xmlNodeShowCheckInDialog != null)
                    _sShowCheckInDialog = xmlNodeShowCheckInDialog.InnerText.Equals(Boolean.FalseString)
                                              ? xmlNodeShowCheckInDialog.InnerText
                                              : Boolean.TrueString;

                // test PropertyDefinitions as XmlElement
                XmlNode xmlNodePropertyDefinitions = xmlEleRoot.SelectSingleNode("PropertyDefinitions");
                // The settings read above are already stored; only the dictionary stays empty.
                if (xmlNodePropertyDefinitions == null)
                {
                    log.InfoFormat("FillPropertyDefinitionsFromConfigFile: No PropertyDefinitions found");
                    return;
                }

                // The descendant axis finds PropertyDefinition elements at any depth under
                // PropertyDefinitions, not only direct children.
                XmlNodeList listOfXmlPropDefs = xmlNodePropertyDefinitions.SelectNodes("descendant::PropertyDefinition");
                if (listOfXmlPropDefs == null)
                {
                    log.InfoFormat("FillPropertyDefinitionsFromConfigFile: No PropertyDefinition in PropertyDefinitions found");
                    return;
                }

                foreach (XmlNode xmlPropDef in listOfXmlPropDefs)
                {
                    // define variable here to have it available in log
                    string sPropName = string.Empty;
                    // A try per definition, so one bad element is logged and skipped without
                    // stopping the loop. sPropName is declared outside so the log can name it.
                    try
                    {
                        #region PropertyName
                        if (xmlPropDef.Attributes == null)
                            throw new ApplicationException("Attributes are missing");
                        // A definition without PropertyName is skipped, and it is logged with an
                        // empty name.
                        if (xmlPropDef.Attributes["PropertyName"] == null)
                            throw new ApplicationException("'PropertyName' for PropertyDefinition is missing");
                        sPropName = xmlPropDef.Attributes["PropertyName"].Value;
                        #endregion PropertyName

                        #region DataType optionally. default: TypeCode.String
                        TypeCode dataType = TypeCode.String;
                        if (xmlPropDef.Attributes["DataType"] != null)
                        {
                            // The match is case-sensitive. "text" or "Int" reaches the default
                            // branch, and the whole definition is dropped.
                            switch (xmlPropDef.Attributes["DataType"].Value)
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
                                    throw new ApplicationException(
                                        string.Format(
                                            "Unknown DataType for PropertyDefinition '{0}': {1}"
                                            , sPropName, xmlPropDef.Attributes["DataType"].Value));
                            }
                        }
                        #endregion DataType optionally. default: TypeCode.String

                        // InitialValue optionally. no default
                        string initialValue = null;
                        if (xmlPropDef.Attributes["InitialValue"] != null)
                            initialValue = xmlPropDef.Attributes["InitialValue"].Value;
                        // Kept apart from InitialValue and null when absent; both go to the
                        // definition unchanged.
                        string initialCopyValue = null;
                        if (xmlPropDef.Attributes["InitialCopyValue"] != null)
                            initialCopyValue = xmlPropDef.Attributes["InitialCopyValue"].Value;

                        // RequiresValue optionally. required to pass CheckIn if true, not required if False. default: undefined
                        object requireValue = null;
                        // Stored as the raw attribute string, not parsed into a bool. Null means
                        // the requirement is undefined.
                        if (xmlPropDef.Attributes["RequiresValue"] != null)
                            requireValue = xmlPropDef.Attributes["RequiresValue"].Value;

                        // ListValues optionally. for list of possible values
                        List<string> listValues = new List<string>();
                        // Splits on commas and drops empty pieces without trimming, so "A,,B, C"
                        // yields "A", "B" and " C".
                        if (xmlPropDef.Attributes["ListValues"] != null)
                            listValues = new List<string>(xmlPropDef.Attributes["ListValues"].Value
                                .Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));

                        // Minimum optionally. 
                        double minimum = Double.MinValue;
                        if (xmlPropDef.Attributes["Minimum"] != null)
                            minimum = Convert.ToDouble(xmlPropDef.Attributes["Minimum"].Value);

                        // Maximum optionally.
                        double maximum = Double.MaxValue;
                        if (xmlPropDef.Attributes["Maximum"] != null)
                            maximum = Convert.ToDouble(xmlPropDef.Attributes["Maximum"].Value);

                        // Regex optionally
                        string regex = string.Empty;
                        // An empty string stands for no pattern.
                        if (xmlPropDef.Attributes["Regex"] != null)
                            regex = xmlPropDef.Attributes["Regex"].Value;

                        // Dictionary.Add throws on a name already present (ignoring case). The
                        // catch below logs it, so the first definition with a given name wins and
                        // later ones are dropped.
                        _propDefs.Add(sPropName, new InventorPropertyDefinition
                            (sPropName, dataType, initialValue, initialCopyValue, 
                            requireValue, listValues, minimum, maximum, regex));
                    }
                    catch (Exception ex)
                    {
                        // ignore PropertyDefinition in case of a misconfiguration
                        log.ErrorFormat("FillPropertyDefinitionsFromConfigFile: Ignore PropertyDefinition '{0}': {1}",
                            sPropName, ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // return no PropertyDefinitions in case of a misconfiguration
                log.ErrorFormat("Exception in FillPropertyDefinitionsFromConfigFile: {0}", ex.Message);
            }
        }
    }
}
