// Stand-in for the PDM desktop client's explorer framework: property data-type conversion.
using System;
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Explorer.Framework
{
    public static class FoundationRequestWrapper
    {
        public static Type ConvertPropertyDefinitionDataTypeToManaged(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.Numeric:
                    return typeof(double);
                case DataType.Bool:
                    return typeof(bool);
                case DataType.DateTime:
                    return typeof(DateTime);
                case DataType.Image:
                    return typeof(byte[]);
                default:
                    return typeof(string);
            }
        }
    }
}
