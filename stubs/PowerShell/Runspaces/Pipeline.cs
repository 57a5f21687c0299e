// Stand-in for the PowerShell 5.1 runspace pipeline, which PowerShellStandard.Library lacks: hands on to its PowerShell class.
using System.Collections.ObjectModel;

namespace System.Management.Automation.Runspaces
{
    public class Pipeline : IDisposable
    {
        private readonly PowerShell _shell;

        /// <summary>
        /// A nested pipeline runs on the runspace of the pipeline that is running.
        /// </summary>
        public Pipeline(Runspace runspace, bool nested)
        {
            _shell = nested ? PowerShell.Create(RunspaceMode.CurrentRunspace) : PowerShell.Create();
            if (!nested)
                _shell.Runspace = runspace;
            Error = new PipelineReader<object>(_shell.Streams.Error);
        }

        public PSCommand Commands => _shell.Commands;

        public PipelineReader<object> Error { get; }

        public Collection<PSObject> Invoke()
        {
            return _shell.Invoke();
        }

        public void Dispose()
        {
            _shell.Dispose();
        }
    }
}
