/*
 * Chooses how to create a pipeline on a runspace. It reads the runspace's non-public
 * RunningPipelines property by reflection, then creates a nested pipeline if any pipeline is
 * already running, or a top-level one if none is.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Reflection;
using log4net;



namespace dataStandard.UI.Powershell
{
	public static class Extensions
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public static Pipeline GetPipeline(this Runspace runspace)
		{
		 // The property is looked up by name on the runtime type; if it is missing, propertyInfo
		 // is null and the next line throws.
		 PropertyInfo propertyInfo = runspace.GetType().GetProperty("RunningPipelines", BindingFlags.Instance | BindingFlags.NonPublic);

		
		 IEnumerable<Pipeline> runningPipelines = ((IEnumerable)propertyInfo.GetValue(runspace, null)).Cast<Pipeline>();

			if (runningPipelines.Any())
			{
			log.Info("Created Nested Pipeline");
				return runspace.CreateNestedPipeline();
			}
			log.Info("Created Pipeline");
			return runspace.CreatePipeline();
		}
	}

	
}
