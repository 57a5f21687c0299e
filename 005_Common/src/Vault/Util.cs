using System;
using System.Diagnostics.CodeAnalysis;

namespace Common.Vault
{
    [ExcludeFromCodeCoverage]
    public static partial class Util
    {
        /// <summary>
        /// This method will catch all exceptions of type TException
        /// thrown by action given as a Lambda.
        /// If no exception was thrown, the outException will remain null,
        /// otherwise outException will be set to the exception instance
        /// </summary>
        /// <typeparam name="TException">The type of the exception expected to be thrown. There could be a more general type used.</typeparam>
        /// <param name="action">any method that takes no parameters.
        /// The caller needs to convert the method to a lambda</param>
        /// <param name="outException">The caught exception or null.</param>
        public static void TryException<TException>(
            this Action action,
            out TException outException)
            where TException : Exception
        {
            // The dummy result true lets the Func-based overload be reused. Its value is
            // discarded.
            var funcAction = ConvertActionToFunc(action, true);
            TryReturnException(funcAction, out outException);
        }

        public static void TryException2<TException1, TException2>(
            this Action action,
            out TException1 outException1,
            out TException2 outException2)
            where TException1 : Exception
            where TException2 : Exception
        {
            // Same wrapping as TryException, but for two exception types.
            var funcAction = ConvertActionToFunc(action, true);
            TryReturnException2(funcAction, out outException1, out outException2);
        }

        // convert an action to a Func, since we do not need the return value, we pass a dummy one.
        private static Func<TResult> ConvertActionToFunc<TResult>(Action a, TResult tresult)
        {
            // The action runs only when the returned Func is invoked, not here.
            return () =>
            {
                a();
                return tresult;
            };
        }

        // Action converters

        public static Action ConvertAction<T>(Action<T> a1, T t1)
        {
            // Arguments are evaluated now and captured, and the call is deferred. For reference
            // types the captured object is shared, so later changes to it are seen when the call
            // runs.
            return () => a1(t1);
        }

        public static Action ConvertAction<T1, T2>(Action<T1, T2> a2, T1 t1, T2 t2)
        {
            return () => a2(t1, t2);
        }

        public static Action ConvertAction<T1, T2, T3>(Action<T1, T2, T3> a3, T1 t1, T2 t2, T3 t3)
        {
            return () => a3(t1, t2, t3);
        }

        public static Action ConvertAction<T1, T2, T3, T4>(Action<T1, T2, T3, T4> a4, T1 t1, T2 t2, T3 t3, T4 t4)
        {
            return () => a4(t1, t2, t3, t4);
        }

        // Function converters to Func

        public static Func<TResult> ConvertFunc<T, TResult>(Func<T, TResult> f1, T t1)
        {
            // Binds the arguments now, so the result can be passed where a parameterless Func is
            // expected.
            return () => f1(t1);
        }

        public static Func<TResult> ConvertFunc<T1, T2, TResult>(Func<T1, T2, TResult> f2, T1 t1, T2 t2)
        {
            return () => f2(t1, t2);
        }

        public static Func<TResult> ConvertFunc<T1, T2, T3, TResult>(Func<T1, T2, T3, TResult> f3, T1 t1, T2 t2, T3 t3)
        {
            return () => f3(t1, t2, t3);
        }

        public static Func<TResult> ConvertFunc<T1, T2, T3, T4, TResult>(Func<T1, T2, T3, T4, TResult> f4, T1 t1, T2 t2, T3 t3, T4 t4)
        {
            return () => f4(t1, t2, t3, t4);
        }
    }
}
