using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Services.ChangeOrder;
using Xunit;

namespace Connectivity.Explorer.ChangeOrderFW.Tests
{
    /// <summary>The jobs on the records of a change order, run from its records tab.</summary>
    [Collection("Jobs")]
    public class JobTestsRecords
    {
        [Fact]
        public void CheckIn_ChecksInTheSelectedFilesOfTheChangeOrder()
        {
            File file = JobHost.NewFile("CheckIn.ipt");
            ChangeOrder co = JobHost.NewChangeOrder("Check-in job", c => { c.FileVersionIds.Add(file.Id); c.AssociatedFileMasterIds.Add(file.MasterId); });
            JobHost.Store.CheckOut(file.Id, JobHost.Admin.Id, "C:\\Work\\CheckIn.ipt", "here", "");

            Assert.True(JobHost.Run("CO.FileCheckin", JobHost.SelectRecords(co, "CheckIn.ipt")));

            File latest = JobHost.Store.GetLatestFile(file.MasterId);
            Assert.False(latest.CheckedOut);
            Assert.Equal(2, latest.VerNum);
            // A file not checked out leaves the command disabled.
            Assert.False(JobHost.Run("CO.FileCheckin", JobHost.SelectRecords(co, "CheckIn.ipt")));
        }

        [Fact]
        public void ChangeState_SetsTheChosenStateOnTheSelectedFiles()
        {
            File file = JobHost.NewFile("State.ipt");
            ChangeOrder co = JobHost.NewChangeOrder("State job", c => { c.FileVersionIds.Add(file.Id); c.AssociatedFileMasterIds.Add(file.MasterId); });

            Assert.True(JobHost.Run("CO.FileChangeLifecycleState", JobHost.SelectRecords(co, "State.ipt"), f =>
            {
                f.Controls.OfType<ComboBox>().First().SelectedItem = "Released";
                f.DialogResult = DialogResult.OK;
            }));

            Assert.Equal("Released", JobHost.Store.GetLatestFile(file.MasterId).LfCycStateName);
        }
    }
}
