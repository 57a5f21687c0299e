/*
 * Indexing with script text builds a new PSCommand for that script on every access, bound to the
 * stored runspace and error reporter.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Windows.Input;

namespace dataStandard.UI.ViewModel
{
	public class Command
	{
		private readonly Runspace _runspace;
		private readonly IErrorReporter _errorReporter;

		public Command(Runspace runspace, IErrorReporter errorReporter)
		{
			_runspace = runspace;
			_errorReporter = errorReporter;
		}
		
		public ICommand this[string script] => new PSCommand(script, _runspace, _errorReporter);
	}
}
