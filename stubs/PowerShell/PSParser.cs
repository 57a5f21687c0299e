// Stand-in for the PowerShell 5.1 tokenizer, which PowerShellStandard.Library lacks: hands on to its parser.
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation.Language;

namespace System.Management.Automation
{
    public static class PSParser
    {
        public static Collection<PSToken> Tokenize(string script, out Collection<PSParseError> errors)
        {
            Parser.ParseInput(script, out var tokens, out var parseErrors);
            errors = new Collection<PSParseError>(parseErrors.Select(e => new PSParseError(e)).ToList());
            return new Collection<PSToken>(tokens.Select(t => new PSToken(t.Extent)).ToList());
        }
    }
}
