// Stand-in for the PowerShell 5.1 parse error, which PowerShellStandard.Library lacks: one error of its parser.
using System.Management.Automation.Language;

namespace System.Management.Automation
{
    public class PSParseError
    {
        public PSParseError(ParseError error)
        {
            Message = error.Message;
            Token = new PSToken(error.Extent);
        }

        public string Message { get; }

        public PSToken Token { get; }
    }
}
