/*
 * Represents one grid row built from a device, holding that device's customized field devices as
 * cells in column order. A data source creates each row and links it to its UltraDataRow and its
 * parent row. The source's cell handler calls GetValue to turn a cell device's raw field value
 * into the object the grid shows, and UpdateCellType(s) set the matching column data types on the
 * owning source's band. The row also carries tree state (level, expanded flag and parent), which
 * the data source reads and changes when it expands and collapses rows. Hidden writes through to
 * the source device's state.
 */
using System;
using Infragistics.Win.UltraWinDataSource;
using ElterixAPI;
using System.Collections;

namespace WelveZo
{
	public class ElmetecDataRow
	{
   		/// <summary>
   		/// Depth in the tree: top-level rows are 0, and each child level adds one.
   		/// </summary>
   		private int m_nLevel;
        private bool m_bExpanded;
        private bool m_bVirtual;
        private bool m_bStatic;
        /// <summary>
        /// Cell devices, indexed by grid column position; GetValue, UpdateCellType and GetCell all
        /// index it with the column number.
        /// </summary>
        private ArrayList m_Cells;
        private bool m_bInitialized;

		private ElterixAPI.IDevice m_Source;
		private ElmetecDataSource m_DataSource;
        private ElmetecDataRow m_Parent;
        private UltraDataRow m_UltraDataRow;
        /// <summary>
        /// Shown in place of the value of large-text fields and of long single-valued text; see
        /// GetValue.
        /// </summary>
        public const string LONG_FIELD_TEXT = "Double click here to view...";

        public ElmetecDataRow(ElterixAPI.IDevice source, UltraDataRow row, ElmetecDataRow parentRow, int nLevel, ElmetecDataSource ds, bool expanded, bool bStatic)
        {
            m_DataSource = ds;
            m_Source = source;
            m_nLevel = nLevel;
            m_bExpanded = expanded;

            m_Cells = new ArrayList();
            m_Parent = parentRow;
            m_UltraDataRow = row;
            m_bVirtual = false;
            m_bStatic = bStatic;

            // A static row puts its own source device in cell 0, which lines up with the
            // row-header column that the static data source places first. The customized fields
            // then start at column 1.
            if (bStatic)
            {
                m_Cells.Add(source);
            }
            //Get all the customized fields!
            Collection cellCollection = m_Source.GetCustomizedFields();
            if (cellCollection == null)
            {
                return;
            }
            foreach (ElterixAPI.IDevice cell in cellCollection)
            {
                m_Cells.Add(cell);
                // Each cell's selected row index is reset to -1 as the cell is collected.
                cell.SelectedRowIndex = -1;                
            }

        }

        public ElmetecDataRow(ElterixAPI.IDevice source, UltraDataRow row, ElmetecDataSource ds, bool bStatic)
            : this(source, row, null, 0, ds, false, bStatic)
		{
		}

        public void ExpandCollapseToggle()
        {
            m_bExpanded = !m_bExpanded;
        }

        public bool IsExpanded()
        {
            return m_bExpanded;
        }

        public bool Expanded
        {
            get { return m_bExpanded; }
            set { m_bExpanded = value; }
        }

        /// <summary>
        /// Children are looked up through the source's cliParent, not through the source itself, so
        /// a missing cliParent means no children.
        /// </summary>
        public bool HasChildren()
        {
            ElterixAPI.IDevice cliParent = m_Source.cliParent;
            if (cliParent == null)
            {
                return false;
            }

            return cliParent.HasPhysicalAndLogicalSons;
        }

        /// <summary>
        /// Returns null for a row with no cells, otherwise the source's ShortDescription. If that
        /// text contains any '|', its last character is dropped first, and the remaining '|' become
        /// newlines. Example: "In|Out|" gives "In\nOut".
        /// </summary>
        public object GetRowHeader()
        {
            if (m_Cells.Count == 0)
            {
                return null;
            }

            string szCaption = m_Source.ShortDescription;
            if (szCaption.LastIndexOf('|') > -1)
            {
                szCaption = szCaption.Substring(0, szCaption.Length-1);
            }

