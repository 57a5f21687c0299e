// Stand-in for the PDM desktop client's explorer framework: what the grid and tree drivers share (selection, customizer, commands).
using System;
using System.Collections;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Framework
{
    public abstract class ExplorerObjectDriver
    {
        private readonly GridCustomizer m_customizer = new GridCustomizer();
        private readonly CommandProviderSet m_defaultProviderSet = new CommandProviderSet();
        protected ExplorerSelectionSet m_selectionSet;
        protected PropertyProvider m_propertyProvider;

        protected ExplorerObjectDriver(string contextName)
        {
            ContextName = contextName;
        }

        public string ContextName { get; private set; }

        public event EventHandler PopulateComplete;

        public ExplorerSelectionSet SelectionSet
        {
            get { return m_selectionSet; }
            set { m_selectionSet = value; }
        }

        public ICustomizer Customizer
        {
            get { return m_customizer; }
        }

        public CommandProviderSet DefaultProviderSet
        {
            get { return m_defaultProviderSet; }
        }

        public bool EnableExplorerObjectMenus { get; set; }

        public bool ExecuteDefaultCommandOnDblClk { get; set; }

        public bool UpdateDockedPropertiesGrid { get; set; }

        /// <summary>The provider the property columns are read from.</summary>
        public void SetContext(PropertyProvider provider, object context, bool clear)
        {
            m_propertyProvider = provider;
            if (clear)
            {
                ClearObjects();
            }
        }

        public abstract void ClearObjects();

        protected void RaisePopulateComplete()
        {
            EventHandler handler = PopulateComplete;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Puts the given objects into the selection set the commands read.</summary>
        protected void UpdateSelectionSet(IEnumerable<IExplorerObject> selected)
        {
            if (m_selectionSet == null)
            {
                return;
            }
            m_selectionSet.Clear();
            foreach (IExplorerObject obj in selected)
            {
                m_selectionSet.Objects.Add(obj);
            }
        }
    }
}
