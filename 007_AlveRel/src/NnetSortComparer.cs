/*
 * Sorts grid cells by the tree of data rows behind the grid. For each cell it builds two aligned
 * lists, running from the topmost ancestor down to the cell's own row: one of source indexes and
 * one of the column's values. It then walks both cells' lists to the first index that differs and
 * compares the values at that level by the column's data type. When one path is a prefix of the
 * other, the ancestor sorts first. The four path lists are static, so every comparer instance
 * shares them and each comparison overwrites them.
 */
using System;
using System.Collections;
using Infragistics.Win.UltraWinGrid;
using WelveZo;
using Infragistics.Win.CalcEngine;
using System.Collections.Generic;

namespace AlveRel
{
    internal class NnetSortComparer : IComparer
    {



        /// <summary>
        /// Used only to ask whether the hierarchy view is disabled; when it is null, BuildPath
        /// always builds the full ancestor path.
        /// </summary>
        private AlveRelControl m_Control;

        /// <summary>
        /// Shared by all instances, then cleared and refilled by BuildPath on every comparison, so
        /// they only hold the result of the latest call.
        /// </summary>
        private static List<String> firstCellID;
        private static List<String> secondCellID;
        private static List<String> firstCellValue;
        private static List<String> secondCellValue;

        //Constructor
        public NnetSortComparer(AlveRelControl control) : base()
        {
            m_Control = control;
        }

        #region IComparer members

        /// <summary>
        /// Both arguments are cast to UltraGridCell, so any other object type throws
        /// InvalidCastException here.
        /// </summary>
        int IComparer.Compare(Object x, Object y)
        {
            UltraGridCell gridCellx = (UltraGridCell)x;
            UltraGridCell gridCelly = (UltraGridCell)y;

            UltraCalcValue calcValuex = new UltraCalcValue(gridCellx.Value);
            UltraCalcValue calcValuey = new UltraCalcValue(gridCelly.Value);

            return CompareCells(gridCellx, gridCelly);
           
        }
        #endregion

        private int CompareCells(UltraGridCell firstCell, UltraGridCell secondCell)
        {
            bool isEqual = false;
            int retVal = 0;

            //Compare ID's within current tree, ie create flattened path for each cell and than compare IDs
            //Before comparing, the list must exist and we must get the ID's of each cell to compare
            if (firstCell != null)
            {
                // Two passes over the same cell, one for IDs and one for values, give lists where
                // entry i of one belongs to entry i of the other.
                this.BuildPath(firstCell, ref firstCellID, true);
                this.BuildPath(firstCell, ref firstCellValue, false);
                if (firstCellID == null || firstCellValue == null)
                    return retVal;
            }

            if (secondCell != null)
            {
                this.BuildPath(secondCell, ref secondCellID, true);
                this.BuildPath(secondCell, ref secondCellValue, false);
                if (secondCellID == null || secondCellValue == null)
                    return retVal;
            }

            // Walks the shared depth of both paths. For example, IDs [3,7] and [3,9] match at
            // level 0 and differ at level 1, so values[1] of each cell decide the order.
            for (int i = 0; i < firstCellID.Count && i < secondCellID.Count; i++)
            {
                //IDs different, than compare values of given IDs because we are dealing with two different nodes
                if (firstCellID[i] != secondCellID[i])
                {
                    // The type of the first cell's column is used for both values, since both
                    // cells sit in the same sorted column.
                    Type columnType = ((ElmetecDataSource)firstCell.Band.Layout.Grid.DataSource).GetColumnDataType(firstCell.Column.Index);
                    retVal = CompareByType(firstCellValue[i], secondCellValue[i], columnType);
                    isEqual = false;

                    //jump out of the cycle
                    break;
                }
                //IDs are the same in the for cycle, we have nodes within the same tree
                else
                {
                    isEqual = true;
                }
            }

            //if values and ids where equal
            if (isEqual && firstCellID.Count != secondCellID.Count)
            {
                //Example: we compare test and a test+blue cell, test is bigger on the list because it contains test blue
                if (firstCellID.Count < secondCellID.Count)
                    retVal = -1;

                //Example: we compare test+blue and test cell, test is smaller on the list because it is contained in it
                if (firstCellID.Count > secondCellID.Count)
                    retVal = 1;

                //Swap results if sorting descending
                if (firstCell.Column.SortIndicator == Infragistics.Win.UltraWinGrid.SortIndicator.Descending)
                    retVal = -retVal;
            }
            // If every shared level matched but one path is longer, the shorter one is an ancestor
            // and gets -1, e.g. [3] against [3,7]. Only this prefix case is flipped for a
            // Descending column; results from CompareByType are returned unflipped. Identical
            // paths, or paths that were never compared, return 0.
            return retVal;

        }