            szCaption = szCaption.Replace('|', '\n');

            return szCaption;
        }        

        public object GetValue(int column)
        {
            if (m_Cells == null)
            {
                return null;
            }

            if (column >= m_Cells.Count)
            {
                return null;
            }

            ElterixAPI.IDevice device = (ElterixAPI.IDevice)m_Cells[column];
            if (device == null)
            {
                return null;
            }


            ItemType itemType = device.GetItemType();

            // Checkbox cells become booleans: only the exact string "0" is false, and any other
            // value, null included, is true.
            if (itemType == ItemType.ITEM_TYPE_CHECKBOX)
            {
                if (device.FieldValue == "0")
                {
                    return false;
                }
                return true;
            }
            string sValue = device.FieldValue;
            if (itemType == ItemType.ITEM_TYPE_MONEY)
            {
                double dValue = 0;
                // Money cells become doubles: a null value gives 0.0, and a value that cannot be
                // parsed gives null.
                if (sValue == null || double.TryParse(sValue, out dValue))
                {
                    return dValue;
                }
                return null;
            }

            
            string multiSepar = device.MultiSelectSeparator;

            // Large text always shows the placeholder. Other text shows it only when no
            // multi-select separator is set and the value is longer than 255 characters. Example:
            // a 300-character value with a null separator shows LONG_FIELD_TEXT, while the same
            // value with a separator is returned as is.
            if (device.IsLargeText() || (multiSepar == null && sValue != null && sValue.Length > 255))
            {
                return LONG_FIELD_TEXT;
            }

            return sValue;

        }

        public ElterixAPI.IDevice GetSource()
        {
            return m_Source;
        }

        public int GetLevel()
        {
            return m_nLevel;
        }

        /// <summary>
        /// Sets the type of the band column at this position from this row's cell device: checkbox
        /// columns become editable booleans, money becomes float, index becomes int and everything
        /// else becomes string. Returns false without changing anything when the column lies
        /// outside either the cells or the band.
        /// </summary>
        public bool UpdateCellType(int column)
        {
            if (column >= m_Cells.Count)
            {
                return false;
            }
            ElterixAPI.IDevice cell = (ElterixAPI.IDevice)m_Cells[column];
            if (cell == null)
            {
                return false;
            }

            if (column >= m_DataSource.Band.Columns.Count)
            {
                return false;
            }
           
            Infragistics.Win.UltraWinDataSource.UltraDataColumn dataColumn = m_DataSource.Band.Columns[column];
            ItemType cellDeviceType = cell.GetItemType();
            if (cellDeviceType == ItemType.ITEM_TYPE_CHECKBOX)
            {
                dataColumn.DataType = typeof(Boolean);
                dataColumn.ReadOnly = Infragistics.Win.DefaultableBoolean.False;
            }
            else if (cellDeviceType == ItemType.ITEM_TYPE_MONEY)
            {
                dataColumn.DataType = typeof(float);
            }
            else if (cellDeviceType == ItemType.ITEM_TYPE_INDEX)
            {
                dataColumn.DataType = typeof(int);
            }
            else
            {
                dataColumn.DataType = typeof(string);
            }           

            return true;
        }

        /// <summary>
        /// Applies the same mapping to every cell. It stops with false at the first null cell or
        /// the first cell that has no band column, and columns already changed keep their new
        /// types. The data sources call it on the first row they create, so that row's cells decide
        /// the column types.
        /// </summary>
        public bool UpdateCellTypes()
        {
            int nCells = m_Cells.Count;
            for (int i=0; i<nCells; i++ )
            {
                ElterixAPI.IDevice cell = (ElterixAPI.IDevice)m_Cells[i];
                if (cell == null)
                {
                    return false;
                }

                if (i >= m_DataSource.Band.Columns.Count)
                {
                    return false;
                }

                Infragistics.Win.UltraWinDataSource.UltraDataColumn dataColumn = m_DataSource.Band.Columns[i];
                ItemType cellDeviceType = cell.GetItemType();
                if (cellDeviceType == ItemType.ITEM_TYPE_CHECKBOX)
                {
                    dataColumn.DataType = typeof(Boolean);
                    dataColumn.ReadOnly = Infragistics.Win.DefaultableBoolean.False;
                }
                else if (cellDeviceType == ItemType.ITEM_TYPE_MONEY)
                {
                    dataColumn.DataType = typeof(float);
                }
                else if (cellDeviceType == ItemType.ITEM_TYPE_INDEX)
                {
                    dataColumn.DataType = typeof(int);
                }
                else
                {
                    dataColumn.DataType = typeof(string);
                }

            }
            return true;
        }

