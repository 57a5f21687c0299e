/*
 * Maps the PropertyChanged events of one source to handlers keyed by property name. The
 * constructor subscribes at once and no member here unsubscribes, so the source's event keeps this
 * observer reachable for as long as the source lives. Handlers can be added or replaced but not
 * removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Common.Wpf
{
    /// <summary>
    /// Calls a handler with the source each time the named property of the source changes. A
    /// change event without a property name calls every handler.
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
            _propertySource.PropertyChanged += OnPropertyChanged;
        }

        public PropertyObserver<TPropertySource> RegisterHandler(Expression<Func<TPropertySource, object>> expression, Action<TPropertySource> handler)
        {
            // The index is evaluated before the assigned value, so a bad expression throws
            // ArgumentException before a null handler is checked. Registering an existing name
            // replaces its handler.
            _propertyNameToHandlerMap[GetPropertyName(expression)] = handler ?? throw new ArgumentNullException(nameof(handler));
            return this;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName))
            {
                // The handlers are copied first, so one that registers another handler during the
                // loop doesn't break the enumeration of the dictionary.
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
            // Unwraps the Convert node that boxing a value-type property adds, e.g. x => x.Id.
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            if (body is MemberExpression member)
                return member.Member.Name;
            throw new ArgumentException("The expression must name a property of the source.", nameof(expression));
        }
    }
}
