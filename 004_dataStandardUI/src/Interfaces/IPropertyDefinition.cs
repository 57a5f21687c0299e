using System;
using System.Collections.Generic;

namespace dataStandard.Interfaces.Interfaces
{
    /// <summary>
    /// A property as the CAD configuration file defines it.
    /// </summary>
    public interface IPropertyDefinition
    {
        object RequiresValue { get; }
        object InitialValue { get; }
        object InitialValueForNewProperty { get; }
        object InitialCopyValue { get; }
        object InitialValueForCopyProperty { get; }
        IEnumerable<string> ListValues { get; }
        TypeCode TypeCode { get; }
        bool Validate(object objVal);
    }
}
