/*
 * Provides one shared instance that forwards error, message and warning dialogs to the client
 * framework's Library helpers and hands back the DialogResult of the button the user clicked.
 */
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;

namespace dataStandard.UI
{
    public class MessageBoxService : IMessageBoxService
    {
        private static MessageBoxService _service;

        /// <summary>
        /// Private, so Instance is the only way to get an object.
        /// </summary>
        private MessageBoxService()
        {
        }

        public static MessageBoxService Instance
        {
            get
            {
                // Created on first access and reused on every later access.
                if ( _service == null )
                {
                    _service = new MessageBoxService();
                }

                return _service;
            }
        }

        public DialogResult ShowError( string text, string msgBoxTitle )
        {
            return Library.ShowError( text, msgBoxTitle );
        }

        /// <summary>
        /// msgBoxButton sets which buttons appear, and the clicked one comes back as the
        /// DialogResult.
        /// </summary>
        public DialogResult ShowMessage( string text, string msgBoxTitle, ButtonConfiguration msgBoxButton )
        {
            return Library.ShowMessage( text, msgBoxTitle, msgBoxButton );
        }

        public DialogResult ShowWarning( string text, string msgBoxTitle, ButtonConfiguration msgBoxButton )
        {
            return Library.ShowWarning( text, msgBoxTitle, msgBoxButton );
        }

        /// <summary>
        /// Shorthand for a warning with only an OK button.
        /// </summary>
        public DialogResult ShowWarning( string text, string msgBoxTitle )
        {
            return ShowWarning( text, msgBoxTitle, ButtonConfiguration.Ok );
        }
    }
}
