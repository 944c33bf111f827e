/*
 * Groups several BinaryNode members into one LinkedEdge. It reports the first member's weight,
 * group, id and base segment, and its ends span the members' combined extent.
 */
namespace com.soldetro.common {
	using global::java.util;

	public sealed class CompositeNode : LinkedEdge {
		private List members;

		public static void ClassInit() {
		}

		private BinaryNode GetFirst() {
			BinaryNode first = null;
			if (this.members.size() > 0) {
				first = (BinaryNode)this.members.@get(0);
			}

			return first;
		}

		/// <summary>
		/// Each member gets this node as its parent and its list position as its depth, so three
		/// members get depths 0, 1 and 2.
		/// </summary>
		public CompositeNode(List nodes) {
			this.members = nodes;
			int index = 0;
			global::java.util.Iterator iterator = this.members.iterator();

			while (true) {
				if (!iterator.hasNext()) {
					break;
				}

				HierarchyNode member = (HierarchyNode)iterator.next();
				member.SetParent(this);
				member.SetDepth(index);
				++index;
			}
		}

		/// <summary>
		/// Copies the members' current ends, so members should be Reset first. It keeps the source
		/// end whose node weighs least and the target end whose node weighs most. For example,
		/// source-end weights of 5 then 3 select the second member's source end. An empty list
		/// makes the first next() throw.
		/// </summary>
		public sealed override void Reset() {
			global::java.util.Iterator iterator = this.members.iterator();
			BinaryNode node = (BinaryNode)iterator.next();
			this.sourceEnd = node.sourceEnd;
			base.targetEnd = node.targetEnd;

			while (true) {
				if (!iterator.hasNext()) {
					break;
				}

				node = (BinaryNode)iterator.next();
				if (this.sourceEnd.a.GetWeight() > node.sourceEnd.a.GetWeight()) {
					this.sourceEnd = node.sourceEnd;
				}

				if (base.targetEnd.a.GetWeight() < node.targetEnd.a.GetWeight()) {
					base.targetEnd = node.targetEnd;
				}
			}
		}

		public override int GetDegree() {
			return this.GetFirst().GetDegree();
		}

		public sealed override List GetSegments() {
			return this.members;
		}

		protected internal sealed override double GetWeight() {
			return this.GetFirst().GetWeight();
		}

		protected internal sealed override Orientation GetGroup() {
			return this.GetFirst().GetGroup();
		}

		internal sealed override OrientedSegment GetNodeBase() {
			return this.GetFirst().GetNodeBase();
		}

		static CompositeNode() {
			LinkedEdge.ResetStatics();
		}
	}
}
