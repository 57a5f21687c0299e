using System;

namespace Common.Vault
{
    public static partial class Util
    {
        /// <summary>
        /// This method will catch all exceptions of type TException
        /// thrown by the function given as a Lambda and return its result.
        /// If no exception was thrown, the outException will remain null,
        /// otherwise outException will be set to the exception instance and the default of TResult is returned.
        /// </summary>
        public static TResult TryReturnException<TResult, TException>(
            this Func<TResult> function,
            out TException outException)
            where TException : Exception
        {
            outException = null;
            try
            {
                return function();
            }
            catch (TException ex)
            {
                outException = ex;
                return default(TResult);
            }
        }

        /// <summary>
        /// As TryReturnException, for two exception types: an exception of the first type sets
        /// only outException1, one of the second type only outException2.
        /// </summary>
        public static TResult TryReturnException2<TResult, TException1, TException2>(
            this Func<TResult> function,
            out TException1 outException1,
            out TException2 outException2)
            where TException1 : Exception
            where TException2 : Exception
        {
            outException1 = null;
            outException2 = null;
            try
            {
                return function();
            }
            catch (TException1 ex)
            {
                outException1 = ex;
            }
            catch (TException2 ex)
            {
                outException2 = ex;
            }
            return default(TResult);
        }
    }
}
