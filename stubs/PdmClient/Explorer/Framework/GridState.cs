// Stand-in for the PDM desktop client's grid state: which property columns a view shows and how each may be used.
using System.Collections;
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    public class GridState
    {
        public delegate void ServerFilterChangedEventHandler(GridState sender);

        public class ColumnMetaData
        {
            public bool Editable { get; set; }

            public bool CanBeFiltered { get; set; }

            public bool CanBeGrouped { get; set; }

            public bool CanBeMoved { get; set; }

            public bool CanBeSorted { get; set; }
        }

        public class GridColumnData
        {
            public GridColumnData(string propertyKey)
            {
                PropertyKey = propertyKey;
            }

            public string PropertyKey { get; private set; }
        }

        public class GridColumnDataCollection : CollectionBase
        {
            public GridColumnData this[int index]
            {
                get { return (GridColumnData)List[index]; }
            }

            public GridColumnData Find(string propertyKey)
            {
                foreach (GridColumnData column in List)
                {
                    if (column.PropertyKey == propertyKey)
                    {
                        return column;
                    }
                }
                return null;
            }

            public GridColumnData Add(string propertyKey)
            {
                GridColumnData column = new GridColumnData(propertyKey);
                List.Add(column);
                return column;
            }

            public void Remove(string propertyKey)
            {
                GridColumnData column = Find(propertyKey);
                if (column != null)
                {
                    List.Remove(column);
                }
            }
        }

        private readonly Dictionary<string, ColumnMetaData> m_columnSetupInfo = new Dictionary<string, ColumnMetaData>();
        private readonly GridColumnDataCollection m_columns = new GridColumnDataCollection();

        public Dictionary<string, ColumnMetaData> ColumnSetupInfo
        {
            get { return m_columnSetupInfo; }
        }

        public GridColumnDataCollection Columns
        {
            get { return m_columns; }
        }
    }
}
