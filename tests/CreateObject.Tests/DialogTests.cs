/*
 * Tests the three CreateObject dialogs against a fresh TestServer. Each test builds a dialog on an
 * object the server made and runs InitializeProperties up to the view model. It then sets values
 * in VaultProperties and checks both what the dialog loaded and what its save methods wrote, by
 * reading back through VaultServices.Instance. Every test makes its own TestServer, and that
 * server replaces the facade's instance, so no state carries over from one test to the next.
 */
using System.Linq;
using Common.Vault;
using CreateObject.Dialogs.FolderDialogs;
using CreateObject.Dialogs.ObjectDialogs;
using Xunit;

namespace CreateObject.Tests
{
    public class DialogTests
    {
        [Fact]
        public void EditFolderShowsItsValuesAndSavesValuesAndCategory()
        {
            var server = new TestServer();
            var dialog = new EditFolderDialog(null, server.Folder.Id);

            // Everything read below relies on VaultProperties having been filled before
            // InitializeProperties stopped at the view model.
            TestServer.UpToViewModel(() => dialog.InitializeProperties());
            var description = dialog.VaultProperties.GetOrCreateProperty("Description");
            var category = dialog.VaultProperties.GetOrCreateProperty("_Category");
            // The server made "Project" as its only folder category, so this is the value
            // UpdateFolderCategory is expected to apply.
            category.Value = "Project";
            description.Value = "Bridge";

            // The TestServer added "Projects" directly under the root, so the expected path is the
            // bare root "$".
            Assert.Equal("$", dialog.VaultProperties.GetOrCreateProperty("_FolderPath").Value);
            Assert.Equal("Projects", dialog.VaultProperties.GetOrCreateProperty("_FolderName").Value);
            // Description carries the Project category's id because the server's Project category
            // assigns Description through a UserDefinedProperty behavior.
            Assert.Equal(server.Project.Id, description.CatId);
            // Values are saved first and the category second, and each step returns true when it
            // succeeds.
            Assert.True(dialog.AddProperties());
            Assert.True(dialog.UpdateFolderCategory());
            Assert.Equal("Bridge", VaultServices.Instance.GetAllFolderProperties(server.Folder.Id).Single().Val);
            Assert.Equal("Project", VaultServices.Instance.GetFolderById(server.Folder.Id).Cat.CatName);
        }

        [Fact]
        public void CreateCustomObjectStartsFromTheDefaults()
        {
            var server = new TestServer();
            var dialog = new CreateCustomObjectDialog(server.TaskDefinition.Id);

            TestServer.UpToViewModel(() => dialog.InitializeProperties());

            // No object exists yet, so Description shows "none", the default the property
            // definition was created with.
            Assert.Equal("none", dialog.VaultProperties.GetOrCreateProperty("Description").Value);
            Assert.Equal(true, dialog.VaultProperties.GetOrCreateProperty("_CreateMode").Value);
            Assert.Equal("Task", dialog.VaultProperties.GetOrCreateProperty("_CustomObjectDefName").Value);
            // Only "Task" is offered, because it is the one category the server made for custom
            // objects.
            Assert.Equal(new[] { "Task" }, dialog.VaultProperties.GetOrCreateProperty("_Category").ListValues.Select(c => ((Autodesk.Connectivity.WebServices.Cat)c).Name));
        }

        [Fact]
        public void EditCustomObjectMarksMissingValuesAndSavesValuesAndCategory()
        {
            var server = new TestServer();
            // The task is put in the Task category first, so the category's Description assignment
            // applies when the dialog loads.
            VaultServices.Instance.UpdateCustomEntityCategories(new[] { server.Task.Id }, new[] { server.TaskCategory.Id });
            var dialog = new EditCustomObjectDialog(server.Task.Id);

            TestServer.UpToViewModel(() => dialog.InitializeProperties());
            // The task has no Description value of its own yet, and the test expects the dialog to
            // flag it as not compliant.
            Assert.False(dialog.VaultProperties.GetOrCreateProperty("Description").IsCompliant);
            dialog.VaultProperties.GetOrCreateProperty("_Category").Value = "Task";
            dialog.VaultProperties.GetOrCreateProperty("Description").Value = "Check welds";

            Assert.Equal("T-1", dialog.VaultProperties.GetOrCreateProperty("_CustomObjectName").Value);
            Assert.True(dialog.AddProperties());
            Assert.True(dialog.UpdateCategory());
            Assert.Equal("Check welds", VaultServices.Instance.GetAllCustomEntityProperties(server.Task.Id).Single().Val);
            Assert.Equal("Task", VaultServices.Instance.GetCustomEntityById(server.Task.Id).Cat.CatName);
        }
    }
}
