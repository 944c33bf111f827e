/*
 * Stores whether the last checked graph was a forest and whether it was a tree; ForestTreeTester
 * sets both flags in Prepare and Finish.
 */
using com.soldetro.util;

namespace com.soldetro.common
{
    public class ForestTreeFlags : DescribedBase
    {
        private bool tree;

        private bool forest;

        internal virtual void SetForest(bool forest)
        {
            this.forest = forest;
        }

        internal virtual void SetTree(bool tree)
        {
            this.tree = tree;
        }

        /// <summary>
        /// Both flags start true, which is also the answer Finish gives for an empty graph.
        /// </summary>
        private void Reset()
        {
            forest = true;
            tree = true;
        }

        public ForestTreeFlags()
        {
            Reset();
        }

        public virtual bool IsForest()
        {
            return forest;
        }

        public virtual bool IsTree()
        {
            return tree;
        }

        protected internal override string GetDataName()
        {
            return new java.lang.StringBuilder().append("\tisForest is ").append(forest).append(TSSystem.eol).append("\tisTree is ").append(tree).toString();
        }
    }
}
