/*
 * Square symmetric matrix stored as a dense diagonal array plus, for each index, a list of
 * MatrixEntry objects for its off-diagonal cells. An entry in list i stores the other index, so
 * SetEntry writes each cell twice as a twin pair and FindEntry can search either list.
 * SparseSolver reads the lists and the diagonal directly while factoring.
 */
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
    public class SparseMatrix : java.lang.Object
    {
        /// <summary>
        /// Diagonal values are kept here and never appear in the lists; GetValue and the solver
        /// read them directly.
        /// </summary>
        internal double[] diagonal;
        private TSArrayList[] columns;
        private int size;
        protected internal const int DefaultCapacity = 3;

        public SparseMatrix(int size) : this(size, DefaultCapacity)
        {
        }

        public SparseMatrix(int size, int capacity)
        {
            columns = new TSArrayList[size];
            diagonal = new double[size];
            this.size = size;
            for (int i = 0; i < size; i++)
            {
                columns[i] = new TSArrayList(capacity);
            }
        }

        public virtual List GetColumn(int index)
        {
            return columns[index];
        }

        /// <summary>
        /// Scans only the shorter of the two lists. For example, with list 2 holding one entry and
        /// list 5 holding four, FindEntry(2, 5) looks for index 5 in list 2. This relies on
        /// SetEntry having put the cell in both lists, and the first match wins.
        /// </summary>
        public virtual MatrixEntry FindEntry(int row, int column)
        {
            MatrixEntry result = null;
            List rowEntries = GetColumn(row);
            List columnEntries = GetColumn(column);
            List searched;
            int target;
            if (rowEntries.size() < columnEntries.size())
            {
                searched = rowEntries;
                target = column;
            }
            else
            {
                searched = columnEntries;
                target = row;
            }
            int count = searched.size();
            for (int i = 0; i < count && result == null; i++)
            {
                MatrixEntry entry = (MatrixEntry)searched.get(i);
                if (entry.Index() == target)
                {
                    result = entry;
                }
            }
            return result;
        }

        /// <summary>
        /// Appends a new twin pair on every call without checking for an existing cell, so callers
        /// update through FindEntry first, as SparseSolver does.
        /// </summary>
        public virtual void SetEntry(int row, int column, double value)
        {
            if (row == column)
            {
                diagonal[row] = value;
            }
            else
            {
                MatrixEntry rowEntry = new MatrixEntry(row, value);
                MatrixEntry columnEntry = new MatrixEntry(column, value);
                rowEntry.twin = columnEntry;
                columnEntry.twin = rowEntry;
                columns[column].add(rowEntry);
                columns[row].add(columnEntry);
            }
        }

        public virtual int Size()
        {
            return size;
        }

        /// <summary>
        /// Stores the cell only in list row, with a null twin, so FindInColumn(row, column) finds
        /// it while FindEntry may search list column instead.
        /// </summary>
        public virtual MatrixEntry AddEntry(int row, int column, double value)
        {
            if (row == column)
            {
                diagonal[row] = value;
                return null;
            }
            MatrixEntry entry = new MatrixEntry(column, value);
            columns[row].add(entry);
            return entry;
        }

        /// <summary>
        /// Off-diagonal cells that are absent read as 0.
        /// </summary>
        public virtual double GetValue(int row, int column)
        {
            if (row == column)
            {
                return diagonal[row];
            }
            MatrixEntry entry = FindEntry(row, column);
            if (entry == null)
            {
                return 0;
            }
            return entry.Weight();
        }

        public virtual MatrixEntry FindInColumn(int column, int index)
        {
            MatrixEntry result = null;
            List entries = GetColumn(column);
            int count = entries.size();
            for (int i = 0; i < count && result == null; i++)
            {
                MatrixEntry entry = (MatrixEntry)entries.get(i);
                if (entry.Index() == index)
                {
                    result = entry;
                }
            }
            return result;
        }

        /// <summary>
        /// Empties every list but leaves the diagonal values and size unchanged.
        /// </summary>
        protected internal virtual void Clear()
        {
            if (columns != null)
            {
                for (int i = 0; i < columns.Length; i++)
                {
                    columns[i].clear();
                }
            }
        }
    }
}
