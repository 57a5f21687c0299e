/*
 * Seeds a change order with one root comment, opens its edit form, and builds comment dialogs
 * directly in reply, read-only and edit mode, each shown under a scripted DialogScript. The test
 * itself does the board updates a comment command would do (parent id, CreateMessage,
 * AddMessageEmail, NewAddServerState, IsDirty) before SaveForm. It then reads the board back
 * through COServices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Services.ChangeOrder;
using DevExpress.XtraEditors;
using Xunit;
using Message = Connectivity.Services.ChangeOrder.Message;

namespace Connectivity.Explorer.ChangeOrderFW.Tests
{
    /// <summary>Reply to and edit a comment, with the dialog opened as the client's comment commands open it.</summary>
    [Collection("Jobs")]
    public class JobTestsComments
    {
        [Fact]
        public void ReplyAndEditComment_TheReplyStandsUnderItsParentAndTheEditReadsBack()
        {
            ChangeOrderStore store = ChangeOrderStore.For(JobHost.Store);
            ChangeOrder co = JobHost.NewChangeOrder("Reply job", c => COServices.SaveMessages(store, c.Id,
                new List<Message> { new Message(JobHost.Engineer.Name, JobHost.Engineer.Id) { Title = "Check the drawing" } }));

            Assert.True(JobHost.Edit(co, form =>
            {
                MessageBoard board = form.ChangeOrder.MsgBoard(ConnectionManager.Instance.Connection);
                Message parent = board.RootMessages.Single();

                CommentActionDialog reply = new CommentActionDialog(parent);
                reply.Mode = CommentActionControl.OpenMode.REPLY_MODE;
                reply.SetChangeOrderInformation(form.ChangeOrder, string.Empty, true);
                Assert.Equal(Resource.IDS_ADDCOMMENTSDIALOG_REPLY, reply.Text);
                Confirm(reply, dialog =>
                {
                    // Reply mode fills the title with "RE: " followed by the parent's title.
                    Assert.Equal("RE: Check the drawing", dialog.Title.Text);
                    dialog.Comment.Text = "Done";
                    JobHost.Field<TextEdit>(JobHost.Field<EmailTabControl>(reply, "m_emailTabControl"), "m_emailToTextEdit").EditValue = "reviewer@example.com";
                });
                reply.Message.ParentID = parent.MessageID;
                board.CreateMessage(reply.Message);
                board.AddMessageEmail(reply.MessageEmail);

                CommentActionDialog view = new CommentActionDialog { Message = parent };
                view.Mode = CommentActionControl.OpenMode.READONLY_MODE;
                using (new DialogScript(new Action<Form>[] { shown => JobHost.Field<Button>(shown, "m_OkButton").PerformClick() }))
                {
                    // In read-only mode, clicking OK still closes the dialog with Cancel.
                    Assert.Equal(DialogResult.Cancel, view.ShowDialog());
                }

                CommentActionDialog edit = new CommentActionDialog { Message = parent };
                edit.Mode = CommentActionControl.OpenMode.EDIT_MODE;
                Assert.Equal(Resource.IDS_ADDCOMMENTSDIALOG_EDIT, edit.Text);
                Confirm(edit, dialog =>
                {
                    Assert.Equal("Check the drawing", dialog.Title.Text);
                    dialog.Title.Text = "Check the drawing again";
                });
                // The edited parent is registered on the board and the board is marked dirty, so
                // the new title is part of what SaveForm writes.
                board.NewAddServerState.Add(parent);
                board.IsDirty = true;
                Assert.True(form.SaveForm());
            }));

            Message saved = COServices.Instance.GetMessageBoard(ConnectionManager.Instance.Connection, co.Id).RootMessages.Single();
            Assert.Equal("Check the drawing again", saved.Title);
            // The reply reads back as the parent's only child, with its title and content joined
            // by "/".
            Assert.Equal(new[] { "RE: Check the drawing/Done" }, saved.ChildMessages.Select(m => m.Title + "/" + m.Content));
            Assert.Contains(store.SentEmails, e => e.Recipients.SequenceEqual(new[] { "reviewer@example.com" }));
        }

        /// <summary>Shows the dialog, fills its comment tab and clicks OK.</summary>
        private static void Confirm(CommentActionDialog dialog, Action<CommentActionControl> fill)
        {
            // The fill action runs on the comment control inside the shown dialog before OK is
            // clicked, and ShowDialog must then return OK.
            using (new DialogScript(new Action<Form>[] { shown =>
            {
                fill(JobHost.Field<CommentActionControl>(shown, "m_commentActionControl"));
                JobHost.Field<Button>(shown, "m_OkButton").PerformClick();
            } }))
            {
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
            }
        }
    }
}
