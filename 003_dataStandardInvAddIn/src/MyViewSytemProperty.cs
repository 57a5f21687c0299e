/*
 * A named dialog property with no backing document property. Its value is either the cached value
 * passed in or, when a delegate is given, the delegate's result, computed again on every read.
 * Save writes nothing anywhere.
 */
using System;
using System.Collections.Generic;
using dataStandard.UI.Localization;

namespace dataStandard.InvAddIn
{
    /// <summary>
    /// Read-only property of the dialog whose value comes from a delegate when one is given;
    /// nothing is written to the document.
    /// </summary>
    internal class MyViewSytemProperty : InventorProperty
    {
        private readonly string _name;
        private readonly Func<object> _func;

        public MyViewSytemProperty(string name, object cachedValue, IEnumerable<string> visibilityExpressions, IUIlocalization uiLocalization, Func<object> func)
            : base(cachedValue, visibilityExpressions, null, uiLocalization)
        {
            // An empty string is rejected too, not only null.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            _name = name;
            _dispName = name;
            _func = func;
        }

        public override void Save()
        {
        }

        public override string Name => _name;

        public override string DispName => _name;

        /// <summary>
        /// Every instance reports the id -1 and no parent.
        /// </summary>
        public override int Id => -1;

        public override string ParentId => null;

        public override object Value
        {
            // With a delegate, the stored base value is ignored and the delegate runs on each
            // read.
            get { return _func == null ? base.Value : _func.Invoke(); }
            set
            {
                // With a delegate, every assignment is dropped; without one, null is dropped, so a
                // stored value can never be cleared through this setter.
                if (_func == null && value != null)
                {
                    base.Value = value;
                }
            }
        }

        protected override bool IsDirty() { return _isDirty; }
    }
}
