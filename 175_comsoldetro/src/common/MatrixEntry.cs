/*
 * One off-diagonal cell of a SparseMatrix, held in the list of one index and storing the other
 * index plus a weight.
 */
namespace com.soldetro.common
{
    public class MatrixEntry : java.lang.Object
    {
        /// <summary>
        /// The mirrored cell in the other index's list for a symmetric pair; SetWeight does not
        /// touch it, so callers copy weights to the twin themselves.
        /// </summary>
        internal MatrixEntry twin;
        private int index;
        private double weight;

        internal MatrixEntry(int index, double weight)
        {
            this.index = index;
            this.weight = weight;
        }

        internal MatrixEntry(int index, double weight, MatrixEntry twin)
        {
            this.index = index;
            this.weight = weight;
            this.twin = twin;
        }

        public virtual int Index()
        {
            return index;
        }

        public virtual void SetWeight(double weight)
        {
            this.weight = weight;
        }

        public virtual double Weight()
        {
            return weight;
        }

        protected internal virtual void SetIndex(int index)
        {
            this.index = index;
        }
    }
}
