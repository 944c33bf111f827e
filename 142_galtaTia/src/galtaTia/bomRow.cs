/*
 * Holds a row's name, display name and row span, and classifies the row by substrings of its name.
 */
using VB = Microsoft.VisualBasic;
namespace galtaTia
{
	internal class bomRow
	{
		public string m_Name;
		public short m_Row, m_EndRow;
		public string m_DisplayName;
		
		public mdlConstants.RowType GetRowType()
		{
			
			// Checks run in order and ignore case: .total wins, then any dot gives GroupFields,
			// then lineitem or chassis; e.g. A.TOTAL is Total, a.LineItem is GroupFields, Chassis1
			// is LineItem, Fan is Header.
			if (VB.Strings.InStr(1, VB.Strings.UCase(m_Name), VB.Strings.UCase(".total"), VB.CompareMethod.Text) > 0)
				return mdlConstants.RowType.Total;
			else if (VB.Strings.InStr(1, VB.Strings.UCase(m_Name), ".", VB.CompareMethod.Text) > 0 & VB.Strings.InStr(1, VB.Strings.UCase(m_Name), VB.Strings.UCase(".total"), VB.CompareMethod.Text) == 0)
				return mdlConstants.RowType.GroupFields;
			else
			{
				if (VB.Strings.InStr(1, VB.Strings.UCase(m_Name), VB.Strings.UCase("lineitem"), VB.CompareMethod.Text) > 0 | VB.Strings.InStr(1, VB.Strings.UCase(m_Name), VB.Strings.UCase("chassis"), VB.CompareMethod.Text) > 0)
					return mdlConstants.RowType.LineItem;
				else
				{
					return mdlConstants.RowType.Header;
				}
			}
		}
		
		public bool IsLineItem()
		{
			if (GetRowType() == mdlConstants.RowType.LineItem)
				return true;
			else
			{
				return false;
			}
		}
		public bomRow() : base()
		{
		}
	}
}
