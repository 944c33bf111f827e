namespace com.soldetro.common {

    /// <summary>
    /// Adjacency lists over a fixed number of nodes.
    /// </summary>
    public class AdjacencyLists : java.lang.Object {
        internal int InitialCapacity;

        public virtual void Clear() {
            this.EdgeCount = 0;
            for (int i = 0; i < this.NodeCount; i++) {
                this.Heads[i] = -1;
            }

        }

        /// <summary>
        /// Connects the given nodes.
        /// </summary>
        /// <param name="i1"> The root node index. </param>
        /// <param name="i2"> The child node index. </param>
        public virtual void AddEdge(int i1, int i2) {
            // Growth doubles after each resize. For example, starting with capacity 4 and growth
            // 5, the capacity goes to 9 and then 19.
            if (this.EdgeCount >= this.InitialCapacity) {
                int[] ints = new int[this.InitialCapacity + this.Growth];
                int[] ints2 = new int[this.InitialCapacity + this.Growth];
                System.Array.Copy(this.NextEdges, 0, ints, 0, this.InitialCapacity);
                System.Array.Copy(this.Targets, 0, ints2, 0, this.InitialCapacity);
                this.NextEdges = ints;
                this.Targets = ints2;
                this.InitialCapacity += this.Growth;
                this.Growth *= 2;
            }

            // set the next node
            this.Targets[this.EdgeCount] = i2;
            // set the next link for the node
            this.NextEdges[this.EdgeCount] = this.Heads[i1];

            // set the new link
            this.Heads[i1] = this.EdgeCount++;
        }

        /// <summary>
        /// Constructs an adjacency graph with the given number of nodes and
        /// expected number of links.
        /// </summary>
        /// <param name="i1"> The number of nodes. </param>
        /// <param name="i2"> The expected number of links. </param>
        public AdjacencyLists(int i1, int i2) {
            this.NodeCount = i1;
            this.InitialCapacity = i2;
            // Adding one keeps the growth positive even when the expected count is 0.
            this.Growth = i2 + 1;
            this.Heads = new int[i1];
            this.Targets = new int[i2];
            this.NextEdges = new int[i2];
            this.Clear();
        }

        /// <summary>
        /// Connects the two given nodes in a doubly-connected fashion.
        /// </summary>
        /// <param name="i1"> The first node to link. </param>
        /// <param name="i2"> The second node to link. </param>
        public virtual void AddUndirectedEdge(int i1, int i2) {
            this.AddEdge(i1, i2);
            this.AddEdge(i2, i1);
        }

        /// <summary>
        /// Removes the link associated with the given nodes.
        /// </summary>
        /// <param name="i1"> The first node. </param>
        /// <param name="i2"> The second node. </param>
        public virtual void RemoveEdge(int i1, int i2) {
            int edge = this.Heads[i1];
            int previous = -1;
            // Only the first matching link is unlinked; its slot is not reused, and EdgeCount does
            // not change.
            while (edge >= 0) {
                int target = this.Targets[edge];
                if (target == i2) {
                    if (previous >= 0) {
                        this.NextEdges[previous] = this.NextEdges[edge];
                    } else {
                        this.Heads[i1] = this.NextEdges[edge];
                    }
                    break;
                }
                previous = edge;
                edge = this.NextEdges[edge];
            }
        }

        /// <summary>
        /// The number of nodes in this graph.
        /// </summary>
        public int NodeCount;

        /// <summary>
        /// The number of links in this graph.
        /// </summary>
        public int EdgeCount; // this is also the index of the next open link

        public int[] Heads; // the first link for a given node
        public int[] Targets; // these are the nodes we're connected to

        public int[] NextEdges; // these are the links to connections

        internal int Growth;
    }
}
