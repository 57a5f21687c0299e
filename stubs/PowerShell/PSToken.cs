// Stand-in for the PowerShell 5.1 token, which PowerShellStandard.Library lacks: the text and place of a piece of script.
using System.Management.Automation.Language;

namespace System.Management.Automation
{
    public class PSToken
    {
        public PSToken(IScriptExtent extent)
        {
            Content = extent.Text;
            StartLine = extent.StartLineNumber;
            StartColumn = extent.StartColumnNumber;
        }

        public string Content { get; }

        public int StartLine { get; }

        public int StartColumn { get; }
    }
}
