/*
 * Contract for a view model told of session end, with cancellable arguments.
 */
using System.ComponentModel;

namespace dataStandard.Interfaces.Interfaces
{
    public interface IMainViewModel
    {
        bool OnSessionEnding(object sender, CancelEventArgs e);
    }
}
