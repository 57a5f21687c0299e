using System.Collections.Generic;

namespace dataStandard.Interfaces.Interfaces
{
    /// <summary>
    /// One property standing for the same-named properties of several documents.
    /// </summary>
    public interface IMultiProperty : IProperty
    {
        bool ValueVaries { get; }
        void SetProperties(IEnumerable<IProperty> properties);
    }
}
