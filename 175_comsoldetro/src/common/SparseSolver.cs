/*
 * Solves a symmetric sparse system by Cholesky-style factoring with a minimum-degree pivot order,
 * followed by forward and back substitution. Factor copies the input into its own SparseMatrix and
 * repeatedly pulls the remaining index with the fewest neighbours from a SolverBucketQueue,
 * scaling and updating that index's neighbours. It then splits the factor into lowerEntries and
 * upperEntries by pivot order and inverts the diagonal. Solve depends on a Factor call that
 * finished within its budget, and reuses those arrays for any number of right-hand sides.
 */
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
    public class SparseSolver : java.lang.Object
    {
        private int size;
        /// <summary>
        /// order[step] is the index pivoted at that step; Solve walks it forwards, then backwards.
        /// </summary>
        private int[] order;
        private SparseMatrix factor;
        /// <summary>
        /// For each index, lowerEntries holds factor entries pointing at indices pivoted earlier,
        /// and upperEntries holds those pointing at indices pivoted later.
        /// </summary>
        private List[] lowerEntries;
        private List[] upperEntries;

        /// <summary>
        /// Returns the number of elimination updates done. A result above maxOperations means
        /// factoring stopped early, and the lower, upper and inverted-diagonal data were not built.
        /// </summary>
        public virtual int Factor(int count, SparseMatrix matrix, int maxOperations)
        {
            size = count;
            int operations = 0;
            int[] degree = new int[size];
            // position[i] is the step at which i was pivoted, or -1 while i is still uneliminated.
            int[] position = new int[size];
            order = new int[size];
            lowerEntries = new List[size];
            upperEntries = new List[size];
            SolverBucketQueue queue = new SolverBucketQueue(size);

            for (int i = 0; i < size; i++)
            {
                position[i] = -1;
                order[i] = -1;
                degree[i] = 0;
                lowerEntries[i] = new TSArrayList(2);
                upperEntries[i] = new TSArrayList(2);
            }

            factor = new SparseMatrix(size);

            // Copies each off-diagonal cell once, taking only entries whose index is below the
            // list's own index, and counts both ends toward degree. Input entries must refer to
            // indices below count.
            for (int i = 0; i < size; i++)
            {
                List column = matrix.GetColumn(i);
                int entryCount = column.size();
                for (int j = 0; j < entryCount; j++)
                {
                    MatrixEntry entry = (MatrixEntry)column.get(j);
                    if (i > entry.Index())
                    {
                        factor.SetEntry(i, entry.Index(), entry.Weight());
                        degree[i]++;
                        degree[entry.Index()]++;
                    }
                }
            }

            for (int i = 0; i < size; i++)
            {
                factor.diagonal[i] = matrix.diagonal[i];
            }

            for (int i = 0; i < count; i++)
            {
                queue.Insert(i, degree[i]);
            }

            for (int step = 0; step < size && operations <= maxOperations; step++)
            {
                int pivot = queue.PopMin();
                position[pivot] = step;
                order[step] = pivot;
                // Takes the square root of the remaining diagonal; a negative value here gives
                // NaN.
                factor.diagonal[pivot] = java.lang.Math.sqrt(factor.diagonal[pivot]);

                List pivotEntries = factor.GetColumn(pivot);
                int pivotCount = pivotEntries.size();

                // Dividing each uneliminated neighbour by the pivot's root gives the pivot's
                // column of the factor. The twin gets the same value so lookups from either side
                // agree.
                for (int j = 0; j < pivotCount; j++)
                {
                    MatrixEntry entry = (MatrixEntry)pivotEntries.get(j);
                    if (position[entry.Index()] == -1)
                    {
                        entry.SetWeight(entry.Weight() / factor.diagonal[pivot]);
                        entry.twin.SetWeight(entry.Weight());
                    }
                }

                // For each uneliminated pair (row, column) with column < row, subtracts the
                // product of their scaled weights, creating a fill-in cell when none existed. Each
                // pair counts as one operation toward the budget.
                for (int j = 0; j < pivotCount && operations <= maxOperations; j++)
                {
                    MatrixEntry first = (MatrixEntry)pivotEntries.get(j);
                    int row = first.Index();
                    if (position[row] == -1)
                    {
                        for (int k = 0; k < pivotCount && operations <= maxOperations; k++)
                        {
                            MatrixEntry second = (MatrixEntry)pivotEntries.get(k);
                            int column = second.Index();
                            if (position[column] == -1 && column < row)
                            {
                                MatrixEntry existing = factor.FindEntry(row, column);
                                operations++;
                                if (existing == null)
                                {
                                    factor.SetEntry(row, column, -1d * second.Weight() * first.Weight());
                                    degree[row]++;
                                    degree[column]++;
                                }
                                else
                                {
                                    existing.SetWeight(existing.Weight() - second.Weight() * first.Weight());
                                    existing.twin.SetWeight(existing.Weight());
                                }
                            }
                            // When both loops land on the same entry, the neighbour's own diagonal
                            // drops by its squared weight.
                            if (column == row)
                            {
                                factor.diagonal[row] -= first.Weight() * first.Weight();
                            }
                        }
                    }
                }

                // The pivot leaves every neighbour's adjacency, so each neighbour drops one
                // bucket; Move lowers the queue's minimum when needed.
                for (int j = 0; j < pivotCount && operations <= maxOperations; j++)
                {
                    MatrixEntry entry = (MatrixEntry)pivotEntries.get(j);
                    int neighbour = entry.Index();
                    if (position[neighbour] == -1)
                    {
                        queue.Move(neighbour, degree[neighbour] - 1);
                        degree[neighbour]--;
                    }
                }
            }

            if (operations <= maxOperations)
            {
                for (int i = 0; i < count; i++)
                {
                    List column = factor.GetColumn(i);
                    int entryCount = column.size();
                    List upper = upperEntries[i];
                    List lower = lowerEntries[i];
                    if (entryCount > 0 && upper is ICapacityList)
                    {
                        ((ICapacityList)upper).ensureCapacity(entryCount);
                    }
                    if (entryCount > 0 && lower is ICapacityList)
                    {
                        ((ICapacityList)lower).ensureCapacity(entryCount);
                    }
                    for (int j = 0; j < entryCount; j++)
                    {
                        MatrixEntry entry = (MatrixEntry)column.get(j);
                        MatrixEntry mirrored = new MatrixEntry(i, entry.Weight());
                        int other = entry.Index();
                        // Each cell is visited from both of its lists, and the i < other test
                        // keeps only one visit. For example, if i = 1 was pivoted at step 3 and
                        // other = 4 at step 0, the entry goes to lowerEntries[1] and a mirrored
                        // entry with index 1 goes to upperEntries[4].
                        if (position[i] < position[other] && i < other)
                        {
                            upper.add(entry);
                            lowerEntries[other].add(mirrored);
                        }
                        else if (i < other)
                        {
                            lower.add(entry);
                            upperEntries[other].add(mirrored);
                        }
                    }
                }

                // Stores reciprocals so that Solve can multiply; a zero diagonal stays 0, which
                // makes that index's result 0.
                for (int i = 0; i < size; i++)
                {
                    if (factor.diagonal[i] != 0)
                    {
                        factor.diagonal[i] = 1.0 / factor.diagonal[i];
                    }
                }
            }

            return operations;
        }

        public virtual void Factor(int count, SparseMatrix matrix)
        {
            // The budget is one below int.MaxValue, so the increment after the last passing check
            // cannot overflow.
            Factor(count, matrix, 2147483646);
        }

        /// <summary>
        /// The forward pass solves with the lower factor in pivot order, and the back pass with the
        /// upper factor in reverse order. rhs is only read, and result must have at least size
        /// slots.
        /// </summary>
        public virtual void Solve(double[] rhs, double[] result)
        {
            double[] intermediate = new double[size];

            for (int step = 0; step < size; step++)
            {
                int node = order[step];
                double value = rhs[node];
                List entries = lowerEntries[node];
                int entryCount = entries.size();
                for (int j = 0; j < entryCount; j++)
                {
                    MatrixEntry entry = (MatrixEntry)entries.get(j);
                    value -= entry.Weight() * intermediate[entry.Index()];
                }
                intermediate[node] = value * factor.diagonal[node];
            }

            for (int step = size - 1; step >= 0; step--)
            {
                int node = order[step];
                double value = intermediate[node];
                List entries = upperEntries[node];
                int entryCount = entries.size();
                for (int j = 0; j < entryCount; j++)
                {
                    MatrixEntry entry = (MatrixEntry)entries.get(j);
                    value -= entry.Weight() * result[entry.Index()];
                }
                result[node] = value * factor.diagonal[node];
            }
        }
    }
}
