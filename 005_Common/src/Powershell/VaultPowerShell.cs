/*
 * Lazily created singleton that prepares one PowerShell session state and hands out runspaces
 * built from it. Initialize creates the default state, sets a process-scoped RemoteSigned
 * execution policy, and registers the .ps1, .psm1 and .psd1 files from the configured add-in
 * folders as modules. Every runspace created afterwards starts from that state with two
 * diagnostics variables. Callers choose between a shared cached runspace, a fresh runspace, or a
 * PowerShell object on a fresh runspace.
 */
using System;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Reflection;
using System.Threading;
using log4net;

namespace Common.Powershell
{
    public class VaultPowerShell
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static VaultPowerShell _instance;
        private InitialSessionState _iss;
        private Runspace _runspace;

        public InitialSessionState InitialSessionState
        {
            get { return _iss; }
        }

        private VaultPowerShell()
        {
        }

        /// <summary>
        /// Initialize runs right after construction, so the session state is ready before any
        /// runspace is created.
        /// </summary>
        public static VaultPowerShell Instance()
        {
            {
                if (_instance == null)
                {
                    _instance = new VaultPowerShell();
                    _instance.Initialize();
                }

                return _instance;
            }
        }

        private void CreateSessionState()
        {
            //create the default session state
            _iss = InitialSessionState.CreateDefault();
        }

        private Runspace CreateRunspace()
        {
            var rs = RunspaceFactory.CreateRunspace(_iss);
            // The runspace takes the calling thread's apartment state, and ReuseThread runs its
            // pipelines on one thread rather than on a new thread each time.
            rs.ApartmentState = Thread.CurrentThread.GetApartmentState();
            rs.ThreadOptions = PSThreadOptions.ReuseThread;
            rs.Open();
            log.Debug("runspace is open");
            // Each variable gets its own VaultDiag bound to this runspace, so Inspect targets this
            // runspace; both share the static log window.
            rs.SessionStateProxy.SetVariable("myviewDiag", new VaultDiag{CurrentRunspace = rs});
            rs.SessionStateProxy.SetVariable("dsDiag", new VaultDiag { CurrentRunspace = rs });
            return rs;
        }

        private void EnableScriptingExecutionInProcess()
        {
            using (var rs = RunspaceFactory.CreateRunspace(_iss))
            {
                rs.Open();
                log.Debug("runspace is open");
                // Process scope applies the policy to the whole host process, so it still holds
                // for runspaces created later, even though this runspace is disposed.
                using (var ps = PowerShell.Create().AddScript("Set-ExecutionPolicy -Scope process remotesigned"))
                {
                    ps.Runspace = rs;
                    var results = ps.Invoke();
                    if (results.Any())
                    {
                        log.DebugFormat("Result from invoke: {0}", results[0]);
                    }
                }

                rs.Close();
                log.Debug("runspace is closed");
            }
        }

        private void LoadGlobalModules()
        {
            var configurationPath = ServiceLocator.Instance.Get<IVdsConfigurationPath>();
            var modulePaths = configurationPath.GetPowershellAddinDirectories();
            foreach (var modulePath in modulePaths)
            {
                if (Directory.Exists(modulePath))
                {
                    // Only the top level of each folder is searched; the extension test ignores
                    // case, so a file named Tools.PSM1 counts.
                    var files = (from file in Directory.GetFiles(modulePath)
                                 where file.EndsWith(".ps1", StringComparison.InvariantCultureIgnoreCase)
                                       || file.EndsWith(".psm1", StringComparison.InvariantCultureIgnoreCase)
                                       || file.EndsWith(".psd1", StringComparison.InvariantCultureIgnoreCase)
                                 select file).ToArray();

                    if (files.Length > 0)
                    {
                        log.DebugFormat("Loading modules: {0}", files.Aggregate((a, b) => a + ";" + b));
                        // This only records the modules in the session state; they are imported
                        // when each runspace opens.
                        _iss.ImportPSModule(files);
                    }
                    else
                    {
                        log.Debug("No modules to load");
                    }
                }
                else
                {
                    log.DebugFormat("Module Directory not found: {0}", modulePath);
                }
            }
        }
        
        private void Initialize()
        {
            // Order matters: the session state must exist before the policy runspace and the
            // module import use it.
            CreateSessionState();
            log.Debug("SessionState created");
            EnableScriptingExecutionInProcess();
            log.Debug("scripting activated");
            LoadGlobalModules();
            log.Debug("global modules loaded");
        }

        public PowerShell GetPS()
        {
            // Each call opens a new runspace that the caller owns; it is neither cached nor
            // reused.
            PowerShell shell = PowerShell.Create();
            shell.Runspace = CreateRunspace();
            return shell;
        }

        public Runspace GetRunspace()
        {
            if (_runspace == null)
            {
                // Created once and kept until CleanRunspace; GetNewRunspace bypasses this cache.
                _runspace = CreateRunspace();
            }

            return _runspace;
        }

        public Runspace GetNewRunspace()
        {
            return CreateRunspace();
        }

        public void CleanRunspace()
        {
            if (_runspace != null)
            {
                // The field is cleared after disposal, so the next GetRunspace call builds a fresh
                // runspace from the session state.
                _runspace.Dispose();
                _runspace = null;
            }
        }

        public bool ValidatePScriptRequiresValue(object requiresValue)
        {
            bool isValid = true;

            // Without a shared runspace, nothing is evaluated and the result is true.
            if (_runspace == null)
            {
                return isValid;
            }

            using (var pipeline = _runspace.GetPipeline())
            {
                // Concatenating with "" turns the value into script text, so a null value becomes
                // an empty string.
                pipeline.Commands.AddScript(requiresValue + "");
                PSObject psValue = null;
                try
                {
                    psValue = pipeline.Invoke().LastOrDefault();
                    if (psValue != null)
                    {
                        // The last output object decides and must be a boolean; otherwise the cast
                        // throws and the result is false. For example, output $true gives true and
                        // "yes" gives false.
                        isValid = (bool)psValue.ImmediateBaseObject;
                    }
                    else
                    {
                        log.ErrorFormat("There is not a valid return value. Please check the function {0}.", requiresValue);
                        isValid = false;
                    }
                }
                catch (InvalidCastException ex)
                {
                    log.ErrorFormat("The {0} is not a valid result. Please check the function {1}. {2}", psValue.ImmediateBaseObject, requiresValue, ex);
                    isValid = false;
                }
                catch (PSInvalidOperationException exp)
                {
                    log.ErrorFormat("Exception : " + exp);
                }
                finally
                {
                    // Errors written by the script are drained and logged whether or not
                    // evaluation succeeded.
                    if (pipeline.Error.Count > 0)
                    {
                        // iterate over Error PipeLine until end.
                        foreach (object item in pipeline.Error.ReadToEnd())
                        {
                            log.Error(item);
                        }
                    }
                }
            }

            return isValid;
        }
    }
}
