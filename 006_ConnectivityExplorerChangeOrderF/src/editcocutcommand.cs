/*
 * Cuts selected text to the clipboard from the focused text box of an open change order detail
 * form. OnUpdate and OnExecute both reach the form through the active control and work on the tab
 * currently shown. OnUpdate enables the command only when the innermost focused control is an
 * editable text box with a selection. Cut acts only on the general and records tabs.
 */
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Framework;
using System;
using System.Windows.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{
	/// <summary>
	/// External command that cuts a CO attribute property.
	/// </summary>
	public class EditCOCutCommand : ExplorerCommand
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public EditCOCutCommand()
		{
		}

		/// <summary>
		/// Here is where the actual action happens!!!
		/// </summary>
		public override void OnExecute(ExplorerCommandContext context)
		{
			try
			{
				// The type test comes before the casts, so the command does nothing when another
				// control is active. The null checks cover a form object that holds no detail
				// form.
				if (context.ActiveControl is CODetailForm.CODetailFormControlObject)
				{
					CODetailForm.CODetailFormControlObject formObject = context.ActiveControl as CODetailForm.CODetailFormControlObject;
					if (formObject == null) { return; }

					CODetailForm form = formObject.Control as CODetailForm;
					if (form == null) { return; }

					Cut(form.TabControl.VisibleControl, context);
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

		/// <summary>
		/// Follows ActiveControl down through nested containers to the control that actually has
		/// focus. For example, a tab holding a panel holding a text box ends at the text box. A
		/// read-only box or an empty selection keeps the command disabled.
		/// </summary>
		private bool StateEnabled(ContainerControl containerControl)
		{
			// Gets the state of the menu item
			bool enabled = false;
			if (containerControl != null)
			{
				// Get the active control from the container control
				Control activeControl = containerControl.ActiveControl;

				while (activeControl is ContainerControl)
				{
					activeControl = (activeControl as ContainerControl).ActiveControl;
				}

				if (activeControl is TextBoxBase)
				{
					TextBoxBase textBase = activeControl as TextBoxBase;

					if (!textBase.ReadOnly && textBase.SelectionLength > 0)
					{
						enabled = true;
					}
				}
			}
			return enabled;
		}

		private void Cut(ContainerControl containerControl, ExplorerCommandContext context)
		{
			// On any other tab nothing is cut, even if a text box there has focus.
			if (containerControl is COGeneralControl)
			{
				Control activeControl = containerControl.ActiveControl;
				while (activeControl is ContainerControl)
				{
					activeControl = (activeControl as ContainerControl).ActiveControl;
				}

				if (activeControl is TextBoxBase)
				{
					(activeControl as TextBoxBase).Cut();
				}
			}

			if (containerControl is CORecordsTabControl)
			{
				Control activeControl = containerControl.ActiveControl;
				while (activeControl is ContainerControl)
				{
					activeControl = (activeControl as ContainerControl).ActiveControl;
				}

				if (activeControl is TextBoxBase)
				{
					(activeControl as TextBoxBase).Cut();
				}
			}
		}
	}
}
