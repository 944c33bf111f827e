/*
 * An ordered list of selection node descriptions, with helpers that copy ranges, find the prefix
 * up to a node type, cut a path down to its inner part and join two paths. Clone, GetSubPath and
 * Join return new lists that share the node objects. None of them carry IsRelative over, so their
 * results are never relative.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    [DataContract]
    public class SelectionTreePath : IEnumerable<SelectionNodeDescription>
    {
        public SelectionTreePath(bool isRelative = false)
        {
            Nodes = new List<SelectionNodeDescription>();
            IsRelative = isRelative;
        }

        [DataMember]
        private List<SelectionNodeDescription> Nodes { get; set; }

        public bool IsRelative { get; set; }

        internal SelectionTreePath Clone()
        {
            var newPath = new SelectionTreePath();
            newPath.Nodes = new List<SelectionNodeDescription>(Nodes);
            return newPath;
        }

        public override string ToString()
        {
            string concat = null;
            foreach (var description in Nodes)
                concat += description.NodeType + ":" + description.Name + " > ";
            if (concat != null)
                concat = concat.EndsWith(" > ") ? concat.Remove(concat.Length - 3) : concat;
            return concat;
        }

        public void AddChild(SelectionNodeDescription description)
        {
            if (description == null)
                throw new ArgumentNullException("description");
            Nodes.Add(description);
        }

        /// <summary>
        /// Both ends are inclusive; a start greater than end yields an empty path, and an index
        /// outside the list throws ArgumentOutOfRangeException.
        /// </summary>
        public SelectionTreePath GetSubPath(int start, int end)
        {
            var path = new SelectionTreePath(false);
            for (int i = start; i <= end; i++)
            {
                path.AddChild(Nodes[i]);
            }
            return path;
        }

        public SelectionTreePath FindPredecessor(SelectionNodeType nodeType)
        {
            SelectionNodeDescription predessor = null;
            // It stays -1 when nothing matches, so GetSubPath(0, -1) returns an empty path.
            int position = -1;
            for (int i = 0; i < Nodes.Count(); i++)
            {
                var selectionNodeDescription = Nodes[i];
                // The final node object never counts as a match, so for Category A, Option B,
                // Category C, Option D and type Option, the match is B at index 1 and the result
                // is A, B.
                if (selectionNodeDescription.NodeType == nodeType &&
                    selectionNodeDescription != Nodes.Last())
                {
                    predessor = selectionNodeDescription;
                    position = i;
                }
            }
            var path = GetSubPath(0, position);
            return path;
        }

        public IEnumerator<SelectionNodeDescription> GetEnumerator()
        {
            return ((IEnumerable<SelectionNodeDescription>)Nodes).GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)Nodes).GetEnumerator();
        }

        public SelectionNodeDescription this[int i]
        {
            get
            {
                return Nodes[i];
            }
        }

        internal void RemoveLastNode()
        {
            if (Nodes != null && Nodes.Count > 0)
                Nodes.Remove(Nodes.Last());
        }

        public SelectionTreePath GetRelativePath()
        {
            SelectionTreePath relativePath;
            if (IsRelative) return this;
            // The path must be nonempty and must begin and end with a SelectionOption node;
            // otherwise null comes back.
            if (Nodes == null || Nodes.Count==0) return null;
            if (Nodes.Last().NodeType != SelectionNodeType.SelectionOption || Nodes.First().NodeType != SelectionNodeType.SelectionOption) return null;

            if (Nodes.Count == 1) return new SelectionTreePath(false);
            relativePath = this.Clone();
            for (int i = Nodes.Count - 1; i >= 0; i--)
            {
                // This looks for the latest SelectionOption before the final one; because the
                // first node is an option, a match exists unless that node is the same object as
                // the last.
                if (!(Nodes[i].NodeType != SelectionNodeType.SelectionOption ||
                    Nodes[i] == Nodes.Last()))
                {
                    relativePath = GetSubPath(i, Nodes.Count - 1);
                    break;
                }  
            }
            // Dropping the bounding options keeps only the nodes between them: Option O1, Category
            // C, Option O2, Category D, Option O3 gives the subpath O2, D, O3 and then just D,
            // while two adjacent options give an empty path.
            if (Nodes.Count >= 2) relativePath = relativePath.GetSubPath(1, relativePath.Count() - 2);
            else
                relativePath = new SelectionTreePath(false);
            return relativePath;
        }

        public static SelectionTreePath Join(SelectionTreePath selectionTreePath1, SelectionTreePath selectionTreePath2)
        {
            if (selectionTreePath1 == null) throw new ArgumentNullException("selectionTreePath1");
            if (selectionTreePath2 == null) throw new ArgumentNullException("selectionTreePath2");
            // Neither input is changed; the result holds the first path's nodes followed by the
            // second's.
            var newSelectionTreePath = selectionTreePath1.Clone();
            newSelectionTreePath.Nodes.AddRange(selectionTreePath2.Nodes);
            return newSelectionTreePath;
        }
    }
}
