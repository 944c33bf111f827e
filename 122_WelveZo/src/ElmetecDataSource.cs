/*
 * Builds a tree-shaped grid over an UltraDataSource from a device found by binding context. Bind
 * makes one typed column for each customized field of the root's Row device, then LoadData walks
 * the child devices depth-first and inserts a row for each through AddRow. AddRow also fills a
 * device-to-row map used for lookups. Each row's Tag holds an ElmetecDataRow, and the
 * CellDataRequested handler asks that object for cell values on demand and marks them cached.
 * Expand, Collapse and RemoveRow later insert or remove child rows at computed positions,
 * notifying an optional handler before each removal.
 */
using System;
using System.Drawing;
using Infragistics.Win.UltraWinDataSource;
using ElterixAPI;
using System.Collections.Generic;


namespace WelveZo
{
    public class ElmetecDataSource : UltraDataSource
    {
		private bool m_bRecursive;
        protected ElterixAPI.IDevice m_Source;
        protected bool m_bSimpleGrid;
        protected bool m_bEnhancedMode;
        private ElmetecEventHandler m_EventHandler;

        /// <summary>
        /// Maps a device's Row object to the first data row created for it; each Bind rebuilds it.
        /// </summary>
        protected Dictionary<ElterixAPI.IDevice, ElmetecDataRow> m_DeviceToRowMap;

        public ElmetecDataSource()
        {
            m_bSimpleGrid = false;
            m_bEnhancedMode = false;
            this.CellDataRequested += ElmetecDataSource_CellDataRequested;
        }

        public virtual bool Bind(int nBindingContext, bool recursive)
        {
            // This clears the old map only. A new map is created below, before any row is added,
            // because AddRow writes into it.
            if (m_DeviceToRowMap != null)
            {
                m_DeviceToRowMap.Clear();
            }

            m_Source = ElterixAPI.IDevice.GetIDevice(nBindingContext);
            if (m_Source == null)
            {
                return false;
            }
            ElterixAPI.IDevice device = m_Source.Row;
            if (device == null)
            {
                return false;
            }

            // Column types come from GetDeviceType, but the first row created later resets them
            // through UpdateCellTypes.
            Collection cellsCollection = device.GetCustomizedFields();
            foreach (ElterixAPI.IDevice cell in cellsCollection)
            {
                Type type = GetDeviceType(cell);
                ElmetecDataColumn dataColumn = new ElmetecDataColumn(cell);
                Infragistics.Win.UltraWinDataSource.UltraDataColumn uVtool = Band.Columns.Add(dataColumn.Caption, type);
                uVtool.Tag = dataColumn;
            }
            m_DeviceToRowMap = new Dictionary<ElterixAPI.IDevice, ElmetecDataRow>();
            int nIndex = 0;

			m_bRecursive = recursive;
			
            return LoadData(m_Source, null, ref nIndex, 0, recursive);
        }

