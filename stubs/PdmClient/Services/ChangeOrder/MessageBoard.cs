// Stand-in for the PDM desktop client's change-order services: the comments of a change order, with those added since the last save.
using System.Collections.Generic;
using Connectivity.Explorer.Framework;

namespace Connectivity.Services.ChangeOrder
{
    public class MessageBoard : IExplorerObject
    {
        private readonly List<Message> m_rootMessages;
        private readonly List<Message> m_newMessages = new List<Message>();
        private readonly List<MessageEmail> m_messageEmails = new List<MessageEmail>();

        public MessageBoard(long changeOrderId, List<Message> rootMessages)
        {
            ChangeOrderId = changeOrderId;
            m_rootMessages = rootMessages;
        }

        public long ChangeOrderId { get; private set; }

        public string Name
        {
            get { return ChangeOrderId.ToString(); }
        }

        public List<Message> RootMessages
        {
            get { return m_rootMessages; }
        }

        public bool IsDirty { get; set; }

        /// <summary>The comments added since the last save, which the save sends to the server.</summary>
        public List<Message> NewAddServerState
        {
            get { return m_newMessages; }
        }

        public IList<MessageEmail> MessageEmails
        {
            get { return m_messageEmails; }
        }

        /// <summary>Adds a comment, or a reply under the comment its ParentID names.</summary>
        public void CreateMessage(Message message)
        {
            if (message.MessageID == 0)
            {
                message.MessageID = -(m_newMessages.Count + 1);
            }
            Message parent = message.ParentID == 0 ? null : Find(m_rootMessages, message.ParentID);
            if (parent != null)
            {
                parent.ChildMessages.Add(message);
            }
            else
            {
                m_rootMessages.Add(message);
            }
            if (!m_newMessages.Contains(message))
            {
                m_newMessages.Add(message);
            }
        }

        public void AddMessageEmail(MessageEmail email)
        {
            m_messageEmails.Add(email);
        }

        public void ClearMessageEmails()
        {
            m_messageEmails.Clear();
        }

        /// <summary>The comment with the id among the comments and their replies, or null.</summary>
        public static Message Find(IEnumerable<Message> messages, long messageId)
        {
            foreach (Message message in messages)
            {
                if (message.MessageID == messageId)
                {
                    return message;
                }
                Message child = Find(message.ChildMessages, messageId);
                if (child != null)
                {
                    return child;
                }
            }
            return null;
        }
    }
}
