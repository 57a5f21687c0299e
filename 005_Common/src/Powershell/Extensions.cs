/*
 * Adds a Runspace extension that returns either a nested pipeline or a new top-level pipeline,
 * depending on whether the runspace is already running one.
 */
using System.Collections;
using System.Linq;
using System.Management.Automation.Runspaces;
using System.Reflection;
using log4net;

namespace Common.Powershell
{
    public static class Extensions
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Calls CreateNestedPipeline if any other pipelines are running
        /// else CreatePipeline is created
        /// </summary>
        /// <param name="runspace"></param>
        /// <returns></returns>
        public static Pipeline GetPipeline(this Runspace runspace)
        {
            // RunningPipelines is not public, so it is read through reflection; GetProperty
            // returns null if the runtime type lacks it.
            PropertyInfo runningPipelinesProperty = runspace.GetType().GetProperty("RunningPipelines", BindingFlags.Instance | BindingFlags.NonPublic);
            var runningPipelines = ((IEnumerable)runningPipelinesProperty.GetValue(runspace, null)).Cast<Pipeline>();
            // A top-level pipeline can't start while another one is running in the same runspace,
            // so a nested one is created instead.
            if (runningPipelines.Any()) // have nested pipelines
            {
                log.Info("Created Nested Pipeline");
                return runspace.CreateNestedPipeline();
            }
            else
            {
                log.Info("Created Pipeline");
                return runspace.CreatePipeline();
            }
        }
    }
}
