/*
 * Base class for view models that provides PropertyChanged notification, a debug-only check of
 * property names, and disposal routed to an overridable OnDispose hook.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using log4net;
using System.Reflection;

namespace Common.Wpf
{

    [ComVisible(true)]
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        protected ViewModelBase()
        {
        }

        public virtual string DisplayName { get; protected set; }

        /// <summary>
        /// Conditional("DEBUG") removes calls to this method from release builds. A null or empty
        /// name, which means "all properties", is accepted.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
                return;

            // Verify that the property name matches a real,  
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                var msg = "Invalid property name: " + propertyName;

                // An unknown name throws only when ThrowOnInvalidPropertyName is true. Its setter
                // is private, so it stays false unless a subclass overrides it.
                if (this.ThrowOnInvalidPropertyName)
                    throw new ArgumentException(msg);
            }
        }

        protected virtual bool ThrowOnInvalidPropertyName { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copies the handler first, so a listener that unsubscribes between the null check and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        public void Dispose()
        {
            // Each call reaches OnDispose again; there is no finalizer and no guard against
            // repeated calls.
            this.OnDispose();
        }

        protected virtual void OnDispose()
        {
        }
    }
}
