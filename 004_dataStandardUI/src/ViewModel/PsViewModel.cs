/*
 * A view model that takes one runspace from VaultPowerShell and shares it with two evaluators and
 * a command factory, which are exposed for binding. All three helpers also use the same error
 * reporter.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using dataStandard.UI.Powershell;

namespace dataStandard.UI.ViewModel
{
	public class PsViewModel: ViewModelBase
	{
		private readonly Evaluator<object> _evob;
		private readonly ListEvaluator _lev;
		private readonly Command _cmd;
		private readonly Runspace _runspace;
		private IErrorReporter _errorReporter;

		public PsViewModel()
		{
			_runspace = VaultPowerShell.Instance().GetRunspace();
			// DefaultRunspace is set per thread, so only code running on the constructing thread
			// gets this runspace by default.
			Runspace.DefaultRunspace = _runspace;
			_errorReporter = new ErrorReporter();
			_evob = new Evaluator<object>(_runspace, _errorReporter);
			_lev = new ListEvaluator(_runspace, _errorReporter);
			_cmd = new Command(_runspace, _errorReporter);
		}

		public Runspace Runspace
		{
			get { return _runspace; }
		}

		public Evaluator<object> PsVal
		{
			get { return _evob; }
		}
		public ListEvaluator PsList
		{
			get { return _lev; }
		}
		public Command PsCmd
		{
			get { return _cmd; }
		}

		public void NotifyAllPropertiesChanged()
		{
			// A null property name tells bindings that every property changed, and
			// VerifyPropertyName returns early for it.
			OnPropertyChanged(null);
		}


		internal virtual void CleanUp()
		{
		}

		internal virtual void ExecutePostCloseDialogFunction(object obj = null)
		{
		}
	}
}