        /// <summary>
        /// Reached only when at least one value is empty. An empty value sorts before a non-empty
        /// one, and two empty values are equal.
        /// </summary>
        private int CompareEmpty(string firstValue, string secondValue)
        {
            if (firstValue.Length == 0 && secondValue.Length != 0)
            {
                return -1;
            }
            else if (firstValue.Length != 0 && secondValue.Length == 0)
            {
                return 1;

            }
            else // (firstValue.Length == 0 && secondValue.Length == 0)
            {
                return 0;
            }

        }

        /// <summary>
        /// Empty strings are handled first. Bool columns return 0 when the strings match, 1 when
        /// the first is "true" in any letter case, and -1 otherwise. Any type not listed returns 0,
        /// which leaves those rows tied.
        /// </summary>
        private int CompareByType(string firstValue, Object secondValue, Type type)
        {
            if (firstValue.Length == 0 || secondValue.ToString().Length == 0)
                return (CompareEmpty(firstValue, secondValue.ToString()));

            if (type == typeof(string))
            {
                // Uses String.CompareTo(object), a culture-sensitive comparison.
                return firstValue.CompareTo(secondValue);
            }
            else if (type == typeof(int))
            {
                int firstIntValue = 0;
                // TryParse leaves 0 when it fails, so text that isn't a number compares equal to
                // "0". The float and double branches behave the same way.
                Int32.TryParse(firstValue, out firstIntValue);
                int secondIntValue = 0;
                Int32.TryParse(secondValue.ToString(), out secondIntValue);
                if (firstIntValue == secondIntValue)
                    return 0;
                else if (firstIntValue > secondIntValue)
                    return 1;
                else
                    return -1;
            }
            else if (type == typeof(bool))
            {
                //V8.3 - Format Bool
                if (firstValue == secondValue.ToString())
                    return 0;
                else if (firstValue.ToLower() == "true" || firstValue.ToLower() == System.Boolean.TrueString.ToLower())
                    return 1;
                else
                    return -1;
            }
            else if (type == typeof(float))
            {
                float firstFloatValue = 0;
                float.TryParse(firstValue, out firstFloatValue);
                //Allow sorting by grids with editable columns
                float secondFloatValue = 0;
                float.TryParse(secondValue.ToString(), out secondFloatValue);
                if (firstFloatValue == secondFloatValue)
                    return 0;
                else if (firstFloatValue > secondFloatValue)
                    return 1;
                else
                    return -1;
            }
            else if (type == typeof(double))
            {
                double firstNumericValue = 0;
                double.TryParse(firstValue, out firstNumericValue);
                double secondNumericValue = 0;
                double.TryParse(secondValue.ToString(), out secondNumericValue);
                if (firstNumericValue == secondNumericValue)
                    return 0;
                else if (firstNumericValue > secondNumericValue)
                    return 1;
                else
                    return -1;
            }
            else if (type == typeof(DateTime))
            {
                DateTime firstValueDT;
                // A failed parse yields DateTime.MinValue, so unreadable dates sort as the
                // earliest.
                DateTime.TryParse(firstValue, out firstValueDT);
                //Allow sorting by grids with editable columns
                DateTime secondValueDT;
                DateTime.TryParse(secondValue.ToString(), out secondValueDT);
                if (firstValueDT == secondValueDT)
                    return 0;
                else if (firstValueDT > secondValueDT)
                    return 1;
                else
                    return -1;
            }

            //default
            return 0;
        }


        /// <summary>
        /// Passing the list by ref lets the method create the static list on first use and reuse it
        /// afterwards. The cell's row is looked up through its ListIndex in the data source. If
        /// that row's Tag is not an ElmetecDataRow, the list stays empty, the compare loop does
        /// nothing, and the result is 0.
        /// </summary>
        private void BuildPath(UltraGridCell cell, ref List<String> retVal, bool isID)
        {
            try
            {
                if (retVal == null)
                    retVal = new List<String>();
                else
                    retVal.Clear();

                //build identification from bottom (parent) of grid
                //Get cell tag, ie source node
                ElmetecDataRow parent = ((ElmetecDataSource)cell.Band.Layout.Grid.DataSource).Rows[cell.Row.ListIndex].Tag as ElmetecDataRow;
                if (parent == null)
                    return;

                //Get source of tag
                parent.GetSource();
                ElmetecDataRow child = parent;

                // With the hierarchy view disabled, the path holds only the row itself, so rows
                // are compared directly by their own values.
                if (m_Control != null && m_Control.IsDisableHierarchyView())
                {
                    if (isID)
                        retVal.Insert(0, parent.GetSource().Index.ToString()); 
                    else
                        retVal.Insert(0, parent.GetValue(cell.Column.Index).ToString());
                }
                else
                {
                    // Following Parent links and inserting each entry at the front puts the root
                    // at index 0. For example, row C under B under A yields [A,B,C].
                    while (child != null)
                    {
                        if (isID)
                            retVal.Insert(0, child.GetSource().Index.ToString());
                        else
                            retVal.Insert(0, child.GetValue(cell.Column.Index).ToString());
                        child = child.Parent;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and swallowed, and the list keeps whatever entries were
                // inserted before the failure.
                Console.WriteLine(e.Message);
            }
        }

        

    }
}
