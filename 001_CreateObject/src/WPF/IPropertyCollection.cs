/*
 * Contract for a change-notifying collection of properties that can be enumerated, extended,
 * looked up or created by key, validated as a whole and saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CreateObject.WPF
{
	public interface IPropertyCollection : INotifyPropertyChanged
	{
		void Save();

		bool IsValid { get; }

		IEnumerator<WPF.IProperty> GetEnumerator();
		IEnumerable<WPF.IProperty> Properties { get; set; }

		void Add(WPF.IProperty property);
		void RegisterHandlers(Action<WPF.IProperty> categoryHandler = null);
		IProperty GetOrCreateProperty(string key);
	}
}
