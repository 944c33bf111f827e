/*
 * Keeps a grid of cell styles addressed by column and row names. Each name maps to a 1-based index
 * through a keyed collection of NcColItem entries, and the pair of indexes selects a slot in a
 * two-dimensional NcMatrixItem array. Init must run before SetCellStyle, which registers unseen
 * names and stores the style. GetCellStyle reads the style back and falls back to a column keyed
 * "default". Every method with a try block swallows its own exceptions, so a failure shows up only
 * as a false or null result.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;

namespace CustomReport
{
	internal class NcTemplateMatrix
	{
		/// <summary>
		/// Indexed as [column, row]. Slot 0 on each axis is never filled because names get indexes
		/// from 1.
		/// </summary>
		private NcMatrixItem[,] m_Matrix;
		private Collection m_ColColumns;
		private Collection m_ColRows;
		/// <summary>
		/// Hold the sizes passed to Init; the array's size does not depend on them.
		/// </summary>
		private short m_MatRows;
		private short m_MatCols;

		public NcTemplateMatrix() : base()
		{
			m_ColColumns = new Collection();
			m_ColRows = new Collection();
		}

		/// <summary>
		/// True only when RowName is registered and the cell in column index 1 of that row holds a
		/// style; any exception gives false.
		/// </summary>
		public bool RowExist(ref string RowName)
		{
			ProjectData.ClearProjectError();
			bool RowExist;
			try
			{
				RowExist = false;
				if (m_ColRows.Contains(RowName))
				{
					NcMatrixItem tmpItem = m_Matrix[1, Conversions.ToInteger(NewLateBinding.LateGet(m_ColRows[RowName], null, "Index", new object[0], null, null, null))];
					if (tmpItem != null)
					{
						string tmpString = tmpItem.Column;
						RowExist = true;
					}
				}
			}
			catch (Exception excep)
			{
				ProjectData.SetProjectError(excep);
				RowExist = false;
				ProjectData.ClearProjectError();
			}
			return RowExist;
		}
		/// <summary>
		/// Mirror of RowExist: checks the cell in row index 1 of the named column.
		/// </summary>
		public bool ColumnExist(ref string ColumnName)
		{
			ProjectData.ClearProjectError();
			bool ColumnExist;
			try
			{
				ColumnExist = false;
				if (m_ColColumns.Contains(ColumnName))
				{
					NcMatrixItem tmpItem = m_Matrix[Conversions.ToInteger(NewLateBinding.LateGet(m_ColColumns[ColumnName], null, "Index", new object[0], null, null, null)), 1];
					if (tmpItem != null)
					{
						string tmpString = tmpItem.Column;
						ColumnExist = true;
					}
				}
			}
			catch (Exception excep)
			{
				ProjectData.SetProjectError(excep);
				ColumnExist = false;
				ProjectData.ClearProjectError();
			}
			return ColumnExist;
		}
		private void AddRow(ref string RowName)
		{
			ProjectData.ClearProjectError();
			try
			{
				// A name that is already present keeps its original index; a new one gets Count +
				// 1, so the first row is 1.
				if (m_ColRows.Contains(RowName))return;
				NcColItem tmpItem = new NcColItem();
				tmpItem.Index = checked((short)(m_ColRows.Count + 1));
				tmpItem.ItemName = RowName;
				m_ColRows.Add(tmpItem, RowName, null, null);
			}
			catch (Exception excep)
			{
				// Records the exception in the VB Err object and clears it at once, so the failure
				// is silently ignored.
				ProjectData.SetProjectError(excep);
				ProjectData.ClearProjectError();
			}
		}
		private void AddColumn(ref string ColumnName)
		{
			NcColItem tmpItem = new NcColItem();
			ProjectData.ClearProjectError();
			try
			{
				// The index is computed before the duplicate check, but a duplicate is not added,
				// so its earlier index stands.
				tmpItem.Index = checked((short)(m_ColColumns.Count + 1));
				tmpItem.ItemName = ColumnName;
				if (!m_ColColumns.Contains(ColumnName))
					m_ColColumns.Add(tmpItem, ColumnName, null, null);
			}
			catch (Exception excep)
			{
				ProjectData.SetProjectError(excep);
				ProjectData.ClearProjectError();
			}
		}
		public void SetCellStyle(ref string Column, ref string Row, ref NcMatrixItem CellStyle)
		{
			ProjectData.ClearProjectError();
			try
			{
				AddColumn(ref Column);
				AddRow(ref Row);
				// An index above 100 falls outside the array and throws, and the catch drops the
				// style; without Init, m_Matrix is null with the same result.
				m_Matrix[Conversions.ToInteger(NewLateBinding.LateGet(m_ColColumns[Column], null, "Index", new object[0], null, null, null)), Conversions.ToInteger(NewLateBinding.LateGet(m_ColRows[Row], null, "Index", new object[0], null, null, null))] = 
              CellStyle;
			}
			catch (Exception excep)
			{
				ProjectData.SetProjectError(excep);
				ProjectData.ClearProjectError();
			}
		}
		public NcMatrixItem GetCellStyle(ref string Column, ref string Row)
		{
			ProjectData.ClearProjectError();
			NcMatrixItem GetCellStyle = null;
			try
			{
				string tmpColumn = Column;
				// An unregistered column falls back to "default": with Column "Price" unknown and
				// Row "Total" known, the read is at ["default" index, "Total" index].
				if (!m_ColColumns.Contains(Column))
					tmpColumn = "default";
				GetCellStyle = m_Matrix[Conversions.ToInteger(NewLateBinding.LateGet(m_ColColumns[tmpColumn], null, "Index", new object[0], null, null, null)), 
                      Conversions.ToInteger(NewLateBinding.LateGet(m_ColRows[Row], null, "Index", new object[0], null, null, null))];
				// An empty cell also falls back to the "default" column in the same row. If the
				// row or "default" is not registered, the lookup throws and null is returned.
				if (GetCellStyle == null)
					GetCellStyle = m_Matrix[Conversions.ToInteger(NewLateBinding.LateGet(m_ColColumns["default"], null, "Index", new object[0], null, null, null)), 
                                     Conversions.ToInteger(NewLateBinding.LateGet(m_ColRows[Row], null, "Index", new object[0], null, null, null))];
			}
			catch (Exception excep)
			{
				ProjectData.SetProjectError(excep);
				ProjectData.ClearProjectError();
			}
			return GetCellStyle;
		}
		public void Init(ref short Columns, ref short Rows)
		{
			ProjectData.ClearProjectError();
			try
			{
				m_MatRows = Rows;
				m_MatCols = Columns;
				// Allocates 101 by 101 slots whatever Columns and Rows hold, so indexes 1 to 100
				// are usable on each axis.
				m_Matrix = new NcMatrixItem[101, 101];
			}
			catch (Exception excep)
			{
				ProjectData.SetProjectError(excep);
				ProjectData.ClearProjectError();
			}
		}
		private void Class_Terminate_Renamed()
		{
			m_Matrix = null;
			m_ColColumns = null;
			m_ColRows = null;
		}
	}
}
