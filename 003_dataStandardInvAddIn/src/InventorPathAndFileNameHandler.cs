/*
 * Works out the folder and file name under which an Inventor document will be saved, and exposes
 * them as bindable properties. The constructor captures the fixed inputs: the initial file's
 * folder and name, the Inventor workspace (or the user's Personal folder), the document's
 * extension and assembly location, and the active project's folder. After a property collection is
 * assigned, every read of Path or FileName evaluates the configured definition through
 * EvaluateDefinition and stores the result, unless edit mode or the ignore flag prevents it. When
 * the collection's IsValid changes, FileName, Path and FullFileName are re-announced so bound
 * views read them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dataStandard.Interfaces.Interfaces;
using dataStandard.InvAddIn.InventorHelpers;
using System.ComponentModel;
using Inventor;
using System.Runtime.InteropServices;
using System.IO;
using System.Linq.Expressions;
using log4net;
using System.Reflection;
using dataStandard.UI;
using dataStandard.UI.Powershell;
using dataStandard.UI.ViewModel;

namespace dataStandard.InvAddIn
{
    public class InventorPathAndFileNameHandler : ViewModelBase, IPathAndFileNameHandler, INotifyPropertyChanged
    {
        private Inventor.Application _inventorApplication;
        private Inventor.DesignProjectManager _designProjectManager;
        /// <summary>
        /// Set only in the constructor; WorkSpacePath, SuggestedVaultPath and VaultVirtualPath all
        /// read it, so it stays null if the constructor fails before it is assigned.
        /// </summary>
        private readonly Inventor.DesignProject _activeDesignProject;

        private readonly bool _bEditMode;
        private readonly bool _copyMode;
        private readonly bool _saveCopyAsMode;
        private readonly bool _bIgnorePathDefinition;
        private string _sFileName = null;
        private string _sOrigFullFileName = null;
        private string _sExtension;
        private readonly bool _isGeneratedFileName;
        private readonly string _sInitialPath;
        private readonly string _sWorkspace;
        private readonly string _sVaultRoot;
        private readonly IPropertyDefinitionInformation _inventorPropertyDefinitionInformation;

        private string _assemblyPath;

        private IPropertyCollection _properties;
        /// <summary>
        /// Name lookup into the assigned property collection; it stays null until
        /// PropertyCollection is set, and Path and FileName skip definition evaluation while it is
        /// null.
        /// </summary>
        private IndexerForwarder<string, IProperty> _prop;
        private PropertyObserver<IPropertyCollection> _propColObserver;

        /// <summary>
        /// Holds the last path that was assigned or evaluated; the Path getter overwrites it as a
        /// side effect.
        /// </summary>
        private string _sPath = string.Empty;
        /// <summary>
        /// Only a prefix, because property placeholders go on to carry a bracketed name and a
        /// member, as in {Prop[Title].Value}.
        /// </summary>
        private const string PropTag = @"{Prop";
        private const string InitialPathTag = @"{InitialPath}";
        private const string WorkspaceTag = @"{Workspace}";
        private const string VaultRootTag = @"{VaultRoot}";
        private const string ExtensionTag = @"{EXT}";

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public InventorPathAndFileNameHandler(Inventor.Application invApp, Inventor._Document doc, IPropertyDefinitionInformation invPropDefs, string initialFilename, bool bEditMode, bool copyMode, bool saveCopyAsMode, bool bIgnorePathDefinition = false)
        {
            _inventorApplication = invApp;

            // Any exception here, including the argument checks below, is logged and swallowed, so
            // the object is still created with the fields after the failing step left at their
            // defaults.
            try {

                if (invApp == null)
                    throw new ArgumentNullException(@"invApp");
                if (doc == null)
                    throw new ArgumentNullException(@"doc");

                _designProjectManager = _inventorApplication.DesignProjectManager;
                _activeDesignProject = _designProjectManager.ActiveDesignProject;

                _inventorPropertyDefinitionInformation = invPropDefs;
                _bEditMode = bEditMode;
                _copyMode = copyMode;
                _saveCopyAsMode = saveCopyAsMode;
                _bIgnorePathDefinition = bIgnorePathDefinition;
                _sFileName = null;
                // For example "C:\Work\part1.ipt" gives the initial path "C:\Work" and the name
                // "part1.ipt"; an empty argument leaves the path empty and the name is filled from
                // the document's display name below.
                _sInitialPath = string.IsNullOrEmpty(initialFilename) ? string.Empty : System.IO.Path.GetDirectoryName(initialFilename);
                _sFileName = System.IO.Path.GetFileName(initialFilename);


                if (this._inventorApplication.FileLocations != null)
                    _sWorkspace = this._inventorApplication.FileLocations.Workspace;

                if (string.IsNullOrEmpty(_sWorkspace))
                    _sWorkspace = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                log.DebugFormat("worksp: {0}", _sWorkspace); 

                // An initial folder takes precedence over the workspace as the starting path.
                _sPath = string.IsNullOrEmpty(_sInitialPath) ? _sWorkspace : _sInitialPath;

                if (string.IsNullOrEmpty(_sFileName))
                {
                    _sFileName = doc.DisplayName;
                    string modelStateName = doc.ModelStateName;

                    // try to remove Model State from Display Name
                    if (_sFileName.Contains(modelStateName))
                        _sFileName = _sFileName.Replace(@"(" + modelStateName + @")", string.Empty).TrimEnd();
                }

                log.DebugFormat("name: {0}", _sFileName);

                _sExtension = doc.GetFileExtension();
                _assemblyPath = doc.GetAssemblyLocation();

                // Appends the document extension only when the name does not already end with it,
                // compared case-insensitively.
                if (_sFileName != null)
                {
                    if (!_sFileName.EndsWith(_sExtension, StringComparison.OrdinalIgnoreCase))
                        _sFileName += _sExtension;
                }

                // The folder of the active project file, from which vault paths are counted.
                _sVaultRoot = System.IO.Path.GetDirectoryName(_activeDesignProject.FullFileName);

            }
            catch (Exception err)
            {
                log.ErrorFormat("Exception in GenerateFilenameAndPath : {0}", err);
            }
        }
           
        public IPropertyCollection PropertyCollection
        {
            set
            {
                _properties = value;
                // Keys starting with "_" get "VDS" prefixed, so "_Category" finds "VDS_Category";
                // matching ignores case, and First throws when no property matches.
                _prop = new IndexerForwarder<string, IProperty>(key => _properties.Properties.First(prop => prop.Name.Equals(key.StartsWith("_") ? "VDS"+key : key, StringComparison.InvariantCultureIgnoreCase)), null);
                // Watches IsValid on the new collection so that its changes re-announce the name
                // properties.
                _propColObserver = new PropertyObserver<IPropertyCollection>(_properties).RegisterHandler(a => a.IsValid, PropertiesValidChanged);
            }
        }

        private void PropertiesValidChanged(IPropertyCollection propertyCollection)
        {
            OnPropertyChanged(@"FileName");
            OnPropertyChanged(@"Path");
            OnPropertyChanged(@"FullFileName");
        }

        public string Path
        {
            get
            {
                string sPathDef = _inventorPropertyDefinitionInformation.PathDefinition;
                    

                // Evaluation needs a non-empty definition and an assigned collection, and is
                // skipped in edit mode or when path definitions are ignored.
                if (!_bIgnorePathDefinition && !_bEditMode && (!string.IsNullOrEmpty(sPathDef)) && _prop!=null)
                {
                    string sNewPath = EvaluateDefinition(sPathDef);

                    // An empty result keeps the previous path instead of clearing it.
                    if (!string.IsNullOrEmpty(sNewPath))
                    {
                        // TrimEnd removes every trailing dot, so "C:\Vault\Parts\." becomes
                        // "C:\Vault\Parts\".
                        if (sNewPath.EndsWith(@"\."))
                            sNewPath = sNewPath.TrimEnd(new char[] {'.'});
                        _sPath = sNewPath;
                        log.DebugFormat("Setting path in get: {0}", _sPath);
                    }
                }

                return _sPath;
            }
            set
            {
                // In edit mode the value is dropped, but the change notification is still raised.
                if (!_bEditMode)
                {
                    _sPath = value;
                    log.DebugFormat("Setting path: {0}", _sPath);
                }
                else
                    log.Debug("Don't override path in edit mode");

                OnPropertyChanged(@"Path");
            }
        }

        public string FileName
        {
            get
            {
                string sFNDef = _inventorPropertyDefinitionInformation.FileNameDefinition;
                // Unlike Path, the file name is evaluated even when path definitions are ignored;
                // only edit mode or a missing definition or collection prevent it.
                if (!_bEditMode && (!string.IsNullOrEmpty(sFNDef)) && _prop!=null)
                {
                    string sNewFileName = EvaluateDefinition(sFNDef);

                    if (!string.IsNullOrEmpty(sNewFileName))
                    {
                        // The lower-cased EXT is appended only if the evaluated name does not
                        // already end with it in any case.
                        if (!sNewFileName.EndsWith(EXT.ToLower(), StringComparison.OrdinalIgnoreCase))
                            _sFileName = sNewFileName + EXT.ToLower();
                        else
                            _sFileName = sNewFileName;
                        log.DebugFormat("Setting filename in get: {0}", _sFileName);
                    }
                }

                return _sFileName;
            }
            set
            {
                if (!_bEditMode)
                {
                    _sFileName = value;
                    log.DebugFormat("Setting filename: {0}", _sFileName);
                }
                else
                    log.Debug("Don't overide filename in edit mode");

                OnPropertyChanged(@"FileName");
            }
        }
        public string OriginalFileName
        {
            get
            {
                // Falls back to the current, possibly evaluated, FileName until an original full
                // name has been set.
                return _sOrigFullFileName == null ? FileName : System.IO.Path.GetFileName(_sOrigFullFileName);
            }
        }
        public string FileNameNoExtension => _sFileName != null ? System.IO.Path.GetFileNameWithoutExtension(_sFileName) : null;
        /// <summary>
        /// Reading this runs both getters, so it also re-evaluates and stores the path and file
        /// name.
        /// </summary>
        public string FullFileName => System.IO.Path.Combine(Path, FileName);
        public string OriginalFullFileName { get { return _sOrigFullFileName ?? FullFileName; } set { _sOrigFullFileName = value; } }

        /// <summary>
        /// Returns the workspace relative to the project folder by cutting off as many characters
        /// as the project folder has; for example project file "C:\Proj\P.ipj" and workspace
        /// "C:\Proj\Work" give "\Work". Returns an empty string when the workspace is blank or the
        /// project folder is longer.
        /// </summary>
        public string WorkSpacePath
        {
            get
            {
                string sWorkspacePath = "";

                string sWorkspace = _activeDesignProject.WorkspacePath;

                if (string.IsNullOrWhiteSpace(sWorkspace))
                    return sWorkspacePath;

                string sProjectFilePath = _activeDesignProject.FullFileName;
                string sProjectDir = System.IO.Path.GetDirectoryName(sProjectFilePath);

                //get the pure path
                if (!string.IsNullOrEmpty(sProjectDir) && sProjectDir.Length <= sWorkspace.Length)
                {
                    sWorkspacePath = sWorkspace.Substring(sProjectDir.Length);
                }

                return sWorkspacePath;
            }
        }

        public string SuggestedVaultPath
        {
            get
            {
                string sVaultPath = "";

                try
                {
                    // For example workspace "C:\Proj\Work" and assembly path "C:\Proj\Work\Sub"
                    // give "\Work" + "\Sub" = "\Work\Sub"; if the assembly path is shorter than
                    // the workspace, Substring throws, the error is logged and an empty string is
                    // returned.
                    if (!string.IsNullOrWhiteSpace(_assemblyPath))
                        sVaultPath = WorkSpacePath + _assemblyPath.Substring(_activeDesignProject.WorkspacePath.Length);

                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }

                return sVaultPath;
            }
            
            internal set
            {
                _assemblyPath = value;
            }
        }

        public string VaultVirtualPath
        {
            get
            {
                string sVaultPath = "";

                try
                {
                    // A COM error while reading the project setting yields an empty string.
                    sVaultPath = _activeDesignProject.VaultVirtualPath;
                }
                catch (COMException)
                {
                }

                return sVaultPath;
            }
        }


        public bool EditMode => _bEditMode;
        public bool CopyMode => _copyMode;
        public bool SaveCopyAsMode => _saveCopyAsMode;


        public string EXT
        {
            get
            {
                // In save-copy-as mode the extension comes from the first entry of the
                // semicolon-separated VDS_Format value, matched by exact name, and replaces the
                // stored extension; for example "pdf;dwg" gives "PDF".
                if (_saveCopyAsMode && _properties != null)
                {
                    string sExtensions = _properties.Properties.First(p=> p.Name.Equals(@"VDS_Format")).Value.ToString();
                    _sExtension = sExtensions.Split(new[] { ';' }).First();
                }

                return _sExtension?.ToUpper();
            }
        }
        
        [Obsolete]
        public bool IsGeneratedFileName => _isGeneratedFileName;

        /// <summary>
        /// evaluate string definition
        /// for example {Prop[FileName_Description_Chooser]} + .000 -> Schraube-Mutter.000
        /// </summary>
        private string EvaluateDefinition(string sDef)
        {
            try
            {
                // Resolves placeholders left to right, always taking the first '{' and the first
                // '}' in the current string; the loop stops when no pair is left, when the closing
                // brace comes first, or when a pass left the string unchanged.
                int iPos = sDef.IndexOf('{');
                int iPosClosingBracket = sDef.IndexOf('}');

                string sDefinitionBeforeUpdate = null;

                while (iPos != -1 && iPosClosingBracket != -1)
                {
                    if (iPosClosingBracket <= iPos || sDefinitionBeforeUpdate == sDef)
                        break;

                    sDefinitionBeforeUpdate = sDef;

                    string sPropertyValue = null;
                    var pattern = sDef.Substring(iPos,
                        iPosClosingBracket - iPos + 1);

                    if (pattern.StartsWith(PropTag))
                    {
                        string sPropertyName = null;
                        string sMember = null;
                        int iPosEndOfSB;

                        // For "{Prop[Title].Value}" this gives "[Title].Value", then the name
                        // "Title" up to the last ']' and the member "Value" after the dot; without
                        // a ".member" part no value is produced.
                        var substringMatch = pattern.Substring(PropTag.Length).TrimEnd('}');

                        if (substringMatch.StartsWith(@"["))
                        {
                            if ((iPosEndOfSB = substringMatch.LastIndexOf("]")) != -1)
                            {
                                sPropertyName = substringMatch.Substring(1, iPosEndOfSB - 1);
                                substringMatch = substringMatch.Substring(sPropertyName.Length + 2);
                                if (substringMatch.StartsWith("."))
                                {
                                    sMember = substringMatch.Substring(1);
                                }
                            }
                        }

                        if (sPropertyName != null && sMember != null)
                        {
                            // An unknown name throws from the lookup; that is caught by the outer
                            // handler, which returns the string as far as it was resolved.
                            IProperty objProp = _prop[sPropertyName];

                            try
                            {
                                // Reads the public property named by the member through
                                // reflection; a null result becomes empty, and any failure is
                                // logged and leaves the value null.
                                sPropertyValue = (objProp.GetType()
                                                      .InvokeMember(sMember, BindingFlags.GetProperty, null, objProp, null) ?? string.Empty)
                                    .ToString();
                            }
                            catch (Exception err)
                            {
                                log.ErrorFormat("Exception in EvaluateDefinition - InvokeMember({0}) for {1}: {2}", sMember, sPropertyName, err.Message);
                            }
                        }
                    }
                    else if (pattern.Equals(InitialPathTag))
                        sPropertyValue = _sInitialPath;
                    else if (pattern.Equals(WorkspaceTag))
                        sPropertyValue = _sWorkspace;
                    else if (pattern.Equals(VaultRootTag))
                        sPropertyValue = _sVaultRoot;
                    else if (pattern.Equals(ExtensionTag))
                        sPropertyValue = EXT;

                    // replace only if not null otherwise remove from position iPos
                    if (!String.IsNullOrEmpty(sPropertyValue))
                        sDef = sDef.Replace(pattern, sPropertyValue);
                    else
                        sDef = sDef.Remove(iPos);

                    // Positions are searched again because the replacement or truncation has
                    // changed the string.
                    iPos = sDef.IndexOf('{');
                    iPosClosingBracket = sDef.IndexOf('}');

                }
            }
            catch (Exception err)
            {
                // The partly resolved string is returned, since each completed step has already
                // been written back to sDef.
                log.ErrorFormat("Exception in EvaluateDefinition: {0}", err.Message);
            }

            return sDef;
        }
    }
}
