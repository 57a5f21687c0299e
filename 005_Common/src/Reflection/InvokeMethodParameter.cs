/*
 * Bundles a method name, its arguments, binding flags and argument types for a reflective method
 * call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace Common.Reflection
{
    [ExcludeFromCodeCoverage]
    public class InvokeMethodParameter
    {
        private Type[] _types;

        public InvokeMethodParameter(string name, params object[] parameters)
        {
            Name = name;
            Parameters = parameters;
            // By default, both public and non-public instance methods are matched.
            Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        }

        public BindingFlags Flags { get; set; }
        public string Name { get; private set; }
        public object[] Parameters { get; private set; }

        public Type[] Types
        {
            get
            {
                if (_types == null)
                {
                    // Unless set explicitly, the types are derived lazily from each argument's
                    // runtime type; e.g. arguments ("a", 5) give String and Int32.
                    InitTypesFromParameters();
                }

                return _types;
            }
            set { _types = value; }
        }

        private void InitTypesFromParameters()
        {
            _types = new Type[Parameters.Length];
            for (var i = 0; i < Parameters.Length; i++)
            {
                _types[i] = Parameters[i].GetType();
            }
        }
    }
}
