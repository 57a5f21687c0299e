/*
 * Reaches the Vault connection of the running Vault add-in through reflection, without a
 * compile-time reference. The constructor finds the loaded VaultBase assembly and takes the first
 * type whose name contains VaultExplorerAppBase. From that type it reads the static Instance, and
 * from the instance it gets the connection and the current working folder object. Each lookup
 * returns null when its input is null, so a missing instance leaves the later fields null. The
 * public members then read the working-folder mapping and the connection details from these cached
 * objects.
 */
using dataStandard.Interfaces.Interfaces;
using log4net;
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using dataStandard.UI;

namespace dataStandard.ACadAddIn.VaultHelpers
{
    internal class EDMSecurityProxy
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly Type _reflectedType;
        private readonly object _instance;
        private readonly object _connection;
        private readonly object _currentWorkingFolderInstance;

        public EDMSecurityProxy()
        {
            log.DebugFormat("Entering method {0} of {1}", "EDMSecurityProxy", typeof(EDMSecurityProxy));
            try
            {
                const string assemblyName = "Connectivity.Application.VaultBase";
                var assembly = AssemblyResolver.GetLoadedAssembly(assemblyName);
                // A missing assembly returns without throwing and leaves every field null;
                // IsInstanceNull and IsConnectedToVault report this state.
                if (assembly == null)
                {
                    log.Error(assemblyName +" not found. Vault-Addin may need to be installed.");
                    return;
                }
                _reflectedType = assembly.GetTypes().FirstOrDefault(c => c.Name.Contains("VaultExplorerAppBase"));
                _instance = GetApplicationClassStaticInstance(_reflectedType);
                _connection = GetConnection(_instance);
                _currentWorkingFolderInstance = GetCurrentWorkingFolderInstance(_instance);
            }
            catch (Exception ex)
            {
                log.Debug("Exception", ex);
                // Any other failure during lookup is rethrown wrapped, so the caller gets an
                // exception instead of a proxy.
                throw new TargetInvocationException("Not found any connection to the Vault",ex);
            }
            finally
            {
                log.DebugFormat("Leaving method {0} of {1}", "EDMSecurityProxy", typeof(EDMSecurityProxy));
            }
        }

        private object GetCurrentWorkingFolderInstance(object instance)
        {
            if (instance == null)
                return null;
            // If the property isn't found, GetProperty returns null and GetValue throws; the
            // constructor's catch then turns that into a TargetInvocationException.
            return instance.GetType().GetProperty("CurrentWorkingFolder", BindingFlags.Public | BindingFlags.Instance)
                                .GetValue(instance);
        }

        private object GetApplicationClassStaticInstance(Type type)
        {
            if (type == null) return null;
            object staticInstance = null;
            // Unlike the other lookups, a failure here is swallowed, and the instance stays null.
            try
            {
                staticInstance = type
                .GetProperty("Instance", BindingFlags.Public | BindingFlags.Static)
                .GetValue(null);
            }
            catch (Exception)
            {
                log.Debug("AutoCAD not connected to Vault.");
            }
            return staticInstance;
        }

        private object GetConnection(object instance)
        {
            if (instance == null)
                return null;

            // The connection is fetched once here and reused by every later read.
            return instance.GetType().GetMethod("GetVdfConnection", BindingFlags.Public | BindingFlags.Instance)
                           .Invoke(instance, null);
        }

        public string CurrentWorkingFolder
        {
            get
            {
                log.DebugFormat("Entering method {0} of {1}", "CurrentWorkingFolder", typeof(EDMSecurityProxy));
                // Returns an empty string when either cached object is missing.
                if (_currentWorkingFolderInstance == null||_connection==null)
                    return "";
                var result = new Dictionary<string, string>();
                var toReturn = "";
                try
                {
                    // The connection is the only argument. A result of any other type becomes null
                    // through the as cast.
                    result = _currentWorkingFolderInstance.GetType()
                    .GetMethod("GetCopyOfAllMappings")
                    .Invoke(_currentWorkingFolderInstance, new[] { _connection }) as Dictionary<string, string>;
                    // Only the entry keyed "$" is used, so {"$": "C:\Work"} yields C:\Work. A
                    // missing key or any exception yields an empty string.
                    if (result != null && result.ContainsKey("$"))
                        toReturn = result["$"];
                }catch(Exception ex)
                {
                    log.DebugFormat("Exception in CurrentWorkingFolder: {0}", ex);
                }finally
                {
                    log.DebugFormat("Leaving method {0} of {1}", "CurrentWorkingFolder", typeof(EDMSecurityProxy));
                }
                
                return toReturn;

            }
        }

        public IVaultSecurityInfo SecurityInfo
        {
            get
            {
                log.DebugFormat("Entering method {0} of {1}", "SecurityInfo", typeof(EDMSecurityProxy));
                try
                {
                // Without a connection the getter returns null instead of throwing.
                if (_connection == null) return null;

                var remoteHost = GetProperty<string>("Server");
                var ticket = GetProperty<string>("Ticket");
                var vaultName = GetProperty<string>("Vault");
                // Each read casts directly, so a missing property or a value of another type
                // throws. Nothing here catches it, and the exception leaves the getter.
                var userID = GetProperty<long>("UserID");
                var isWindowsAuth = GetProperty<bool>("IsWindowsAuthenticatedConnection");
                var isAnonymousAuth = GetProperty<bool>("IsAnonymousConnection");

                // Windows authentication takes precedence over anonymous. When neither flag is
                // set, VaultAuthType remains.
                var authType = "VaultAuthType";
                if (isWindowsAuth)
                    authType = "WindowsAuthType";
                else if (isAnonymousAuth)
                    authType = "AnonymousAuthType";

                var securityInfo = new VaultSecurityInfo
                {
                    RemoteHost = remoteHost,
                    Ticket = ticket,
                    Vault = vaultName,
                    UserID = userID,
                    AuthType = authType,
                    Connection = _connection
                };
                // The log line lists host, vault, user and auth type, but not the ticket.
                log.DebugFormat("created security info: Host: {0} Vault: {1} UserID: {2} AuthType: {3}",
                    remoteHost, vaultName, userID, authType);
                
                return securityInfo;
                }
                finally
                {
                    log.DebugFormat("Leaving method {0} of {1}", "SecurityInfo", typeof(EDMSecurityProxy));
                }
            }
        }

        public bool IsInstanceNull
        {
            get
            {
                // True when the Vault application instance wasn't obtained, including when the
                // assembly or type wasn't found.
                if (_instance == null)
                    return true;
                return false;
            }
        }
        public bool IsConnectedToVault()
        {
            // This can be false while IsInstanceNull is also false, when the instance exists but
            // returned no connection.
            return _connection != null;
        }

        private T GetProperty<T>(string propName)
        {
            // Looks up a public instance property of the cached connection by name and casts its
            // value to T.
            return (T)_connection.GetType().GetProperty(propName, BindingFlags.Public | BindingFlags.Instance).GetValue(_connection);
        }
    }
}
