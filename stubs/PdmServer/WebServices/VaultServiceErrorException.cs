// Stand-in for the PDM server's error: a numbered error with its parameters and the restrictions that caused it.
using System;

namespace Autodesk.Connectivity.WebServices
{
    public class VaultServiceErrorException : Exception
    {
        public VaultServiceErrorException(int errorCode, string message, params string[] parameters)
            : base(message)
        {
            ErrorCode = errorCode;
            Params = parameters;
        }

        public int ErrorCode { get; private set; }

        public string[] Params { get; private set; }

        /// <summary>The restriction codes, for an operation the server refused for business reasons.</summary>
        public long[] RestrictionCodes { get; set; }
    }
}
