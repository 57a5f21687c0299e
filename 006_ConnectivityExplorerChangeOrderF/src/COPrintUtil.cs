/*
 * Builds a plain-text summary of a change order and prints it page by page. Print first shows the
 * section dialog and turns the chosen sections into a list of lines through GetReportLines. That
 * list and a cursor are kept in fields that Document_PrintPage reads. The page handler draws lines
 * from the cursor until the margin area is full, then asks for another page while lines remain.
 * The section data comes from the current connection's services while the lines are built, before
 * a printer is chosen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Message = Connectivity.Services.ChangeOrder.Message;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Prints the summary of a change order: the sections chosen in the summary dialog after its
    /// general data.
    /// </summary>
    public class COPrintUtil
    {
        private readonly ChangeOrder m_changeOrder;
        /// <summary>
        /// Built once per Print call and read by the page handler across all pages.
        /// </summary>
        private List<string> m_lines;
        /// <summary>
        /// Index of the next line to draw; it carries over between pages, so each page starts where
        /// the previous one stopped.
        /// </summary>
        private int m_nextLine;

        public COPrintUtil(ChangeOrder co)
        {
            m_changeOrder = co;
        }

        /// <summary>
        /// Asks for the sections to print, then sends the summary to the chosen printer.
        /// </summary>
        public void Print(IWin32Window owner)
        {
            PrintCOSummary summary;
            using (PrintCOSummaryDialog summaryDialog = new PrintCOSummaryDialog(m_changeOrder))
            {
                // Cancelling the section dialog ends here, before any line is built or the printer
                // dialog is shown.
                if (summaryDialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return;
                }
                summary = summaryDialog.Summary;
            }

            // The lines are built before the printer dialog, so every service call runs even if
            // printing is then cancelled.
            m_lines = GetReportLines(summary);
            // The page handler only moves the cursor forward, so it must be reset here for a
            // second Print to start from the top.
            m_nextLine = 0;
            using (PrintDocument document = new PrintDocument())
            using (PrintDialog printDialog = new PrintDialog())
            {
                document.DocumentName = m_changeOrder.Number;
                // Raised once per page until the handler sets HasMorePages to false.
                document.PrintPage += Document_PrintPage;
                printDialog.Document = document;
                if (printDialog.ShowDialog(owner) == DialogResult.OK)
                {
                    document.Print();
                }
            }
        }

        /// <summary>
        /// The lines of the summary: the title, the general data, then each chosen section.
        /// </summary>
        internal List<string> GetReportLines(PrintCOSummary summary)
        {
            List<string> lines = new List<string>();
            // A null or empty title falls back to the change order number.
            lines.Add(string.IsNullOrEmpty(summary.ReportTitleTextEdit) ? m_changeOrder.Number : summary.ReportTitleTextEdit);
            lines.Add(string.Empty);
            lines.Add(Resource.SelectChangeOrderNumberCaption + ": " + m_changeOrder.Number);
            lines.Add(Resource.SelectChangeOrderTitleCaption + ": " + m_changeOrder.Title);
            lines.Add(Resource.SelectChangeOrderStateCaption + ": " + m_changeOrder.StateDisplayName);
            lines.Add(m_changeOrder.Description ?? string.Empty);

            // The properties section is left out entirely when the change order has no property
            // list, even if it was checked.
            if (summary.PropertyListIsChecked && m_changeOrder.PropertyItems != null)
            {
                AddSection(lines, "Properties");
                foreach (PropertyItem property in m_changeOrder.PropertyItems)
                {
                    lines.Add(property.PropertyDefinition.DisplayName + ": " + property.Value);
                }
            }
            if (summary.AssociatedRecordsListIsChecked)
            {
                AddSection(lines, "Records");
                foreach (long iterationId in m_changeOrder.ItemIterationIds)
                {
                    // One service call per item iteration; an iteration for which no revision
                    // comes back adds no line.
                    ItemRevision itemRev = ItemServices.Instance.GetItemRevisionByItemIterationId(ConnectionManager.Instance.Connection, iterationId);
                    if (itemRev != null)
                    {
                        lines.Add(itemRev.Number);
                    }
                }
                // The file service is not called at all when there are no file version ids.
                if (m_changeOrder.FileVersionIds.Count > 0)
                {
                    foreach (FileVersion fileVersion in DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, m_changeOrder.FileVersionIds.ToArray()))
                    {
                        lines.Add(fileVersion.Name);
                    }
                }
            }
            if (summary.CommentsListIsChecked)
            {
                AddSection(lines, "Comments");
                foreach (Message message in m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).RootMessages)
                {
                    // Root messages start unindented; AddMessage indents replies further.
                    AddMessage(lines, message, string.Empty);
                }
            }
            if (summary.AttachfileListIsChecked)
            {
                AddSection(lines, "Attached files");
                foreach (FileVersion fileVersion in m_changeOrder.AttachedFileVerList(ConnectionManager.Instance.Connection))
                {
                    lines.Add(fileVersion.Name);
                }
            }
            if (summary.RoutingListIsChecked)
            {
                AddSection(lines, "Routing");
                RoutingMembers members = ChangeOrderMgr.Instance.GetRoutingMembersByChangeOrderId(m_changeOrder.Id);
                // Maps role ids to names; a later definition with the same id overwrites an
                // earlier one.
                Dictionary<long, string> roleNames = new Dictionary<long, string>();
                foreach (RoutingRoleDef roleDef in members.RoleDefs)
                {
                    roleNames[roleDef.RoleId] = roleDef.RoleName;
                }
                foreach (RoutingMember member in members.Members)
                {
                    List<string> roles = new List<string>();
                    // A member with null RoleIds gets an empty role list, so the line ends right
                    // after "name: ".
                    foreach (long roleId in member.RoleIds ?? new long[0])
                    {
                        // A role id with no definition prints as its number, for example "7".
                        roles.Add(roleNames.ContainsKey(roleId) ? roleNames[roleId] : roleId.ToString());
                    }
                    lines.Add(member.UserName + ": " + string.Join(Resource.SemicolonSeparator, roles));
                }
            }
            return lines;
        }

        /// <summary>
        /// Each section is a blank line followed by its title.
        /// </summary>
        private static void AddSection(List<string> lines, string title)
        {
            lines.Add(string.Empty);
            lines.Add(title);
        }

        /// <summary>
        /// Writes the heading, the content when not empty, then the replies depth first, each level
        /// four spaces deeper; a reply to a reply gets eight spaces.
        /// </summary>
        private static void AddMessage(List<string> lines, Message message, string indent)
        {
            lines.Add(indent + message.Title + " (" + message.CreateUser + ")");
            if (!string.IsNullOrEmpty(message.Content))
            {
                lines.Add(indent + message.Content);
            }
            foreach (Message child in message.ChildMessages)
            {
                AddMessage(lines, child, indent + "    ");
            }
        }

        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            using (Font font = new Font(FontFamily.GenericSansSerif, 10))
            {
                // The line height is taken from this page's Graphics, and y starts at the top
                // margin.
                float lineHeight = font.GetHeight(e.Graphics);
                float y = e.MarginBounds.Top;
                // A line is drawn only when it fits wholly above the bottom margin. With top 100,
                // bottom 1000 and height 16, y runs 100, 116 … 980, which gives 56 lines; the next
                // y of 996 would end at 1012.
                while (m_nextLine < m_lines.Count && y + lineHeight <= e.MarginBounds.Bottom)
                {
                    e.Graphics.DrawString(m_lines[m_nextLine], font, Brushes.Black, e.MarginBounds.Left, y);
                    y += lineHeight;
                    m_nextLine++;
                }
            }
            // Another page is requested while undrawn lines remain; the next call resumes at
            // m_nextLine.
            e.HasMorePages = m_nextLine < m_lines.Count;
        }
    }
}
