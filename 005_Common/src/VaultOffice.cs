/*
 * Decides once whether the host application is an Office client by checking its title,
 * case-sensitively, for the text "Office", and caches that answer.
 */
using System;
using Autodesk.Connectivity.Explorer.ExtensibilityTools;
using log4net;
using System.Reflection;

namespace Common
{
    public class VaultOffice
    {
        protected static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly string _applicationTitle;
        private bool _isOfficeClient;
        private bool _firstTime = true;

        public VaultOffice(string applicationTitle)
        {
            _applicationTitle = applicationTitle;
        }

        /// <summary>
        /// _firstTime guards the cache: the first call computes and stores the result, and later
        /// calls return it, so a title containing "Office" gives true on every call.
        /// </summary>
        public bool IsOfficeClient()
        {
            if (!_firstTime)
                return _isOfficeClient;

            _isOfficeClient = IsOffice();
            _firstTime = false;
            return _isOfficeClient;
        }

        private bool IsOffice()
        {            
            return _applicationTitle.Contains("Office");
        }

    }
}
