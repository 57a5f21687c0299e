/*
 * Pastes clipboard text into the focused text box of an open change order detail form. OnUpdate
 * and OnExecute reach the form through the active control and act on the tab currently shown.
 * OnUpdate enables the command when that tab's innermost focused control is a writable text box
 * and the clipboard does not hold non-text data. Paste acts only on the general and records tabs.
 */
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Framework;
using System;
using System.Windows.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{
	/// <summary>
	/// External command that paste to a CO attribute property.
	/// </summary>
	public class EditCOPasteCommand : ExplorerCommand
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public EditCOPasteCommand()
		{
		}

		/// <summary>
		/// Here is where the actual action happens!!!
		/// </summary>
		public override void OnExecute(ExplorerCommandContext context)
		{
			try
			{
				if (context.ActiveControl is CODetailForm.CODetailFormControlObject)
				{
					CODetailForm.CODetailFormControlObject formObject = context.ActiveControl as CODetailForm.CODetailFormControlObject;
					if (formObject == null) { return; }

					CODetailForm form = formObject.Control as CODetailForm;
					if (form == null) { return; }

					Paste(form.TabControl.VisibleControl, context);
				}
			}
			catch (Exception e)
			{
				Library.ShowError(e, null);
			}
		}

		/// <summary>
		/// Return the state that the command should be displayed in.
		/// </summary>
		public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
		{
			commandState.Visible = true;
			commandState.Enabled = false;

			if (context.ActiveControl is CODetailForm.CODetailFormControlObject)
			{
				CODetailForm.CODetailFormControlObject formObject = context.ActiveControl as CODetailForm.CODetailFormControlObject;
				if (formObject == null) { return; }

				CODetailForm form = formObject.Control as CODetailForm;
				if (form == null) { return; }

				commandState.Enabled = StateEnabled(form.TabControl.VisibleControl);
			}
		}

		private bool StateEnabled(ContainerControl containerControl)
		{
			// Gets the state of the menu item
			bool enabled = false;

			if (containerControl == null) { return enabled; }

			// The command is disabled only when clipboard data is present without text. If no data
			// object is returned, this check is skipped and the text box test alone decides.
			IDataObject clipboardData = ExplorerObjectClipboard.GetDataObject();
			if ((clipboardData != null) && (!clipboardData.GetDataPresent(DataFormats.Text)))
			{
				return enabled;
			}

			// Get the active control from the container control
			Control activeControl = containerControl.ActiveControl;

			// Descends through nested containers until the focused control is no longer a
			// container itself.
			while (activeControl is ContainerControl)
			{
				activeControl = (activeControl as ContainerControl).ActiveControl;
			}

			if (activeControl is TextBoxBase && !(activeControl as TextBoxBase).ReadOnly)
			{
				enabled = true;
			}
			return enabled;
		}

		private void Paste(ContainerControl containerControl, ExplorerCommandContext context)
		{
			// On any other tab the command does nothing, even when it is enabled.
			if (containerControl is COGeneralControl || containerControl is CORecordsTabControl)
			{
				Control activeControl = containerControl.ActiveControl;
				while (activeControl is ContainerControl)
				{
					activeControl = (activeControl as ContainerControl).ActiveControl;
				}

				if (activeControl is TextBoxBase)
				{
					(activeControl as TextBoxBase).Paste();
				}
			}
		}
	}
}
