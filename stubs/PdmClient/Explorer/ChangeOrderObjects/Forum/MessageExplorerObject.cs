// Stand-in for the PDM desktop client's change-order comment board: a comment as an explorer object.
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderObjects.Forum
{
    public class MessageExplorerObject : IExplorerObject
    {
        public MessageExplorerObject(Message message)
        {
            Message = message;
        }

        public Message Message { get; private set; }

        public string Name
        {
            get { return Message.Title; }
        }

        public string CreateUser
        {
            get { return Message.CreateUser; }
        }

        public System.DateTime CreateDate
        {
            get { return Message.CreateDate; }
        }
    }
}
