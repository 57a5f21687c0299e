// Stand-in for the PDM desktop client's document commands: the change-state command, which asks for the new state and sets it on the files.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;
using Connectivity.Services.Lifecycle;

namespace Connectivity.Explorer.DocumentPS
{
    public class ChangeLifecycleStateCommand
    {
        /// <summary>The state the last run picked; the next run offers it first.</summary>
        public string SelectedState { get; set; }

        /// <summary>
        /// Asks for the new state, sets it on the files' latest versions within the change order (if any) and puts
        /// the files in the change list.
        /// </summary>
        public void Execute(ExplorerCommandContext context, List<IEntity> entities, DocFolder folder, long? changeOrderId)
        {
            string state = AskState();
            if (state == null)
            {
                return;
            }
            try
            {
                var connection = ConnectionManager.Instance.Connection;
                LifecycleServices.Instance.UpdateFileLifecycleStates(connection, entities.Select(e => e.EntityMasterId), state, changeOrderId);
                foreach (IEntity entity in entities)
                {
                    FileVersion fileVersion = entity as FileVersion;
                    if (fileVersion != null)
                    {
                        context.ChangeList.OnUpdate(new FileExplorerObject(fileVersion.File), true);
                    }
                }
            }
            catch (System.Exception e)
            {
                Library.ShowError(e, null);
            }
        }

        private string AskState()
        {
            using (Form form = new Form())
            {
                ComboBox states = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
                states.Items.AddRange(LifecycleServices.Instance.GetStateNames());
                states.SelectedItem = SelectedState ?? states.Items[0];
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Text = "Change State";
                form.Controls.Add(states);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                form.Height = 120;
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                SelectedState = (string)states.SelectedItem;
                return SelectedState;
            }
        }
    }
}
