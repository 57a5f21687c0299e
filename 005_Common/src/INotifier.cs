/*
 * Declares informing the user, or reporting an error from message lines; the error title defaults
 * to "DataStandard".
 */
using System.Collections.Generic;

namespace Common
{
    public interface INotifier
    {
        void InformUser(IEnumerable<string> messageLines);

        void ReportError(IEnumerable<string> messageLines, string title = "DataStandard");
    }
}
