/*
 * Routes the PropertyChanged events of one source to handlers kept in a dictionary keyed by
 * property name. It subscribes to the source only when the first handler is registered, and it
 * unsubscribes when the last handler is removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace dataStandard.UI.ViewModel
{
    /// <summary>
    /// Calls a handler when a named property of the source object changes. A change event without
    /// a property name calls every handler.
    /// </summary>
    public class PropertyObserver<TPropertySource> where TPropertySource : INotifyPropertyChanged
    {
        private readonly TPropertySource _propertySource;
        private readonly Dictionary<string, Action<TPropertySource>> _propertyNameToHandlerMap = new Dictionary<string, Action<TPropertySource>>();

        public PropertyObserver(TPropertySource propertySource)
        {
            if (propertySource == null)
                throw new ArgumentNullException(nameof(propertySource));
            _propertySource = propertySource;
        }

        /// <summary>
        /// Registering a name that already has a handler replaces it. The name is read before
        /// subscribing, so a bad expression throws without attaching to the event.
        /// </summary>
        public PropertyObserver<TPropertySource> RegisterHandler(Expression<Func<TPropertySource, object>> expression, Action<TPropertySource> handler)
        {
            if (handler == null)
                throw new ArgumentNullException(nameof(handler));
            var propertyName = GetPropertyName(expression);
            if (_propertyNameToHandlerMap.Count == 0)
                _propertySource.PropertyChanged += OnPropertyChanged;
            _propertyNameToHandlerMap[propertyName] = handler;
            return this;
        }

        public PropertyObserver<TPropertySource> UnregisterHandler(Expression<Func<TPropertySource, object>> expression)
        {
            var propertyName = GetPropertyName(expression);
            // Remove returns false for an unknown name, which leaves the subscription alone; only
            // removing the last handler detaches.
            if (_propertyNameToHandlerMap.Remove(propertyName) && _propertyNameToHandlerMap.Count == 0)
                _propertySource.PropertyChanged -= OnPropertyChanged;
            return this;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName))
            {
                // The handlers are copied first, so one that unregisters during the loop doesn't
                // break the enumeration. For example, with handlers for Value and Name, "Value"
                // calls one, null or "" calls both, and "Other" calls none.
                foreach (var handler in new List<Action<TPropertySource>>(_propertyNameToHandlerMap.Values))
                    handler(_propertySource);
            }
            else if (_propertyNameToHandlerMap.TryGetValue(e.PropertyName, out var handler))
            {
                handler(_propertySource);
            }
        }

        private static string GetPropertyName(Expression<Func<TPropertySource, object>> expression)
        {
            // Boxing a value-type property such as x => x.Id adds a Convert node, which is
            // unwrapped here. For x => x.A.B the name B is returned; a method call throws.
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            if (body is MemberExpression member)
                return member.Member.Name;
            throw new ArgumentException("The expression must name a property", nameof(expression));
        }
    }
}