        public ArrayList Cells
        {
            get { return m_Cells; }
        }

        public int NumberOfColumns
        {
            get { return  m_Cells.Count;}
        }

        /// <summary>
        /// Gets the device in a given column.
        /// </summary>
        /// <param name="column">The index.</param>
        /// <returns>The device found in this row/column.</returns>
        public ElterixAPI.IDevice GetCell(int column)
        {
            if (column >= m_Cells.Count)
            {
                return null;
            }
            return (ElterixAPI.IDevice)m_Cells[column];
        }

        /// <summary>
        /// The flag is stored on the source device, so other code that reads the device's State,
        /// such as HasVisibleChild, sees the change. Setting false restores STATE_NORMAL, not
        /// whatever state the device had before.
        /// </summary>
        public bool Hidden
        {
            get { return (m_Source.State == States.STATE_HIDE); }

            set
            {
                if (value)
                {
                    m_Source.State = States.STATE_HIDE;
                }
                else
                {
                    m_Source.State = States.STATE_NORMAL;
                }
            }
        }
        public bool Virtual
        {
            get { return m_bVirtual; }
            set { m_bVirtual = value; }
        }

        public bool Initialized
        {
            get { return m_bInitialized; }
            set { m_bInitialized = value; }
        }

        public ElmetecDataRow Parent
        {
            get { return m_Parent; }

        }

        public UltraDataRow UltraDataRow
        {
            get { return m_UltraDataRow; }
        }
        public bool Static
        {
            get { return m_bStatic; }
        }

        public string GetLongFieldText()
        {
            return ElmetecDataRow.LONG_FIELD_TEXT;
        }

        /// <summary>
        /// Makes the grid request this row's values again; this is needed because the data source's
        /// cell handler marks every value as cached.
        /// </summary>
        public void ResetCachedValues()
        {
            m_UltraDataRow.ResetCachedValues();
        }

        public void ResetCachedValue(int columnIndex)
        {
            m_UltraDataRow.ResetCachedValue(columnIndex);
        }

        /// <summary>
        /// Reads cell 0; a row with no cells has no field help.
        /// </summary>
        public bool HasFieldHelp()
        {
            if (m_Cells.Count == 0)
            {
                return false;
            }
            ElterixAPI.IDevice cell = (ElterixAPI.IDevice)m_Cells[0];
            if (cell == null)
            {
                return false;
            }

            return cell.FieldHelp != null;
        }

        /// <summary>
        /// Reads cell 0, the same cell HasFieldHelp checks.
        /// </summary>
        public string FieldHelp
        {
            get 
            {
                ElterixAPI.IDevice cell = (ElterixAPI.IDevice)m_Cells[0];
                if (cell == null)
                {
                    return null;
                }

                return cell.FieldHelp;
            }
        }

        /// <summary>
        /// Matches on the device's Index, not on the object reference. Returns -1 when no cell
        /// matches or when a null cell is reached first.
        /// </summary>
        public int FindCell(ElterixAPI.IDevice cellDev)
        {
            for (int i = 0; i < m_Cells.Count; ++i)
            {
                ElterixAPI.IDevice cell = (ElterixAPI.IDevice)m_Cells[i];
                if (cell == null)
                {
                    return -1;
                }
                if (cell.Index == cellDev.Index)
                {
                    return i;
                }
            }

            return -1;
        }
	}
}
