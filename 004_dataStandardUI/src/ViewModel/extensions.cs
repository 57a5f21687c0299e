/*
 * Adapters that run PowerShell script text in a shared Runspace. Evaluator<T> returns the last
 * output cast to T. ListEvaluator returns all non-null outputs, unwrapped. PSCommand runs a script
 * as a WPF ICommand. Each call creates its own pipeline, reports a RuntimeException to the
 * IErrorReporter, and logs any non-terminating errors the script wrote. Because the runspace is
 * shared, variables a script sets, such as DSParam, stay visible to later scripts.
 */
namespace dataStandard.UI.ViewModel
{
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using System.Security.AccessControl;
    using System.Windows;
    using System.Windows.Input;
    using dataStandard.UI.Powershell;
    
    public class Evaluator<T>
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly Runspace _runspace;
        private readonly IErrorReporter _errorReporter;

        public Evaluator(Runspace runspace, IErrorReporter errorReporter)
        {
            _runspace = runspace;
            _errorReporter = errorReporter;
        }

        /// <summary>
        /// The index is the script text itself. For example, Evaluator&lt;int&gt;["1+2"] runs that
        /// script and returns 3.
        /// </summary>
        public T this[string value]
        {
            get
            {
                using (var ps = _runspace.GetPipeline())
                {
                    ps.Commands.AddScript(value);
                    PSObject retVal;
                    try
                    {
                        // Only the last output counts: a script that emits "a" and then "b" yields
                        // "b". No output gives null here, which leads to default(T).
                        retVal = ps.Invoke().LastOrDefault();
                    }
                    catch (RuntimeException e)
                    {
                        log.Error("Exception : " + e);
                        _errorReporter.ReportError(e, value);
                        return default(T);
                    }
                    finally
                    {
                        // This finally block runs after both success and a caught exception, so
                        // non-terminating errors are logged either way.
                        if (ps.Error.Count > 0)
                        {
                            foreach (var error in ps.Error.ReadToEnd())
                            {
                                log.Error(error);
                            }
                        }
                    }
                    if (retVal != null)
                        return (T)retVal.ImmediateBaseObject;
                    return default(T);
                }
            }
        }
    }

    public class ListEvaluator
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly Runspace _runspace;
        private readonly IErrorReporter _errorReporter;

        public ListEvaluator(Runspace runspace, IErrorReporter errorReporter)
        {
            _runspace = runspace;
            _errorReporter = errorReporter;
        }

        /// <summary>
        /// Returns null when the script throws, but an empty sequence when it runs and emits
        /// nothing.
        /// </summary>
        public IEnumerable<object> this[string value]
        {
            get
            {
                using (var ps = _runspace.GetPipeline())
                {
                    ps.Commands.AddScript(value);
                    System.Collections.ObjectModel.Collection<PSObject> retVal;
                    try
                    {
                        retVal = ps.Invoke();
                    }
                    catch (RuntimeException e)
                    {
                        log.Error("Exception : " + e);
                        _errorReporter.ReportError(e, value);
                        return null;
                    }
                    finally
                    {
                        if (ps.Error.Count > 0)
                        {
                            foreach (var error in ps.Error.ReadToEnd())
                            {
                                log.Error(error);
                            }
                        }
                    }
                    // Invoke has already filled the collection, so the lazy query still works
                    // after the pipeline is disposed. Null outputs are dropped and each remaining
                    // output is unwrapped to its base object.
                    return retVal.Where(a => a != null).Select(a => a.ImmediateBaseObject);
                }
            }
        }
    }

    public class PSCommand : ICommand
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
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
            // A null or empty script does nothing, and DSParam is not touched.
            if (string.IsNullOrEmpty(_script)) return;

            using (var ps = _runspace.GetPipeline())
            {
                ps.Commands.AddScript(_script);
                if (parameter != null)
                    _runspace.SessionStateProxy.SetVariable("DSParam", parameter);

                try
                {
                    ps.Invoke();
                }
                catch (RuntimeException e)
                {
                    log.Error("Exception : " + e);
                    _errorReporter.ReportError(e, _script);
                    return;
                }
                finally
                {
                    if (ps.Error.Count > 0)
                    {
                        foreach (var error in ps.Error.ReadToEnd())
                        {
                            log.Error(error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The command is always reported as executable.
        /// </summary>
        public bool CanExecute(object parameter) { return true; }
        public event EventHandler CanExecuteChanged;
    }
}
