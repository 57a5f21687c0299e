/*
 * Declares only a settable WPF parent window for the prompt manager.
 */
using System.Windows;

namespace dataStandard.Interfaces.Interfaces
{
    public interface IPromptManager
    {
        Window ParentWindow { get; set; }
    }
}
