// Stand-in for the PDM client framework's library: reads error codes, messages and restrictions out of server errors.
using System;
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Currency;

namespace Autodesk.DataManagement.Client.Framework
{
    public static class Library
    {
        public static class ExceptionParser
        {
            /// <summary>The server's error code, or an empty string for an error that is not the server's.</summary>
            public static string GetErrorCode(Exception exception)
            {
                VaultServiceErrorException serviceError = exception as VaultServiceErrorException;
                return serviceError != null ? serviceError.ErrorCode.ToString() : string.Empty;
            }

            public static string GetMessage(Exception exception)
            {
                // Gives the exception's own text even for a server error, unlike the framework,
                // which turns a server error code into a readable message.
                return exception == null ? string.Empty : exception.Message;
            }

            public static string GetTitle(Exception exception)
            {
                return exception is VaultServiceErrorException ? "Server Error" : "Error";
            }

            public static IList<ExceptionRestriction> GetRestrictions(Exception exception)
            {
                List<ExceptionRestriction> restrictions = new List<ExceptionRestriction>();
                VaultServiceErrorException serviceError = exception as VaultServiceErrorException;
                if (serviceError != null && serviceError.RestrictionCodes != null)
                {
                    foreach (long code in serviceError.RestrictionCodes)
                    {
                        restrictions.Add(new ExceptionRestriction(code, serviceError.Params));
                    }
                }
                return restrictions;
            }
        }
    }
}
