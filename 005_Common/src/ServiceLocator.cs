/*
 * Type-keyed registry of service instances with one lazily created shared Instance. Entries are
 * keyed by the generic type argument, not by the object's runtime type, so an object registered
 * through Register<IFoo>(x) is found only by Get<IFoo>(). Modules add their own registrations when
 * they are passed to RegisterModule.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class ServiceLocator: IServiceLocator
    {
        private static IServiceLocator _serviceLocator;

        public static IServiceLocator Instance
        {
            get { return _serviceLocator ?? (_serviceLocator = new ServiceLocator()); }
            // Only code in this assembly can replace the shared locator.
            internal set
            {
                _serviceLocator = value;
            }
        }

        readonly Dictionary<Type, object> _register = new Dictionary<Type, object>();

        public T Get<T>()
        {
            if(!_register.ContainsKey(typeof(T)))
                throw new KeyNotFoundException("The type: " + typeof(T) + " is not registered!");
            return (T)_register[typeof(T)];
        }

        /// <summary>
        /// Registering the same T again replaces the earlier instance instead of throwing.
        /// </summary>
        public void Register<T>(T instance)
        {
            if (_register.ContainsKey(typeof(T)))
            {
                _register[typeof(T)] = instance;
                return;
            }
            _register.Add(typeof(T), instance);
        }

        public void Register<T, TClass>() 
        {
            // TClass needs a public parameterless constructor and must be assignable to T,
            // otherwise the cast throws.
            this.Register<T>(((T)Activator.CreateInstance(typeof(TClass))));
        }

        public void RegisterModule<T>() where T : IServiceLocatorModule
        {
            IServiceLocatorModule module = (IServiceLocatorModule)Activator.CreateInstance(typeof(T));
            RegisterModule(module);
        }

        public void RegisterModule(IServiceLocatorModule module)
        {
            module.Initialize(this);
        }
    }
}
