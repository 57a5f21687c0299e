/*
 * Loads a shared library from the folder of the running host executable, finds the first type
 * whose name contains "AutoFileNumberCommand" and creates one instance of it in the constructor.
 * GenerateNumber later calls that instance's public Execute method, which takes a single
 * by-reference string, through reflection and returns the string it writes back. If the library or
 * type is missing, or the call throws, the result is an empty string.
 */
using log4net;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace dataStandard.InvAddIn.VaultHelpers
{
    /// <summary>
    /// Helper class to generate file numbers through the Vault numbering command.
    /// </summary>
    class VaultFileNumberGenerator : IVaultFileNumberGenerator
    {
        private static readonly ILog log = LogManager.GetLogger
                    (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private Type _reflectedType;
        private object _instance;

        /// <summary>
        /// Load the shared library containing "AutoFileNumberCommand" dynamically.
        /// </summary>
        internal VaultFileNumberGenerator()
        {
            // An empty path from GetSharedLibraryName makes LoadFrom throw, which TryLoadAssembly
            // logs before returning null.
            string dllFile = GetSharedLibraryName();
            Assembly assembly = TryLoadAssembly(dllFile);
            if (assembly != null)
            {
                _reflectedType = assembly.GetTypes()
                    .FirstOrDefault(c => c.Name.Contains("AutoFileNumberCommand"));
            }

            if (_reflectedType != null)
            {
                _instance = Activator.CreateInstance(_reflectedType);
            }
        }

        private static Assembly TryLoadAssembly(string dllname)
        {
            Assembly assembly = null;
            try
            {
                assembly = Assembly.LoadFrom(dllname);
            }
            catch (Exception ex)
            {
                log.Error("cannot load assembly", ex);
            }

            return assembly;
        }

        internal static string GetSharedLibraryName()
        {
            string path = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            string hostDirectory = Path.GetDirectoryName(path);
            string dllFile = string.Empty;
            if (hostDirectory != null)
            {
                // The library is expected next to the host executable, not next to this add-in.
                dllFile = Path.Combine(hostDirectory, "Connectivity.Common.SharedLibCSharp.dll");
            }
            return dllFile;
        }

        /// <summary>
        /// Call method "Execute" to Vault SDK to generate a number, equivalently to
        /// execute "Genereate" vault command.
        /// </summary>
        /// <returns>Generated vault number</returns>
        public string GenerateNumber()
        {
            if (_reflectedType == null)
            {
                return string.Empty;
            }

            string vaultNum = string.Empty;
            // The parameter type is string passed by reference, so GetMethod matches only an
            // Execute overload with one ref or out string.
            var parameters = new[] { vaultNum.GetType().MakeByRefType() };
            object[] paramsArray = new string[] { vaultNum };
            MethodInfo info = _reflectedType.GetMethod("Execute", BindingFlags.Instance | BindingFlags.Public,
                null, parameters, null);
            try
            {
                // Invoke copies the by-reference result into paramsArray[0], not into vaultNum; a
                // null info throws here and is caught below.
                info.Invoke(_instance, paramsArray);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            // If Execute threw, the slot still holds the initial empty string.
            return (string)paramsArray[0];
        }
    }
}