        public void ClearContent()
        {
            Rows.Clear();
            Band.Columns.Clear();
        }
	    public void OnDestroy()
        {
            Rows.Clear();
            m_EventHandler = null;
        }
	    /// <summary>
	    /// Inserts rows for the subtree under source, starting at index, and advances index past
	    /// each inserted row so siblings and descendants land in depth-first order. At level 0 it
	    /// adds the root's row and always loads level 1 beneath it; deeper levels load only when
	    /// recursive is true. Example: a root with children A and B, where A has a child A1, loaded
	    /// recursively, gives rows root 0, A 1, A1 2, B 3.
	    /// </summary>
	    public virtual bool LoadData(ElterixAPI.IDevice source, ElmetecDataRow parentRow, ref int index, int level, bool recursive)
        {
            if (source == null)
            {
                return false;
            }

			if (level == 0)
			{
				bool expanded = recursive;
			    // The top row starts expanded only when loading is recursive, but AddRow sets it
			    // to expanded anyway once a child row is added under it.
			    ElmetecDataRow row = AddRow(source.Row, parentRow, index++, level, expanded);
				if (!LoadData(source, row, ref index, level+1, recursive))
				{
					return false;
				}
			    int nRows = Rows.Count;
				return true;
			}

            Collection collection = null;
            // Enhanced mode takes only physical sons and filters them again with IsPhysical;
            // otherwise both physical and logical sons are loaded.
            if (m_bEnhancedMode)
            {
                collection = source.GetCliPhysicalSons();
            }
            else
            {
                collection = source.GetPhysicalAndLogicalSons();
            }
            ElmetecDataRow firstRow = null;
            foreach (ElterixAPI.IDevice iDev in collection)
            {
                if (m_bEnhancedMode)
                {
                    if(!iDev.IsPhysical())
                    {
                        continue;
                    }
                }
                bool expanded = recursive;

                // In enhanced mode, AddRow returns null for levels above 1. The null row uses
                // no index slot but still becomes the parent for recursion.
                ElmetecDataRow row = AddRow(iDev.Row, parentRow, index, level, expanded);
                if (row != null)
                {
                    index++;
                }
                if (firstRow == null)
                {
                    firstRow = row;
                }
                if (recursive)
                {
                    if (!LoadData(iDev, row, ref index, level + 1, recursive))
                    {
                        return false;
                    }
                }
            }

            // The first row added at this level resets the band column types from its cells.
            if (firstRow != null)
            {
                firstRow.UpdateCellTypes();
            }
            return true;
        }

        /// <summary>
        /// Returns null without inserting anything when the source is null, or in enhanced mode
        /// beyond level 1.
        /// </summary>
        public ElmetecDataRow AddRow(ElterixAPI.IDevice source, ElmetecDataRow parentRow, int index, int level, bool expanded)
        {
            if (source == null)
            {
                return null;
            }

            if (m_bEnhancedMode && level > 1)
            {
                return null;
            }

            bool bFirstRow = true;

            if (Rows.Count > 0)
            {
                bFirstRow = false;
            }

            // Inserting at index shifts the row at that position and all rows after it down by
            // one.
            UltraDataRow uvRow = Rows.Insert(index);
            ElmetecDataRow row = new ElmetecDataRow(source, uvRow, parentRow, level, this, expanded, false);
            uvRow.Tag = row;
            // A device seen twice keeps its first row in the map, but the second row is still
            // inserted.
            if (!m_DeviceToRowMap.ContainsKey(source))
            {
                m_DeviceToRowMap.Add(source, row);
            }

            // Only the first row ever inserted into an empty source sets the column types here.
            if (bFirstRow)
            {
                row.UpdateCellTypes();   
            }
            // Marking the parent as expanded is what later lets Collapse act on it.
            if (parentRow != null)
            {
                parentRow.Expanded = true;
            }
            return row;
        }

        //Check to see if the row is in the map for a certain device.
        public bool RowExists(ElterixAPI.IDevice source)
        {
            return m_DeviceToRowMap.ContainsKey(source);
        }

