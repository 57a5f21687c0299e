using System.Collections.Generic;
using System.Windows;
using dataStandard.Interfaces.Interfaces;
using dataStandard.InvAddIn.Properties;
using dataStandard.UI.View;

namespace dataStandard.InvAddIn.VaultHelpers
{
    /// <summary>
    /// Asks the user a yes/no question in a box with "don't show again"; a question answered with
    /// that box ticked gets the same answer for the rest of the session.
    /// </summary>
    internal class PromptManager : IPromptManager
    {
        private static PromptManager _instance;
        private readonly Dictionary<PromptEnum, MessageBoxResult> _rememberedAnswers = new Dictionary<PromptEnum, MessageBoxResult>();

        private PromptManager()
        {
        }

        public static PromptManager Instance()
        {
            return _instance ?? (_instance = new PromptManager());
        }

        public Window ParentWindow { get; set; }

        public MessageBoxResult ShowPrompt(PromptEnum prompt)
        {
            if (_rememberedAnswers.TryGetValue(prompt, out var answer))
                return answer;

            var messageBox = new MessageBoxCheck(Resources.RibbonLabel, Resources.ResourceManager.GetString("Prompt" + prompt));
            if (ParentWindow != null) messageBox.Owner = ParentWindow;
            messageBox.ShowDialog();
            if (messageBox.ChkBoxChecked && messageBox.MsgBoxResult != MessageBoxResult.Cancel)
                _rememberedAnswers[prompt] = messageBox.MsgBoxResult;
            return messageBox.MsgBoxResult;
        }
    }
}
