/*
 * Throws a new TException built from a message when a condition holds. The Func overload builds
 * the message only when the condition is true. TException needs a public constructor taking a
 * single string, or Activator.CreateInstance fails.
 */
using System;

namespace dataStandard.UI
{
    public static class Throw<TException>
        where TException : Exception
    {
        public static void If(bool condition, string message)
        {
            if (condition)
            {
                throw Throw<TException>.Create(message);
            }
        }

        public static void If(bool condition, Func<string> message)
        {
            if (condition)
            {
                throw Throw<TException>.Create(message());
            }
        }

        private static TException Create(string message)
        {
            return (TException)Activator.CreateInstance(typeof(TException), message);
        }
    }
}
