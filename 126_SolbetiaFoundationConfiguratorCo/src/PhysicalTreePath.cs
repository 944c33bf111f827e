/*
 * An ordered list of physical node descriptions forming a path, built by appending with AddChild
 * and shortened with RemoveLastNode. Clone gives its own list holding the same node objects, so
 * later appends on either path leave the other unchanged. Enumeration walks the nodes in the order
 * they were added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    [DataContract]
    public class PhysicalTreePath : IEnumerable<PhysicalNodeDescription>
    {
        public PhysicalTreePath()
        {
            Nodes = new List<PhysicalNodeDescription>();
        }

        [DataMember]
        private IList<PhysicalNodeDescription> Nodes { get; set; }

        internal PhysicalTreePath Clone()
        {
            var newPath = new PhysicalTreePath();
            newPath.Nodes = new List<PhysicalNodeDescription>(Nodes);
            return newPath;
        }

        public override string ToString()
        {
            // Starts as null so an empty path yields null rather than an empty string; nodes named
            // A and B give "A > B > ", which is trimmed to "A > B".
            string concat = null;
            foreach (var description in Nodes)
                concat += description.Name + " > ";
            if (concat != null)
                concat = concat.EndsWith(" > ") ? concat.Remove(concat.Length - 3) : concat;
            return concat;
        }

        internal void AddChild(PhysicalNodeDescription newNode)
        {
            if (newNode == null)
                throw new ArgumentNullException("newNode");
            Nodes.Add(newNode);
        }


        public IEnumerator<PhysicalNodeDescription> GetEnumerator()
        {
            return Nodes.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Nodes.GetEnumerator();
        }

        internal void RemoveLastNode()
        {
            if (Nodes != null && Nodes.Count > 0)
                Nodes.Remove(Nodes.Last());
        }

        public PhysicalNodeDescription GetLastNode()
        {
            // Enumerable.Last throws InvalidOperationException when the path is empty.
            return Nodes.Last();
        }

        public void Clear()
        {
            Nodes = new List<PhysicalNodeDescription>();
        }

        public bool IsEmpty()
        {
            if (Nodes == null || Nodes.Count()==0)
                return true;
            return false;
        }
    }
}
