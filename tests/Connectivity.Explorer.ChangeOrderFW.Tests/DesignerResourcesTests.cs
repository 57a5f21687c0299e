/*
 * Builds each listed form, dialog and control of the ChangeOrderFW assembly by reflection, so that
 * only its base constructor and InitializeComponent run, then walks its control tree looking for
 * captions. Failures are gathered into one list, whether a caption is missing or the designer code
 * threw, so every class is checked before the single assertion. ExplorerApp.Application is set
 * before the loop, so designer code that reads it finds an instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Xunit;

namespace Connectivity.Explorer.ChangeOrderFW.Tests
{
    /// <summary>
    /// Every form, dialog and control of the part takes its layout and captions from the .resx
    /// beside it. Each is built here by its own InitializeComponent, apart from what its
    /// constructor does afterwards with the server.
    /// </summary>
    public class DesignerResourcesTests
    {
        /// <summary>
        /// Names are relative to the Connectivity.Explorer.ChangeOrderFW namespace, and the dotted
        /// ones sit in nested namespaces such as Admin.Controls, so each must match a type's full
        /// name exactly.
        /// </summary>
        private static readonly string[] DesignerClasses =
        {
            "AddRelatedFilesForm", "AddRelatedItemsForm", "AttachedFilesDialog", "COCommentsBoardControl",
            "COCommentsControl", "COCommentsPreviewControl", "COGeneralControl", "COPreviewTabControl",
            "CORecordsTabControl", "CORoutingControl", "CommentActionDialog", "EditRoutingControl",
            "EditRoutingForm", "EmailTabControl", "FileAssociatedItemsControl", "ModifyRoleDialog",
            "NumberingSchemesListDialog", "PrintCOSummaryDialog", "SelectChangeOrder",
            "Admin.AdminEditRoutingForm", "Admin.ChangeOrderAdminPage", "Admin.ChangeOrderConfigureRestrictLifecycleDialog",
            "Admin.ChangeOrderGlobalAdminPage", "Admin.ChangeOrderMarkupFolderControl", "Admin.RoutingForm",
            "Admin.RoutingRoleForm", "Admin.RoutingSettingsDialog", "Admin.Controls.ChangeOrderWorkflowDefinitionControl",
            "Admin.Dialogs.ChangeOrderEmailCustomizationDialog",
        };

        [Fact]
        public void EveryDesignerClassIsLaidOutAndCaptionedFromItsResources()
        {
            // The TestServer instance is not kept; it only has to exist before any designer code
            // runs.
            new TestServer();
            ExplorerApp.Application = new ExplorerApplication();
            Assembly part = typeof(COPreviewTabControl).Assembly;
            List<string> failures = new List<string>();
            foreach (string name in DesignerClasses)
            {
                // throwOnError is true, so a misspelt name fails the test at once with a load
                // error instead of being collected with the other failures.
                Type type = part.GetType("Connectivity.Explorer.ChangeOrderFW." + name, true);
                try
                {
                    using (Control control = CreateFromDesigner(type))
                    {
                        CheckShown(control, name, failures);
                    }
                }
                catch (TargetInvocationException e)
                {
                    // Reflection wraps whatever the constructor or InitializeComponent threw, and
                    // the inner exception is the one worth reporting. Other exception types are
                    // not caught here and end the test.
                    failures.Add(name + ": " + e.InnerException);
                }
            }
            // An empty list means every class was built and every captioned control has text;
            // otherwise the message lists each path and exception.
            Assert.Empty(failures);
        }

        /// <summary>
        /// Runs the base class constructor and then InitializeComponent on a new instance.
        /// </summary>
        private static Control CreateFromDesigner(Type type)
        {
            // GetUninitializedObject allocates the instance without running any of the class's own
            // constructors, so whatever a constructor does after InitializeComponent never
            // happens.
            Control control = (Control)FormatterServices.GetUninitializedObject(type);
            BindingFlags instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // The base type's parameterless constructor, public or not, runs on the existing
            // instance so the Form or UserControl state exists before the designer code adds
            // children. The base type must have such a constructor.
            type.BaseType.GetConstructor(instance, null, Type.EmptyTypes, null).Invoke(control, null);
            type.GetMethod("InitializeComponent", instance).Invoke(control, null);
            return control;
        }

        private static void CheckShown(Control control, string path, List<string> failures)
        {
            // Only buttons (ButtonBase also covers check boxes and radio buttons), labels, group
            // boxes and tab pages need text; panels, grids and text boxes may stay empty.
            if ((control is ButtonBase || control is Label || control is GroupBox || control is TabPage) && string.IsNullOrEmpty(control.Text))
            {
                failures.Add(path + ": no caption");
            }
            foreach (Control child in control.Controls)
            {
                // Unnamed children, and everything under them, are skipped. Each named child
                // extends the path, as in Class.child.grandchild, so a failure says where the
                // caption is missing.
                if (!string.IsNullOrEmpty(child.Name))
                {
                    CheckShown(child, path + "." + child.Name, failures);
                }
            }
        }
    }
}
