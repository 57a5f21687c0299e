// Stand-in for the PDM desktop client's change-order services: a comment of a change order with its replies.
using System;
using System.Collections.Generic;

namespace Connectivity.Services.ChangeOrder
{
    public class Message
    {
        public Message(string createUser, long createUserId)
        {
            CreateUser = createUser;
            CreateUserID = createUserId;
            CreateDate = DateTime.Now;
            ChildMessages = new List<Message>();
            AttachFileIds = new List<long>();
            Title = string.Empty;
            Content = string.Empty;
        }

        public long MessageID { get; set; }

        /// <summary>The comment this one replies to, or 0.</summary>
        public long ParentID { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }

        public string CreateUser { get; set; }

        public long CreateUserID { get; set; }

        public DateTime CreateDate { get; set; }

        /// <summary>The change-order state when the comment was made.</summary>
        public string State { get; set; }

        public List<long> AttachFileIds { get; set; }

        public List<Message> ChildMessages { get; private set; }

        /// <summary>A copy of the comment and its replies that shares nothing with them.</summary>
        public Message Copy()
        {
            Message copy = (Message)MemberwiseClone();
            copy.AttachFileIds = new List<long>(AttachFileIds);
            copy.ChildMessages = ChildMessages.ConvertAll(child => child.Copy());
            return copy;
        }
    }
}
