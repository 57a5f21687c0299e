// Stand-in for the PDM server's job queue: jobs are kept in the store.
namespace Autodesk.Connectivity.WebServices
{
    public class JobService : WebServiceBase
    {
        public Job AddJob(string jobType, string description, JobParam[] paramArray, int priority)
        {
            var job = new Job { Id = Store.NewId(), Typ = jobType, Descr = description, ParamArray = paramArray, Priority = priority };
            Store.Jobs.Add(job);
            return job;
        }
    }
}
