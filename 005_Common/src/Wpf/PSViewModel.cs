/*
 * Lets WPF bindings run PowerShell script text against a shared runspace through three indexers.
 * PsVal returns a script's last output object, PsList returns all non-null outputs, and PsCmd
 * wraps a script as an ICommand. Setting Runspace rebuilds all three helpers; until then each is
 * null. Every evaluation opens its own pipeline. A RuntimeException is logged and passed to the
 * error reporter together with the script, and records left in the pipeline's error stream are
 * logged afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Reflection;
using System.Windows.Input;
using Common.Powershell;
using log4net;

namespace Common.Wpf
{
    public class PsViewModel : ViewModelBase
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        private Evaluator<object> _evob;
        private ListEvaluator _lev;
        private Command _cmd;
        private Runspace _runspace;
        private readonly IErrorReporter _errorReporter;

        public PsViewModel()
        {
            // The reporter is resolved once, at construction, and is shared by every helper built
            // later.
            _errorReporter = ServiceLocator.Instance.Get<IErrorReporter>();
        }

        public Runspace Runspace
        {
            get => _runspace;
            // Each helper captures the runspace it was built with. A binding still holding an
            // older helper keeps using the runspace that was set before.
            set
            {
                _runspace = value;
                _evob = new Evaluator<object>(_runspace, _errorReporter);
                _lev = new ListEvaluator(_runspace, _errorReporter);
                _cmd = new Command(_runspace, _errorReporter);
            }
        }

        public Evaluator<object> PsVal => _evob;

        public ListEvaluator PsList => _lev;

        public Command PsCmd => _cmd;

        public void NotifyAllPropertiesChanged()
        {
            // A null property name tells WPF that every property changed, so indexer bindings
            // re-read and their scripts run again.
            OnPropertyChanged(null);
        }
    }

    public class Evaluator<T>
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        private readonly Runspace _runspace;
        private readonly IErrorReporter _errorReporter;

        public Evaluator(Runspace runspace, IErrorReporter errorReporter)
        {
            _runspace = runspace;
            _errorReporter = errorReporter;
        }

        /// <summary>
        /// The key is script text, and reading it runs the script each time.
        /// </summary>
        public T this[string value]
        {
            get
            {
                using (var pipeline = _runspace.GetPipeline())
                {
                    pipeline.Commands.AddScript(value);

                    try
                    {
                        // Only the final output object is used: a script that emits 1, 2, 3 yields
                        // 3. A script with no output falls through to default(T).
                        var result = pipeline.Invoke().LastOrDefault();

                        if (result != null)
                        {
                            // ImmediateBaseObject unwraps the PSObject before the cast. With T =
                            // object, the cast cannot fail.
                            return (T) result.ImmediateBaseObject;
                        }
                    }
                    catch (RuntimeException rex)
                    {
                        log.ErrorFormat("Exception : " + rex);
                        // When the script is "ActivateOKButton", in any letter case, a failure is
                        // logged but not sent to the error reporter.
                        if (value.Equals("ActivateOKButton", StringComparison.InvariantCultureIgnoreCase))
                        {
                            return default(T);
                        }
                        _errorReporter.ReportError(rex, value);
                    }
                    finally
                    {
                        // Runs after both success and failure. Non-terminating errors do not throw
                        // from Invoke, so they surface only here, in the log.
                        if (pipeline.Error.Count > 0)
                        {
                            foreach (var obj in pipeline.Error.ReadToEnd())
                            {
                                log.Error(obj);
                            }
                        }
                    }

                    return default(T);
                }
            }
        }
    }

    public class ListEvaluator
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        private readonly Runspace _runspace;
        private readonly IErrorReporter _errorReporter;

        public ListEvaluator(Runspace runspace, IErrorReporter errorReporter)
        {
            _runspace = runspace;
            _errorReporter = errorReporter;
        }

        public IEnumerable<object> this[string value]
        {
            get
            {
                using (var pipeline = _runspace.GetPipeline())
                {
                    pipeline.Commands.AddScript(value);

                    try
                    {
                        var results = pipeline.Invoke();
                        // The filter is deferred, but Invoke has already collected the results, so
                        // enumerating later, after the pipeline is disposed, still works.
                        return results.Where(a => a != null).Select(a => a.ImmediateBaseObject);
                    }
                    catch (RuntimeException rex)
                    {
                        log.ErrorFormat("Exception : " + rex);
                        _errorReporter.ReportError(rex, value);
                        // A failure returns null rather than an empty sequence, so callers must
                        // check for null.
                        return null;
                    }
                    finally
                    {
                        if (pipeline.Error.Count > 0)
                        {
                            foreach (var obj in pipeline.Error.ReadToEnd())
                            {
                                log.Error(obj);
                            }
                        }
                    }
                }
            }
        }
    }

    public class Command
    {
        private readonly Runspace _runspace;
        private readonly IErrorReporter _errorReporter;

        public Command(Runspace runspace, IErrorReporter errorReporter)
        {
            _runspace = runspace;
            _errorReporter = errorReporter;
        }

        /// <summary>
        /// Each indexer read creates a new PSCommand for that script.
        /// </summary>
        public ICommand this[string script] => new PSCommand(script, _runspace, _errorReporter);
    }

    public class PSCommand : ICommand
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        private readonly string _script;
        private readonly Runspace _runspace;
        private readonly IErrorReporter _errorReporter;

        public PSCommand(string script, Runspace runspace, IErrorReporter errorReporter)
        {
            _script = script;
            _runspace = runspace;
            _errorReporter = errorReporter;
        }

        public void Execute(object parameter)
        {
            // A null or empty script does nothing, without touching the runspace.
            if (string.IsNullOrEmpty(_script))
                return;

            using (var pipeline = _runspace.GetPipeline())
            {
                pipeline.Commands.AddScript(_script);

                if (parameter != null)
                {
                    // The variable is set on the whole runspace and stays set after the run. A
                    // null parameter leaves any earlier DSParam value in place.
                    _runspace.SessionStateProxy.SetVariable("DSParam", parameter);
                }

                try
                {
                    pipeline.Invoke();
                }
                catch (RuntimeException rex)
                {
                    log.ErrorFormat("Exception : " + rex);
                    _errorReporter.ReportError(rex, _script);

                }
                finally
                {
                    if (pipeline.Error.Count > 0)
                    {
                        foreach (var obj in pipeline.Error.ReadToEnd())
                        {
                            log.Error(obj);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The command is always executable, and the shown code never raises CanExecuteChanged.
        /// </summary>
        public bool CanExecute(object parameter) => true;

        public event EventHandler CanExecuteChanged;
    }
}
