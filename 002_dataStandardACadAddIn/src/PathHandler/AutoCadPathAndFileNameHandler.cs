/*
 * Works out the target folder and file name for a drawing, either from values set directly or by
 * expanding definitions that contain brace tags. The constructor seeds the workspace from the
 * vault working folder, or from Documents. The path comes from the initial path or workspace, and
 * the name and extension from the initial name or the document name, with .dwg as the default. The
 * Path and FileName getters expand their definitions again on every read until a setter runs;
 * FileName does so only after PropertyCollection is assigned. Edit mode disables both expansion
 * and setting. When property validity changes, notifications for FileName, Path and FullFileName
 * are raised.
 */
using Autodesk.AutoCAD.ApplicationServices;
using dataStandard.ACadAddIn.AutoCadProperties;
using dataStandard.ACadAddIn.VaultHelpers;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI;
using dataStandard.UI.ViewModel;
using log4net;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace dataStandard.ACadAddIn.PathHandler
{
    /// <summary>
    /// Generates the Path and Filename for the DataStandard Files
    /// </summary>
    class AutoCadPathAndFileNameHandler : ViewModelBase, IPathAndFileNameHandler
    {
        #region Fields
        string _sPath = null;
        string _sFileName = null;
        /// <summary>
        /// Extension including its dot, taken from the initial name or defaulted to ".dwg"; it is
        /// appended to generated names and exposed upper-cased by EXT.
        /// </summary>
        readonly string _sExtension = null;
        readonly string _sInitialPath = null;
        readonly string _sWorkspace = null;
        /// <summary>
        /// Null when the proxy throws, so {VaultRoot} then expands to nothing.
        /// </summary>
        readonly string _sVaultRoot = null;
        readonly bool _bEditMode;
        readonly bool _copyMode;

        /// <summary>
        /// Both guards stay true until the matching setter runs; after that the getter returns the
        /// stored value and stops evaluating the definition.
        /// </summary>
        bool _pathNameGuard = true;
        bool _fileNameGuard = true;
        bool _isGeneratedFileName = false;
        string _sOrigFullFileName = null;

        readonly IPropertyDefinitionInformation _autocadPropertyDefinitionInformation = null;
        AutoCadProperties.AutoCadProperties _properties = null;
        /// <summary>
        /// Looks properties up by name for {Prop[...]} tags; it stays null until PropertyCollection
        /// is assigned.
        /// </summary>
        IndexerForwarder<string, IProperty> _prop = null;
        /// <summary>
        /// Held in a field so the validity observer stays referenced for as long as the handler.
        /// </summary>
        PropertyObserver<AutoCadProperties.AutoCadProperties> _propColObserver = null;

        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Constructor
        public AutoCadPathAndFileNameHandler(Document doc,
            IPropertyDefinitionInformation propDefs,
            string sInitialPath, string sInitialFileName, bool editMode, bool copyMode)
        {
            Log.DebugFormat("Enter GenerateFilenameAndPath. sInitialPath={0}", sInitialPath);

            // Any exception here is logged and swallowed, so the object is still built, with the
            // fields not yet assigned left at their defaults.
            try
            {
                if (doc == null)
                    throw new ArgumentNullException("doc");

                _autocadPropertyDefinitionInformation = propDefs;
                _bEditMode = editMode;
                _copyMode = copyMode;

                _sInitialPath = sInitialPath;
                Log.DebugFormat("in path: {0}", _sInitialPath);
                _sFileName = sInitialFileName;

                try
                {
                    EDMSecurityProxy sec = new EDMSecurityProxy();
                    // The working folder is the local folder of the vault root "$".
                    _sWorkspace = _sVaultRoot = sec.CurrentWorkingFolder;
                    // Falls back to the user's Documents folder when the proxy reports no folder
                    // or throws; the vault root then stays empty.
                    if (string.IsNullOrEmpty(_sWorkspace))
                        _sWorkspace = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                catch (Exception e)
                {
                    _sWorkspace = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    Log.Error("exception while generating EDMSecurityProxy", e);
                }
                Log.DebugFormat("worksp: {0}", _sWorkspace);

                // An empty or null initial path falls back to the workspace.
                _sPath = string.IsNullOrEmpty(_sInitialPath) ? _sWorkspace : _sInitialPath;


                // Only null triggers the fallback; an empty name stays empty and then becomes
                // ".dwg" below.
                if (_sFileName == null)
                    _sFileName = doc.Name;

                Log.DebugFormat("name: {0}", _sFileName);

                // Example: "Part.DWG" keeps ".DWG"; "Drawing1" has no extension and becomes
                // "Drawing1.dwg".
                _sExtension = System.IO.Path.GetExtension(_sFileName);
                if (string.IsNullOrEmpty(_sExtension))
                {
                    _sExtension = ".dwg";
                    _sFileName += _sExtension;
                }
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Exception in GenerateFilenameAndPath: {0} \nInnerException: {1}", e.Message, e.InnerException?.Message);
            }
            finally
            {
                Log.Debug("Leave GenerateFilenameAndPath");
            }
        }
        #endregion

        #region Explicitly Implemented Interface
        public AutoCadProperties.AutoCadProperties PropertyCollection
        {
            set
            {
                _properties = value;
                // The key is matched case-insensitively, and a key starting with "_" is prefixed
                // with "VDS" (e.g. "_Title" matches "VDS_Title"). First throws when nothing
                // matches.
                _prop = new IndexerForwarder<string, IProperty>(key => _properties.Properties.First(prop => prop.Name.Equals(key.StartsWith("_") ? "VDS" + key : key, StringComparison.InvariantCultureIgnoreCase)), null);

                _propColObserver = new PropertyObserver<AutoCadProperties.AutoCadProperties>(_properties)
                    .RegisterHandler(a => a.IsValid, PropertiesValidChanged);
            }
        }
        #endregion
        #region ViewModel Methods
        /// <summary>
        /// File names built from {Prop} tags may change with the property values, so bindings are
        /// told to re-read all three names.
        /// </summary>
        void PropertiesValidChanged(AutoCadProperties.AutoCadProperties autoCadProperties)
        {
            OnPropertyChanged("FileName");
            OnPropertyChanged("Path");
            OnPropertyChanged("FullFileName");
        }
        #endregion
        #region Interface Implementation
        public string Path
        {
            get
            {
                // if the Path definition is specified then operate as written path
                string sPathDef = _autocadPropertyDefinitionInformation.PathDefinition;
                // Expansion happens only outside edit mode, when a path definition exists and no
                // setter has fixed the path. Unlike FileName, it does not wait for
                // PropertyCollection.
                if (!_bEditMode && !string.IsNullOrEmpty(sPathDef) && _pathNameGuard)
                {
                    string sPath = EvaluateDefinition(sPathDef);
                    if (!string.IsNullOrEmpty(sPath))
                    {
                        // TrimEnd removes every trailing dot, so "C:\Proj\." becomes "C:\Proj\".
                        if (sPath.EndsWith("\\."))
                            sPath = sPath.TrimEnd('.');

                        // Doubled backslashes from joining tag values with literal separators
                        // collapse to one, and a leading "\\" is restored afterwards. For example,
                        // "C:\W\\P1" becomes "C:\W\P1", and "\\srv\\share" becomes "\\srv\share".
                        _sPath = (sPath.StartsWith("\\\\") ? "\\" : string.Empty) + sPath.Replace("\\\\", "\\");
                        Log.DebugFormat("Setting path in get: {0}", sPath);
                    }
                }

                return _sPath;
            }
            set
            {
                // we never want to overide a change in edit mode.
                if (!_bEditMode)
                {
                    _sPath = value;
                    _pathNameGuard = false;
                    Log.DebugFormat("Setting path: {0}", _sPath);
                }
                else
                    Log.Debug("Don't override path in edit mode");

                OnPropertyChanged("Path");
            }
        }
        public string FileName
        {
            get
            {
                string sFileDef = _autocadPropertyDefinitionInformation.FileNameDefinition;
                if (!_bEditMode && !string.IsNullOrEmpty(sFileDef) && _prop != null && _fileNameGuard)
                {
                    string sName = EvaluateDefinition(sFileDef);
                    if (!string.IsNullOrEmpty(sName) && _prop != null)
                    {
                        // The check is case-sensitive: "A-100" becomes "A-100.dwg", "A-100.dwg" is
                        // kept as is, and "A-100.DWG" with extension ".dwg" becomes
                        // "A-100.DWG.dwg".
                        if (!sName.EndsWith(_sExtension))
                            _sFileName = sName + _sExtension;
                        else
                        {
                            _sFileName = sName;
                        }
                        Log.DebugFormat("Setting filename in get: {0}", _sFileName);
                    }
                }

                return (_sFileName);
            }
            set
            {
                // we never want to overide a change in edit mode.
                if (!_bEditMode)
                {
                    // An explicit name replaces the generated one for good, because the cleared
                    // guard stops further evaluation in the getter.
                    _sFileName = value;
                    _fileNameGuard = false;
                    Log.DebugFormat("Setting filename: {0}", _sFileName);
                }
                else
                    Log.Debug("Don't overide filename in edit mode");

                OnPropertyChanged("FileName");
            }
        }
        public string FileNameNoExtension
        {
            get
            {
                // Reads only the stored name and does not evaluate the definition, so it can lag
                // behind FileName until FileName has been read.
                if (_sFileName != null)
                    return System.IO.Path.GetFileNameWithoutExtension(_sFileName);
                else return null;
            }
        }
        public string FullFileName
        {
            get
            {
                Log.Debug("Getter FullFileName");
                // Both getters may evaluate their definitions and update the stored path and name
                // as a side effect.
                return System.IO.Path.Combine(Path, FileName);
            }
        }

        public bool EditMode
        {
            get { return _bEditMode; }
        }

        public bool IsGeneratedFileName => _isGeneratedFileName;

        public string EXT
        {
            get
            {
                return _sExtension?.ToUpper();
            }
        }

        public bool CopyMode => _copyMode;

        public string OriginalFileName
        {
            get
            {
                // With no original set, the current, possibly generated, name is returned instead.
                if (_sOrigFullFileName == null) return FileName;
                return System.IO.Path.GetFileName(_sOrigFullFileName);
            }
        }

        public string OriginalFullFileName
        {
            get
            {
                if (_sOrigFullFileName == null) return FullFileName;
                return _sOrigFullFileName;
            }
            set => _sOrigFullFileName = value;
        }

        #endregion

        #region InternalFunctions
        /// <summary>
        /// Expands brace tags one at a time. Each pass takes the text from the first '{' to the
        /// first '}' and replaces it with its value. A token without a value, or one that is not
        /// recognized, cuts the definition off at the token, so any later text is lost. Example:
        /// with workspace "C:\W", "{Workspace}\{Prop[Project].Value}" gives "C:\W\P1" when Project
        /// is "P1", and "C:\W\" when it is empty. Any exception returns the text expanded so far.
        /// </summary>
        string EvaluateDefinition(string sDef)
        {
            try
            {
                int firstindex = sDef.IndexOf('{');
                int lastindex = sDef.IndexOf('}');
                string last = null;

                // The loop ends when no braces remain, when '}' comes before '{', or when a pass
                // leaves the text unchanged, which stops endless loops when a value reproduces its
                // own token.
                while (firstindex != -1 &&
                    lastindex != -1 &&
                    lastindex > firstindex &&
                    last != sDef)
                {
                    last = sDef;

                    string newValue = null;
                    string s = sDef.Substring(firstindex, lastindex - firstindex + 1);

                    if (s.StartsWith(PropTag))
                    {
                        // get property
                        int ni;
                        string name = null;
                        string member = null;
                        string propType = s.Substring(PropTag.Length).TrimEnd('}');
                        // Parses "{Prop[Title].Value}" into name "Title" and member "Value"; a
                        // token without "[...]" or without ".member" gets no value and truncates
                        // the definition.
                        if (propType.StartsWith("[") && ((ni = propType.IndexOf("]")) != -1))
                        {
                            name = propType.Substring(1, ni - 1);
                            propType = propType.Substring(name.Length + 2); // [name]
                            if (propType.StartsWith("."))
                                member = propType.Substring(1);  // .member
                        }

                        if (name != null && member != null)
                        {
                            // If this lookup throws, the outer catch logs the error and returns
                            // the partly expanded definition.
                            IProperty pd = _prop[name];

                            try
                            {
                                // Reads the member by name from the property's runtime type; a
                                // null result becomes "" and therefore truncates the definition.
                                newValue = (pd.GetType().InvokeMember(member,
                                    BindingFlags.GetProperty, null, pd, null) ?? string.Empty).ToString();
                            }
                            catch (Exception e)
                            {
                                Log.ErrorFormat("Exception in EvaluateDefinition - InvokeMember({0}) for {1}: {2}", member, name, e.Message);
                            }
                        }
                    }
                    else if (s == InitialPathTag)
                        newValue = _sInitialPath;
                    else if (s == WorkspaceTag)
                        newValue = _sWorkspace;
                    else if (s == VaultRootTag)
                        newValue = _sVaultRoot;
                    else if (s == ExtensionTag)
                        newValue = EXT;

                    sDef = !string.IsNullOrEmpty(newValue) ? sDef.Replace(s, newValue) : sDef.Remove(firstindex);

                    firstindex = sDef.IndexOf('{');
                    lastindex = sDef.IndexOf('}');
                }
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Exception in EvaluateDefinition: {0}", e.Message);
            }

            return sDef;
        }

        public string SuggestedVaultPath
        {
            get { return string.Empty; }
        }

        public string WorkSpacePath => _sWorkspace;

        public string VaultVirtualPath => string.Empty;

        public bool SaveCopyAsMode => false;
        #endregion

        #region Constants
        /// <summary>
        /// The other tags must match the whole token exactly and with the same case; PropTag is
        /// only a prefix, followed by "[name].member}".
        /// </summary>
        const string PropTag = "{Prop";
        const string InitialPathTag = "{InitialPath}";
        const string WorkspaceTag = "{Workspace}";
        const string VaultRootTag = "{VaultRoot}";
        const string ExtensionTag = "{EXT}";
        #endregion
    }
}
