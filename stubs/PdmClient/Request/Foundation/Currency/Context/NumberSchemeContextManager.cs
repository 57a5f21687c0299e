// Stand-in for the PDM desktop client's request layer: the numbering-scheme context of a dialog, on the signed-in server.
using System;
using Connectivity.Application.VaultBase;

namespace Connectivity.Request.Foundation.Currency.Context
{
    public class NumberSchemeContextManager
    {
        private static readonly NumberSchemeContextManager s_instance = new NumberSchemeContextManager();

        public static NumberSchemeContextManager Instance
        {
            get { return s_instance; }
        }

        public NumberSchemeContext GetDefaultContext(Type dialogType)
        {
            return new NumberSchemeContext(ConnectionManager.Instance.Connection.WebServiceManager.Store);
        }
    }
}
