using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace dataStandard.Interfaces.Interfaces
{
    /// <summary>
    /// The properties of one document. Properties must be a list, because the dialog shows it
    /// through a ListCollectionView.
    /// </summary>
    public interface IPropertyCollection : INotifyPropertyChanged
    {
        bool IsValid { get; }
        IEnumerable<IProperty> Properties { get; }
        IEnumerator<IProperty> GetEnumerator();
        void Save();
        void Add(IProperty property);
        IProperty AddCustomProperty(string propertyName, object value, TypeCode typeCode, IEnumerable<string> listValues, Predicate<IProperty> pred = null);
        void RegisterHandlers(Action<IProperty> categoryHandler);
    }
}
