/*
 * Reads one Vault Client user preference by reflection: the constructor takes the type named
 * "Library" from an already loaded forms assembly obtained through AssemblyResolver and keeps the
 * object from its static ApplicationPreferences property. IsGFN4SpecialFiles then calls Get on
 * that object with a section name, a key and false, and casts the result to bool. When the
 * assembly or preferences object is unavailable, or the call fails, the property returns false.
 */
using System;
using System.Linq;
using System.Reflection;
using dataStandard.UI;
using log4net;

namespace dataStandard.InvAddIn.VaultHelpers
{
    /// <summary>
    /// Read setting of user preferences in Vault Client.
    /// </summary>
    class VaultGlobalPreferences
    {
        private static readonly ILog log = LogManager.GetLogger
                    (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private Type _reflectedType;
        private object _instance;

        internal VaultGlobalPreferences()
        {
            string assemblyName = @"Autodesk.DataManagement.Client.Framework.Forms";
            // The assembly is looked up among already loaded ones rather than loaded from disk.
            Assembly assembly = AssemblyResolver.GetLoadedAssembly(assemblyName);
            if (assembly != null)
            {
                _reflectedType = assembly.GetTypes().First(c => c.Name.Equals("Library"));
            }

            if (_reflectedType != null)
            {
                _instance = GetStaticInstance(_reflectedType);
            }
        }

        public bool IsGFN4SpecialFiles
        {
            get
            {
                bool ret = false;
                if (_instance != null)
                {
                    object[] parameters = { "GeneralOptions", "GFN4SpecialFiles", false };
                    try
                    {
                        // InvokeMember resolves Get at run time on the object's actual type, so no
                        // compile-time reference to the Vault assembly is needed.
                        ret = (bool)_instance.GetType().InvokeMember("Get",
                        BindingFlags.InvokeMethod, null, _instance, parameters);
                    }
                    catch (Exception e)
                    {
                        // Failures are logged only at debug level and leave ret at false.
                        log.Debug(e);
                    }
                }

                return ret;
            }
        }

        private static object GetStaticInstance(Type type)
        {
            if (type == null)
            {
                return null;
            }

            // The property is static, so GetValue receives a null target.
            return type.GetProperty("ApplicationPreferences",
                BindingFlags.Public | BindingFlags.Static).GetValue(null, null);
        }

        /// <summary>
        /// Returns the loaded assembly, or null after logging the load exception.
        /// </summary>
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
    }
}
