// Stand-in for the PDM desktop client's change-order services: a change order with its records, attachments, routing and comments.
using System;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;

namespace Connectivity.Services.ChangeOrder
{
    public class ChangeOrder
    {
        private MessageBoard m_messageBoard;

        public ChangeOrder()
        {
            Number = string.Empty;
            Title = string.Empty;
            Description = string.Empty;
            ApprovalDeadline = DateTime.Today.AddDays(7);
            PropertyItems = new List<PropertyItem>();
            Activities = new List<string>();
            AssociatedItemMasterIds = new List<long>();
            AssociatedFileMasterIds = new List<long>();
            AttachedFileMasterIds = new List<long>();
            AttachedFileVersionIds = new List<long>();
            ItemIterationIds = new List<long>();
            FileVersionIds = new List<long>();
        }

        public long Id { get; set; }

        public long EntityMasterId
        {
            get { return Id; }
        }

        public string Number { get; set; }

        public string Name
        {
            get { return Number; }
        }

        public string Title { get; set; }

        public string Description { get; set; }

        public string StateName { get; set; }

        public string StateDisplayName { get; set; }

        public DateTime StateEnteredDate { get; set; }

        public DateTime ApprovalDeadline { get; set; }

        public string SubmittedByUserName { get; set; }

        public DateTime SubmitEnteredDate { get; set; }

        public DateTime LastModDate { get; set; }

        public Workflow Workflow { get; set; }

        public Routing Routing { get; set; }

        /// <summary>The id of the comment board.</summary>
        public long ForumId { get; set; }

        /// <summary>The workflow activities the current user can take from the current state.</summary>
        public List<string> Activities { get; set; }

        public List<PropertyItem> PropertyItems { get; set; }

        public List<long> AssociatedItemMasterIds { get; set; }

        public List<long> AssociatedFileMasterIds { get; set; }

        public List<long> AttachedFileMasterIds { get; set; }

        public List<long> AttachedFileVersionIds { get; set; }

        public List<long> ItemIterationIds { get; set; }

        public List<long> FileVersionIds { get; set; }

        /// <summary>The comment board, read from the server once and kept with its unsaved comments.</summary>
        public MessageBoard MsgBoard(Connection connection)
        {
            if (m_messageBoard == null)
            {
                m_messageBoard = COServices.Instance.GetMessageBoard(connection, Id);
            }
            return m_messageBoard;
        }

        public List<FileVersion> AttachedFileVerList(Connection connection)
        {
            return DocServices.Instance.GetFileVersionsByIDs(connection, AttachedFileVersionIds.ToArray());
        }

        /// <summary>A copy that shares nothing with this one.</summary>
        public ChangeOrder Copy()
        {
            ChangeOrder copy = (ChangeOrder)MemberwiseClone();
            copy.m_messageBoard = null;
            copy.PropertyItems = new List<PropertyItem>(PropertyItems);
            copy.Activities = new List<string>(Activities);
            copy.AssociatedItemMasterIds = new List<long>(AssociatedItemMasterIds);
            copy.AssociatedFileMasterIds = new List<long>(AssociatedFileMasterIds);
            copy.AttachedFileMasterIds = new List<long>(AttachedFileMasterIds);
            copy.AttachedFileVersionIds = new List<long>(AttachedFileVersionIds);
            copy.ItemIterationIds = new List<long>(ItemIterationIds);
            copy.FileVersionIds = new List<long>(FileVersionIds);
            return copy;
        }
    }
}
