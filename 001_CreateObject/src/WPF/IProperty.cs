/*
 * Describes one editable property for a WPF view: its value, optional list values, type, state
 * flags and validation limits. Errors are reported through IDataErrorInfo and changes through
 * INotifyPropertyChanged.
 */
using Autodesk.Connectivity.WebServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Management.Automation;

namespace CreateObject.WPF
{
	public interface IProperty : IDataErrorInfo, INotifyPropertyChanged
	{
		string Name { get; }
		object Value { get; set; }
		IEnumerable<object> ListValues { get; set; }
		string Typ { get; set; }
		bool IsCompliant { get; }
		bool IsNotCompliant { get; }
		bool IsDirty { get; }
		bool IsNotDirty { get; }
		long Id { get; }
		bool IsUserProperty { get; }
		bool IsSysProperty { get; }

		#region Validation Rules
		bool IsObligatory { get; set; }
		bool IsNotObligatory { get; }

		bool EnforceListValues { get; set; }
		int MinimumLength { get; set; }
		int MaximumLength { get; set; }
		string Case { get; set; }

		DateTime MinimumDate { get; set; }
		DateTime MaximumDate { get; set; }

		int MinimumValue { get; set; }
		int MaximumValue { get; set; }
		#endregion

		/// <summary>
		/// Nullable, so a property may carry no category id.
		/// </summary>
		long? CatId { get; set; }
		IEnumerable<CatCfg> CatCfgs { get; }

		/// <summary>
		/// PowerShell script block for validation beyond the built-in limits, paired with its own
		/// error message.
		/// </summary>
		ScriptBlock CustomValidation { get; set; }
		string CustomValidationErrorMessage { get; set; }

		string DispName { get; }
		bool CanExecute();
	}
}
