/*
 * Declares one document property for a WPF dialog: its value and TypeCode, list values, the
 * length, date and number limits, the server definition it maps to, and its categories. Change
 * notification and IDataErrorInfo let bindings refresh and show an error for each property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Management.Automation;
using Autodesk.Connectivity.WebServices;

namespace dataStandard.Interfaces.Interfaces
{
    /// <summary>
    /// One document property as the data-standard dialog shows and validates it.
    /// </summary>
    public interface IProperty : INotifyPropertyChanged, IDataErrorInfo
    {
        int Id { get; }
        string ParentId { get; }
        TypeCode Typ { get; set; }
        string Name { get; }
        string DispName { get; }
        object Value { get; set; }
        IEnumerable<object> ListValues { get; set; }
        bool IsValid { get; }
        bool IsInvalid { get; }
        bool IsObligatory { get; set; }
        bool EnforceListValues { get; set; }
        int MinimumLength { get; set; }
        int MaximumLength { get; set; }
        string Case { get; set; }
        DateTime MinimumDate { get; set; }
        DateTime MaximumDate { get; set; }
        int MinimumValue { get; set; }
        int MaximumValue { get; set; }
        PropDef PropDef { get; }
        PropDefInfo PropDefInfo { get; }
        bool IsMapped { get; }
        List<string> CategoryNames { get; }
        /// <summary>
        /// Nullable, so null means no category id is set.
        /// </summary>
        long? CatId { get; set; }
        List<Cat> Categories { get; }
        bool DateOnly { get; set; }
        /// <summary>
        /// A PowerShell ScriptBlock for checks beyond the fixed limits, paired with
        /// CustomValidationErrorMessage.
        /// </summary>
        ScriptBlock CustomValidation { get; set; }
        string CustomValidationErrorMessage { get; set; }
        void AddPropDefInfoMapping(long catId, PropDefInfo propDefInfo);
        void Save();
    }
}
