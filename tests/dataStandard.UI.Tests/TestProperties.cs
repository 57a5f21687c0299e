/*
 * Keeps document properties in memory so UI code can be tested without a CAD document.
 * TestProperties holds TestProperty items in a list in the order they were added, counts as valid
 * when all items are valid (so true when empty), and saves them in order. TestProperty stores its
 * value and raises PropertyChanged only when Value is set. Its validity depends only on
 * IsObligatory and an empty value. Saved counts successful saves, and SaveError makes Save throw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management.Automation;
using Autodesk.Connectivity.WebServices;
using dataStandard.Interfaces.Interfaces;

namespace dataStandard.UI.Tests
{
    /// <summary>
    /// The document properties a CAD plug-in hands to part 004, held in memory.
    /// </summary>
    internal class TestProperties : IPropertyCollection
    {
        /// <summary>
        /// Duplicate names are allowed; nothing checks for them.
        /// </summary>
        private readonly List<IProperty> _properties = new List<IProperty>();

        public TestProperties(params TestProperty[] properties)
        {
            _properties.AddRange(properties);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public bool IsValid => _properties.All(p => p.IsValid);
        public IEnumerable<IProperty> Properties => _properties;
        public IEnumerator<IProperty> GetEnumerator() => _properties.GetEnumerator();
        /// <summary>
        /// ForEach stops at the first Save that throws, so items after it are not saved.
        /// </summary>
        public void Save() => _properties.ForEach(p => p.Save());
        public void Add(IProperty property) => _properties.Add(property);
        public void RegisterHandlers(Action<IProperty> categoryHandler) { }

        /// <summary>
        /// Appends a new string-typed or given-typed property to the end of the list and returns
        /// it, without checking for an existing name.
        /// </summary>
        public IProperty AddCustomProperty(string propertyName, object value, TypeCode typeCode, IEnumerable<string> listValues, Predicate<IProperty> pred = null)
        {
            var property = new TestProperty(propertyName, value, "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}") { Typ = typeCode, ListValues = listValues };
            _properties.Add(property);
            return property;
        }
    }

    internal class TestProperty : IProperty
    {
        private object _value;

        /// <summary>
        /// Without arguments Id is -1 and ParentId takes the default string.
        /// </summary>
        public TestProperty(string name, object value, string parentId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}", int id = -1)
        {
            Name = name;
            _value = value;
            ParentId = parentId;
            Id = id;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public int Id { get; }
        public string ParentId { get; }
        public TypeCode Typ { get; set; } = TypeCode.String;
        public string Name { get; }
        public string DispName => Name;

        public object Value
        {
            get => _value;
            set
            {
                // Every set raises the notification, even when the value is unchanged.
                _value = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            }
        }

        public IEnumerable<object> ListValues { get; set; }
        /// <summary>
        /// A property that is not obligatory is always valid; an obligatory one needs a non-empty
        /// ToString, so null or "" make it invalid.
        /// </summary>
        public bool IsValid => !IsObligatory || !string.IsNullOrEmpty(_value?.ToString());
        public bool IsInvalid => !IsValid;
        public bool IsObligatory { get; set; }
        public bool EnforceListValues { get; set; }
        public int MinimumLength { get; set; }
        public int MaximumLength { get; set; }
        public string Case { get; set; }
        public DateTime MinimumDate { get; set; }
        public DateTime MaximumDate { get; set; }
        public int MinimumValue { get; set; }
        public int MaximumValue { get; set; }
        /// <summary>
        /// Both use the first mapping in the dictionary, or null when none has been added.
        /// </summary>
        public PropDef PropDef => PropDefInfos.Values.FirstOrDefault()?.PropDef;
        public PropDefInfo PropDefInfo => PropDefInfos.Values.FirstOrDefault();
        public Dictionary<long, PropDefInfo> PropDefInfos { get; } = new Dictionary<long, PropDefInfo>();
        /// <summary>
        /// Mapped as soon as AddPropDefInfoMapping has run once.
        /// </summary>
        public bool IsMapped => PropDefInfos.Count > 0;
        public List<string> CategoryNames { get; } = new List<string>();
        public long? CatId { get; set; }
        public List<Cat> Categories { get; } = new List<Cat>();
        public bool DateOnly { get; set; }
        public ScriptBlock CustomValidation { get; set; }
        public string CustomValidationErrorMessage { get; set; }
        public int Saved { get; private set; }
        /// <summary>
        /// Error and the indexer always return empty, so these objects report no error text;
        /// validity shows only through IsValid.
        /// </summary>
        public string Error => string.Empty;
        public string this[string columnName] => string.Empty;
        /// <summary>
        /// A second mapping for the same catId replaces the first.
        /// </summary>
        public void AddPropDefInfoMapping(long catId, PropDefInfo propDefInfo) => PropDefInfos[catId] = propDefInfo;
        public Exception SaveError { get; set; }
        public void Save()
        {
            // The throw comes before the increment, so a failed save is not counted.
            if (SaveError != null) throw SaveError;
            Saved++;
        }
    }
}
