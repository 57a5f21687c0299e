/*
 * Hooks the current application domain's assembly resolution so that a failed load is retried from
 * a DLL of the same simple name in the folder of the executing assembly. It also finds an already
 * loaded assembly by a case-insensitive substring of its full name. Add must run before a load
 * fails for the handler to take part.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace dataStandard.UI
{
    public class AssemblyResolver
    {
        public static void Add()
        {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var argName = args.Name;
            if (argName.Contains(","))
                argName = argName.Substring(0, args.Name.IndexOf(","));

            var thisExecutablePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            var incomingAssemblyPath = Path.Combine(thisExecutablePath, argName + ".dll");

            // Returning null tells the runtime this handler could not supply the assembly.
            if (File.Exists(incomingAssemblyPath) == false)
                return null;

            var assemb = Assembly.LoadFile(incomingAssemblyPath);
            return assemb;
        }

        public static Assembly GetLoadedAssembly(string assemblyName)
        {
            if (string.IsNullOrEmpty(assemblyName))
                return null;

            var allLoadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();

            if (allLoadedAssemblies == null || allLoadedAssemblies.Length == 0)
                return null;

            foreach (var assembly in allLoadedAssemblies)
            {
                if (assembly == null || string.IsNullOrEmpty(assembly.FullName))
                    continue;
                // A substring match, so the first loaded assembly whose full name contains the
                // text is returned; "Common" would match any name containing it.
                if (assembly.FullName.IndexOf(assemblyName, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;

                return assembly;
            }

            return null;
        }
    }
}
