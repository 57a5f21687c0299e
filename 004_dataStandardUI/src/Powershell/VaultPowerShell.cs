/*
 * Hosts PowerShell for the UI. A singleton is created on first use and sets the process execution
 * policy once. Each new runspace is then built from a fresh session state that imports the .ps1,
 * .psm1 and .psd1 files found directly in the configured add-in directories, but only those that
 * tokenize without errors, and it gets two VaultDiag variables bound to that runspace. GetRunspace
 * keeps one shared runspace until CleanRunspace disposes it, while GetPS builds a separate
 * runspace on each call. ValidatePScriptRequiresValue runs a script in the shared runspace and
 * reads its last output as a boolean; errors are logged and, unless suppressed, shown in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Reflection;
using System.Threading;
using log4net;
using Common.Wpf;
using dataStandard.UI.ViewModel;

// ReSharper disable once CheckNamespace
namespace dataStandard.UI.Powershell
{
    public class VaultPowerShell
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set by the first Instance call, which is also the only call that runs Initialize.
        /// </summary>
        private static VaultPowerShell _instance;
        /// <summary>
        /// Replaced by InitModules each time a runspace is created, so variables added to an
        /// earlier session state do not carry over.
        /// </summary>
        private InitialSessionState _iss;
        private Runspace _runspace;
        private readonly VdsConfigurationManager _vdsConfigManager;
        /// <summary>
        /// When true, parse and runtime errors are only logged, with no dialog.
        /// </summary>
        private bool _suppressErrorDialog;
        private readonly IErrorReporter _errorReporter;


        private VaultPowerShell()
        {
            _vdsConfigManager = new VdsConfigurationManager(new MyViewSettings(), new FileImpl());
            _errorReporter = new ErrorReporter();
        }

        public static VaultPowerShell Instance()
        {
            if (_instance == null)
            {
                _instance = new VaultPowerShell();
                _instance.Initialize();
            }
            return _instance;
        }

        private void CreateSessionState()
        {
            // This default state is used only by EnableScriptingExecutionInProcess;
            // LoadGlobalModules replaces it before any runspace is handed out.
            _iss = InitialSessionState.CreateDefault();
        }

        private Runspace CreateRunspace()
        {
            // Rescans the add-in directories first, so script files changed on disk are picked up
            // by each newly created runspace.
            InitModules();
            var rs = RunspaceFactory.CreateRunspace(_iss);
            // An STA apartment on the caller's thread means script code runs on the calling
            // thread, as UI objects created by scripts need.
            rs.ApartmentState = ApartmentState.STA;
            rs.ThreadOptions = PSThreadOptions.UseCurrentThread;
            rs.Open();
            log.Debug("runspace is open");
            // Each runspace gets its own diagnostics objects pointing back at it, reachable from
            // scripts as $myViewDiag and $dsDiag.
            var myVaultDiag = new VaultDiag { CurrentRunspace = rs };
            rs.SessionStateProxy.SetVariable("myViewDiag", myVaultDiag);
            var dsDiag = new VaultDiag { CurrentRunspace = rs };
            rs.SessionStateProxy.SetVariable("dsDiag", dsDiag);
            return rs;            
        }

        private void EnableScriptingExecutionInProcess()
        {
            // A throwaway runspace used only to run the policy command; it is closed and disposed
            // afterwards.
            using (
                var runspacePs = RunspaceFactory.CreateRunspace(_iss)
                )
            {
                runspacePs.Open();
                log.Debug("runspace is open");

                using (
                    PowerShell powerShell =
                        PowerShell.Create().AddScript("Set-ExecutionPolicy -Scope process remotesigned"))
                {
                    powerShell.Runspace = runspacePs;
                    var psResults = powerShell.Invoke();
                    if (psResults.Count > 0)
                        log.DebugFormat("Result from invoke: {0}", psResults[0]);
                }
                runspacePs.Close();
                log.Debug("runspace is closed");
            }
        }

        /// <summary>
        /// parse input file(s) for valid powershell scripts
        /// </summary>
        /// <param name="addInDirectory"></param>
        /// <returns></returns>
        private IEnumerable<string> ParseScriptFiles(string addInDirectory)
        {
            var validScripts = new List<string>();
            if (Exists(addInDirectory))
            {
                // Only files directly in the directory are listed, and the extensions are matched
                // case-insensitively.
                var scriptFiles = Directory.GetFiles(addInDirectory).Where(
                    a =>
                    a.EndsWith(".ps1", StringComparison.InvariantCultureIgnoreCase) ||
                    a.EndsWith(".psm1", StringComparison.InvariantCultureIgnoreCase) ||
                    a.EndsWith(".psd1", StringComparison.InvariantCultureIgnoreCase)).ToArray();
                foreach (var file in scriptFiles)
                {
                    Collection<PSParseError> parsErrors;
                    var script = File.ReadAllText(file);
                    // Tokenizing only checks syntax and runs nothing; a file with any error is
                    // left out, and only its first error is reported.
                    PSParser.Tokenize(script, out parsErrors);
                    if ((parsErrors != null) && (parsErrors.Count > 0))
                    {
                        var parseError = parsErrors[0];
                        log.Error(parseError.Message);
                        if (!_suppressErrorDialog)
                        {
                            var errorViewModel = new ErrorViewModel(true)
                            {
                                MessageTitle = "DataStandard Powershell Error",
                                Description = "Error occured while parsing the powershell script file:",
                                FileName = file,
                                Message  =parseError.Message,
                                StrackTrace = string.Format("At {0}, Line {1} Postion {2}",
                                parseError.Token.Content, parseError.Token.StartLine,
                                parseError.Token.StartColumn)
                            };
                            _errorReporter.ReportError(errorViewModel);
                        }
                    }
                    else
                        validScripts.Add(file);
                }
            }
            else
            {
                log.InfoFormat("Module Directory not found: {0}", addInDirectory);
            }
            return validScripts;
        }

        private void LoadGlobalModules(string[] scriptFiles)
        {
            // Starts from a new default state on every call, dropping modules and variables from
            // the previous one.
            _iss = InitialSessionState.CreateDefault();
            if (scriptFiles.Any())
            {
                // Aggregate throws on an empty sequence, which is why the Any check guards it; the
                // file names are joined with ";".
                log.InfoFormat("Loading modules: {0}", scriptFiles.Aggregate((a, b) => a + ";" + b));
                _iss.ImportPSModule(scriptFiles);
                log.Info("Global modules loaded");
            }
            else
            {
                log.Info("No modules to load");
            }
        }

        private  bool Exists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// Order matters: EnableScriptingExecutionInProcess opens a runspace from _iss, so the
        /// session state must exist first.
        /// </summary>
        private void Initialize()
        {
            //Exists only for VaultPowerShell instance
            CreateSessionState();
            log.Info("SessionState created");    
            //Do not save .ps file changed, sequency inportant
            EnableScriptingExecutionInProcess();
            log.Debug("scripting activated");
        }

        private void InitModules()
        {
            // A directory that does not exist is logged by ParseScriptFiles and contributes no
            // scripts.
            IEnumerable<string> addinDirectories = _vdsConfigManager.GetPowershellAddinDirectories();
            var validScripts = new List<string>();

            foreach (var scriptdir in addinDirectories)
            {
                validScripts.AddRange(ParseScriptFiles(scriptdir));
                log.Info("Parsed script files");
            }
            LoadGlobalModules(validScripts.ToArray());
            

        }

        public PowerShell GetPS()
        {
            // The runspace is new on each call and is not stored here, so the caller owns it and
            // must dispose it.
            var ps = PowerShell.Create();
            ps.Runspace = CreateRunspace();
            return ps;
        }

        public Runspace GetRunspace()
        {
            // Created on first use and reused by every caller until CleanRunspace disposes it.
            if (_runspace == null)
                _runspace = CreateRunspace();

            return _runspace;
        }

        public void CleanRunspace()
        {
            if (_runspace != null)
            {
                _runspace.Dispose();
                _runspace = null;
            }

            if (_iss != null)
            {
                // After _iss is set to null, the next CreateRunspace rebuilds it through
                // InitModules, so cleaning and then asking again still works.
                _iss.Variables.Clear();
                _iss = null;
            }
        }

        public bool ValidatePScriptRequiresValue(object  requiresValue)
        {
            var result = true;
            using (var pipeline = GetRunspace().GetPipeline())
            {
                // The value's ToString text is run as the script, for example the name of a
                // function to call.
                pipeline.Commands.AddScript(requiresValue.ToString());

                PSObject rtnVal = null;
                try
                    {                   
                        // Only the last output object counts; for example, a script that outputs
                        // "x" and then $true yields true.
                        rtnVal = pipeline.Invoke().LastOrDefault();

                        if (rtnVal != null)
                        {
                            // A result that is not a bool throws InvalidCastException, which the
                            // handler below turns into false.
                            result = (bool)rtnVal.ImmediateBaseObject;
                        }
                        else
                        {
                            log.ErrorFormat(
                                "There is not a valid return value. Please check the function {0}.", requiresValue);
                            result = false;
                        }
                    }
                catch (InvalidCastException icEx)
                {
                    log.ErrorFormat(
                        "The {0} is not a valid result. Please check the function {1}. {2}", rtnVal.ImmediateBaseObject,
                        requiresValue, icEx);
                    result = false;
                }
                catch (PSInvalidOperationException psiEx)  
                {
                    log.ErrorFormat("Exception : " + psiEx.Message);
                }
                
                catch (RuntimeException rtEx)
                {
                    log.ErrorFormat("Exception : " + rtEx);
                    result = false;
                    if (!_suppressErrorDialog)
                        _errorReporter.ReportError(rtEx,  requiresValue?.ToString() ?? "");
                }
                finally
                {
                    // Runs whatever the outcome and drains the pipeline's non-terminating errors
                    // into the log.
                    if (pipeline.Error.Count > 0)
                    {
                        var errors = pipeline.Error.ReadToEnd();
                        foreach (var error in errors)
                        {
                            log.Error(error);
                        }
                    }
                }    
            }
            return result;
        }

        /// <summary>
        /// Called with no argument, this suppresses dialogs; pass false to show them again.
        /// </summary>
        public void SuppressErrorDialog( bool suppressErrorDialog = true)
        {
            _suppressErrorDialog = suppressErrorDialog;
        }
    }
}