		/// <summary>
		/// Removes the row at index, and with recursive also removes the rows of the source's
		/// direct children, found through cliParent; deeper descendants are not visited. Each
		/// child's position is read from its UltraDataRow after the earlier removals, so shifted
		/// indices are accounted for.
		/// </summary>
		public bool RemoveRow(int index, bool recursive)
        {
            ElmetecDataRow dataRow = GetDataRow(index);
            if (dataRow == null)
            {
                return false;
            }
            ElterixAPI.IDevice source = dataRow.GetSource();
            if (source == null)
            {
                return false;
            }
            if (!RemoveRow(source, index))
            {
                return false;
            }
            if (!recursive)
            {
                return true;
            }
            ElterixAPI.IDevice cliParent = source.cliParent;
            if (cliParent != null)
            {
                Collection collection = cliParent.GetPhysicalAndLogicalSons();
                foreach (ElterixAPI.IDevice device in collection)
                {
                    ElmetecDataRow deleteDataRow = GetDataRow(device.Row);
                    if (deleteDataRow != null)
                    {
                        if (!RemoveRow(device.Row, deleteDataRow.UltraDataRow.Index))
                        {
                            return false;
                        } 
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The handler is called before the removal, and its result is ignored. The map entry for
        /// key is dropped after the grid row is removed, so a later GetDataRow(key) returns null.
        /// </summary>
        public bool RemoveRow(ElterixAPI.IDevice key, int index)
        { 
            if (index >= Rows.Count)
            {
                return false;
            }

            if (m_EventHandler != null)
            {
                m_EventHandler.BeforeRowDeleted(key);
            }
            Rows.RemoveAt(index);
           

            if (m_DeviceToRowMap.ContainsKey(key))
            {
                m_DeviceToRowMap.Remove(key);
            }
            return true;
        }

        public void UpdateCellType(int row, int column)
        {
            UltraDataRow uVrow = Rows[row];
            ((ElmetecDataRow)uVrow.Tag).UpdateCellType(column);
        }

        /// <summary>
        /// Fills one cell when the grid asks for it. Nothing is filled for rows with no data row,
        /// for unknown columns or for hidden columns.
        /// </summary>
        protected virtual void ElmetecDataSource_CellDataRequested(object sender, CellDataRequestedEventArgs e)
        {
            ElmetecDataRow dataRow = (ElmetecDataRow)e.Row.Tag;

            if (dataRow == null)
            {
                return;
            }

            ElmetecDataColumn nColumn = GetDataColumn(e.Column.Index);
            if (nColumn == null)
            {
                return;
            }

            if (nColumn.Hidden)
            {
                return;
            }
            try
            {
				if (nColumn.IsDateColumn())
				{
					// A date value is expected as the decimal string of a DateTime binary value.
					// It is decoded with FromBinary and shown through ToString in the current
					// culture. A null or non-numeric value throws, and the exception is only
					// written to the console.
					DateTime dt = DateTime.FromBinary(long.Parse((string)dataRow.GetValue(e.Column.Index)));
					e.Data = dt.ToString();
				}
				else
				{
					e.Data = dataRow.GetValue(e.Column.Index);
				}
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            // This is set even after a failure, and the grid then keeps the value until the row's
            // cached values are reset through ElmetecDataRow.ResetCachedValue(s).
            e.CacheData = true;
        }

		public ElmetecDataRow GetDataRow(int index)
        {
            if (index >= Rows.Count)
            {
                return null;
            }

            return (ElmetecDataRow)Rows[index].Tag;
        }
        
        /// <summary>
        /// Returns null before the first Bind has built the map, and for devices that have no row.
        /// </summary>
        public ElmetecDataRow GetDataRow(ElterixAPI.IDevice device)
        {
            if (device == null)
            {
                return null;
            }
            if (m_DeviceToRowMap == null)
            {
                return null;
            }
            ElmetecDataRow dataRow;
            if (m_DeviceToRowMap.TryGetValue(device, out dataRow))
            {
                return dataRow;
            }

            return null;
        }

		public UltraDataColumn GetUltraDataColumn(int index)
        {
            if (index >= Band.Columns.Count)
            {
                return null;
            }
            return Band.Columns[index];
        }

        public ElmetecDataColumn GetDataColumn(int index)
        {
            if (index >= Band.Columns.Count)
            {
                return null;
            }
            return (ElmetecDataColumn)Band.Columns[index].Tag;
        }

		public bool Recursive
		{
		    get {return m_bRecursive;}
		}

        /// <summary>
        /// Only clears each row's Initialized flag; rows and cached cell values are left unchanged.
        /// </summary>
        public void InvalidateAllRows()
        {

            foreach (UltraDataRow uVrow in Rows)
            {
                ElmetecDataRow dataRow = (ElmetecDataRow)uVrow.Tag;
                if (dataRow == null)
                {
                    continue;
                }
                 dataRow.Initialized = false;
             }
        }

        /// <summary>
        /// Removes the rows of this row's children, collapsing each child first so that its own
        /// descendants go before it. It does nothing for a row that is not expanded, and it stops
        /// at the first child with no row, leaving later children in place. Expanded is cleared
        /// only after a child row has been removed, so a row whose child list is empty stays
        /// expanded.
        /// </summary>
        public void  Collapse(ElmetecDataRow row)
        {
            if (!row.Expanded)
            {
                return;
            }

            ElterixAPI.IDevice source = row.GetSource();

            if (source == null)
            {
                return;
            }
            ElterixAPI.IDevice cliParent = source.cliParent;
            if (cliParent == null)
            {
                return;
            }

            Collection collection = cliParent.GetPhysicalAndLogicalSons();
            foreach (ElterixAPI.IDevice device in collection)
            {
                ElmetecDataRow deviceRow = GetDataRow(device.Row);
                if (deviceRow == null)
                {
                    return;
                }
                Collapse(deviceRow);
                // The index is read fresh from the grid row, so removals made earlier in this loop
                // are accounted for.
                RemoveRow(device.Row, deviceRow.UltraDataRow.Index);
                row.Expanded = false;
            }
        }

        /// <summary>
        /// Inserts rows for this row's children directly below it and returns the index just past
        /// the last inserted row. Returns -1 when the source or its cliParent is missing. With
        /// recursive, each child is expanded before the next sibling is placed. Example: a row at
        /// index 4 with two leaf children, not recursive, gets children at 5 and 6 and returns 7.
        /// </summary>
        public int Expand(ElmetecDataRow dataRow, bool recursive)
        {
            ElterixAPI.IDevice source = dataRow.GetSource();
            if (source == null)
            {
                return -1;
            }
            ElterixAPI.IDevice cliParent = source.cliParent;
            if (cliParent == null)
            {
                return -1;
            }

            Collection collection = cliParent.GetPhysicalAndLogicalSons();
            int nLevel = dataRow.GetLevel() + 1;
            int nIndex = dataRow.UltraDataRow.Index + 1;
            foreach (ElterixAPI.IDevice device in collection)
            {
                ElmetecDataRow row = AddRow(device.Row, dataRow, nIndex, nLevel, recursive);
                
                if (recursive && row != null)
                {
                    // A child with no cliParent returns -1, so the position moves only past that
                    // child's own row.
                    int nReturnIndex = Expand(row, recursive);
                    if (nReturnIndex != -1)
                    {
                        nIndex = nReturnIndex;
                    }
                    else
                    {
                        nIndex++;
                    }
                }
                else
                {
                    nIndex++;
                }
            }
            dataRow.Expanded = true;
            return nIndex;
        }

        /// <summary>
        /// Returns the source device of the row at the given index.
        /// </summary>
        /// <param name="nRowIndex">int</param>
        /// <returns>The row's source device.</returns>
        public ElterixAPI.IDevice GetRowObjectSource(int nRowIndex)
        {
            // Returns null for an out-of-range index, for a row with no data row, and for a data
            // row that has no source.
            if (nRowIndex >= Rows.Count || nRowIndex < 0)
            {
                return null;
            }
            UltraDataRow uvRow = Rows[nRowIndex];
            if (uvRow == null)
            {
                return null;
            }
            ElmetecDataRow dataRow = (ElmetecDataRow)uvRow.Tag;
            if (dataRow == null)
            {
                return null;
            }
            return dataRow.GetSource();
        }

        public void SetEventHandler(ElmetecEventHandler eventHandler)
        {
            this.m_EventHandler = eventHandler;
        }

        public bool EnhancedMode
        {
            get { return m_bEnhancedMode; }
            set { m_bEnhancedMode = value; }
        }

        public bool SimpleGrid
        {
            get { return m_bSimpleGrid; }
            set { m_bSimpleGrid = value; }
        }

        public ElterixAPI.IDevice Source
        {
            get { return m_Source; }
        }

        /// <summary>
        /// Returns true when any child of the row's source, found through cliParent, is visible. A
        /// child is visible either when it has a data row that is not hidden, or when it has no
        /// data row and its Row device's state is normal.
        /// </summary>
        public bool HasVisibleChild(ElmetecDataRow row)
        {

            ElterixAPI.IDevice source = row.GetSource();
            if (source == null)
            {
                return false;
            }
            ElterixAPI.IDevice cliParent = source.cliParent;
            if (cliParent == null)
            {
                return false;
            }
            Collection collection = cliParent.GetPhysicalAndLogicalSons();
            if (collection == null || (collection != null && collection.GetCount() == 0))
            {
                return false;
            }
            foreach (ElterixAPI.IDevice device in collection)
            {
                ElmetecDataRow deviceRow = GetDataRow(device.Row);
                if (deviceRow != null ||  (device.Row.State == States.STATE_NORMAL))
                {
                    if (deviceRow == null && device.Row.State == States.STATE_NORMAL)
                    {
                        return true;
                    }
                    if (deviceRow != null && !deviceRow.Hidden)
                    {
                        return true;
                    }
                   
                }
            }
            return false;
        }
        /// <summary>
        /// The date check comes first, so a date field is typed DateTime whatever its item type.
        /// Index maps to int, money to double and anything else to string.
        /// </summary>
        protected Type GetDeviceType(ElterixAPI.IDevice device)
        {
            if (device.IsDateField())
            {
                return typeof(DateTime);
            }
            ItemType itemType = device.GetItemType();
            if (itemType == ItemType.ITEM_TYPE_INDEX)
            {
                return typeof(int);
            }
            if (itemType == ItemType.ITEM_TYPE_MONEY)
            {
                return typeof(double);
            }
            return typeof(string);
        }
		/// <summary>
		/// Maps the column's SortCompareType name to a type. For any other name, including null, a
		/// date column gives DateTime and any other column gives its band data type. Out-of-range
		/// indices, untagged columns and exceptions return null.
		/// </summary>
		public Type GetColumnDataType(int nColIndex)
        {
            try
            {
                if (nColIndex < 0 || nColIndex >= Band.Columns.Count)
                {
                    return null;
                }
                ElmetecDataColumn dataColumn = GetDataColumn(nColIndex);
                if (dataColumn == null)
                {
                    return null;
                }
                string sortType = dataColumn.SortCompareType;
                if (sortType == "String")
                {
                    return typeof(string);
                }
                else if (sortType == "Int")
                {
                    return typeof(int);
                }
                else if (sortType == "Boolean")
                {
                    return typeof(Boolean);
                }
                else if (sortType == "Single")
                {
                    return typeof(float);
                }
                else if (sortType == "Double")
                {
                    return typeof(double);
                }
                else if (sortType == "DateTime")
                {
                    return typeof(DateTime);
                }
                else
                {
                    if (dataColumn.IsDateColumn())
                    {
                        return typeof(DateTime);
                    }
                    return Band.Columns[nColIndex].DataType;
                }
                    
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return null;

        }

    }

	/// <summary>
	/// Field-list view: column 0 is a row header built from the bound device itself. Each row is
	/// one field device, shown as a static row whose cell 0 is that device.
	/// </summary>
	public class ElmetecStaticDataSource : ElmetecDataSource
    {
	    
		public override bool Bind(int nBindingContext, bool recursive)
        {
            m_Source = ElterixAPI.IDevice.GetIDevice(nBindingContext);
            if (m_Source == null)
            {
                return false;
            }
           
            Type type = this.GetDeviceType(m_Source);
            ElmetecDataColumn dataColumn = new ElmetecDataColumn(m_Source);
            // Keyed by the ID string, because the row-header column shows no caption.
            UltraDataColumn uVcol = Band.Columns.Add(dataColumn.ID.ToString(), type);
            dataColumn.HasCaption = false;
            dataColumn.IsRowHeader = true;

            uVcol.Tag = dataColumn;
            
            if (m_DeviceToRowMap != null)
            {
                m_DeviceToRowMap.Clear();
            }
            foreach (ElterixAPI.IDevice cell in m_Source.GetFieldsDefinition())
            {
                type = GetDeviceType(cell);
                ElmetecDataColumn subDataColumn = new ElmetecDataColumn(cell);
                //Some cell headers are defined with an empty string and the
                //cells are destinguised by their index.
                UltraDataColumn uVdataColumn;
                // Column keys must be unique in the band, so an empty or already used caption
                // falls back to the ID string. Example: two fields both captioned "Rate" get the
                // keys "Rate" and the second field's ID.
                if (subDataColumn.Caption.Length > 0 && !Band.Columns.Exists(subDataColumn.Caption))
                {
                    uVdataColumn = Band.Columns.Add(subDataColumn.Caption, type);                
                }
                else
                {
                    uVdataColumn = Band.Columns.Add(subDataColumn.ID.ToString(), type);
                    subDataColumn.HasCaption = false;
                }
                uVdataColumn.Tag = subDataColumn;
            }
            m_DeviceToRowMap = new Dictionary<ElterixAPI.IDevice, ElmetecDataRow>();

            // Rows follow the order of GetFields, each inserted at the next position. A null field
            // collection fails the Bind after the columns have already been built.
            Collection collection = m_Source.GetFields();
            if (collection == null)
            {
                return false;
            }
            int nIndex = 0;
            foreach (ElterixAPI.IDevice iDev in collection)
            {
                UltraDataRow uvRow = Rows.Insert(nIndex);
                ElmetecDataRow row = new ElmetecDataRow(iDev, uvRow, this, true);
                uvRow.Tag = row;
                m_DeviceToRowMap.Add(iDev, row);
                row.Initialized = false;
                // The first field row sets the band column types from its cells.
                if (nIndex == 0 && row != null)
                {
                    row.UpdateCellTypes();
                }
                nIndex++;
            }
            
            return true;
        }
        /// <summary>
        /// Returns the widest text in columnIndex across all rows. For each row it measures the
        /// cell's ShortDescription (unless it is exactly "|") and its FieldValue (unless null),
        /// each by its widest '|'-separated segment. A skipped measurement keeps the previous row's
        /// width, which cannot change the maximum. Returns 0 if any row has no data row or a null
        /// cell.
        /// </summary>
        public int CalcColumnWidth(Font font, int columnIndex)
        {
            int nMaxWidth = 0;

            int nHeaderWidth = 0;
            int nValueWidth = 0;

            foreach (UltraDataRow uVrow in Rows)
            {
                ElmetecDataRow dataRow = (ElmetecDataRow)uVrow.Tag;
                if (dataRow == null)
                {
                    return 0;
                }
		        ElterixAPI.IDevice cell = (ElterixAPI.IDevice)dataRow.Cells[columnIndex];
                if (cell == null)
                {
                    return 0;
                }

                string szHeader = cell.ShortDescription;
                string szValue = cell.FieldValue;

                if (szHeader != "|")
                {
                    nHeaderWidth = ElmetecCalcUtils.CalculateTextWidth(szHeader, font);
                }

                if (szValue != null)
                {
                    nValueWidth = ElmetecCalcUtils.CalculateTextWidth(szValue, font);
                }

                nMaxWidth = Math.Max(Math.Max(nHeaderWidth, nValueWidth), nMaxWidth);             
            }

            return nMaxWidth;
        }
        protected override void ElmetecDataSource_CellDataRequested(object sender, CellDataRequestedEventArgs e)
        {
            // Only column 0, the row-header column, is handled here; every other column goes to
            // the base handler.
            if (e.Column.Index != 0)
            {
                base.ElmetecDataSource_CellDataRequested(sender, e);
                return;
            }
            ElmetecDataRow dataRow = (ElmetecDataRow)e.Row.Tag;

            if (dataRow == null)
            {
                return;
            }
            try
            {
                e.Data = dataRow.GetRowHeader();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            e.CacheData = true;
        }
	}


    /// <summary>
    /// Event Handler used to register before row deletion event for a certain datasource.
    /// </summary>
    public interface ElmetecEventHandler
    {

        /// <summary>
        /// RemoveRow calls this with the row's key device before the grid row is removed, and does
        /// not use the returned value.
        /// </summary>
        bool BeforeRowDeleted(ElterixAPI.IDevice source);
    }
}
