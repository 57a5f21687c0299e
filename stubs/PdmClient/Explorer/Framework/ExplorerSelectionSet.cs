// Stand-in for the PDM desktop client's selection set: the explorer objects selected in a view.
using System;
using System.Collections;

namespace Connectivity.Explorer.Framework
{
    public class ExplorerSelectionSet
    {
        private readonly ArrayList m_objects = new ArrayList();

        public ExplorerSelectionSet()
        {
        }

        public ExplorerSelectionSet(IEnumerable objects)
        {
            foreach (object obj in objects)
            {
                m_objects.Add(obj);
            }
        }

        public ArrayList Objects
        {
            get { return m_objects; }
        }

        /// <summary>The selected objects.</summary>
        public IEnumerable Selections
        {
            get { return m_objects; }
        }

        /// <summary>The explorer object type the selection is made of when it is empty.</summary>
        public Type DefaultType { get; set; }

        /// <summary>The one object a right click points at, standing in for a mixed selection.</summary>
        public IExplorerObject OverrideSelection { get; set; }

        public IExplorerObject GetSingleSelection()
        {
            if (OverrideSelection != null)
            {
                return OverrideSelection;
            }
            return m_objects.Count == 1 ? m_objects[0] as IExplorerObject : null;
        }

        public bool IsHomogenous()
        {
            Type type = null;
            foreach (object obj in m_objects)
            {
                if (type != null && obj.GetType() != type)
                {
                    return false;
                }
                type = obj.GetType();
            }
            return true;
        }

        public virtual void Clear()
        {
            m_objects.Clear();
            OverrideSelection = null;
        }
    }
}
