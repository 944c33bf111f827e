/*
 * Holds a drawing graph manager and two result lists, one of nodes and one of edges, that
 * complexity operations read or fill. reset empties both lists. It runs at construction and each
 * time a non-null graph manager is set, so switching managers discards earlier results.
 * Serialization in both directions goes through IKVM's Java serialization support.
 */
using System.Runtime.Serialization;
using java.io;

namespace com.soldetro.drawing.complexity
{
	[IKVM.Attributes.ImplementsAttribute(new string[] { "java.io.Serializable" })]
	[global::System.Serializable]
	public class TSComplexityManager : global::java.lang.Object, global::System.Runtime.Serialization.ISerializable, global::java.io.Serializable.__Interface
	{
		// The getters return these lists themselves, so callers see later additions and clears.
		internal global::java.util.List NodeResults;
		internal global::java.util.List EdgeResults;
		private const long serialVersionUID = 1L;
		protected internal TSDGraphManager graphManager;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void clearResultLists()
		{
			NodeResults.clear();
			EdgeResults.clear();
		}

		// Virtual and called from the constructor, so a subclass override runs before that
		// subclass's own constructor body.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void reset()
		{
			clearResultLists();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal TSComplexityManager(TSDGraphManager graphManager)
		{
			if ((object)graphManager != null)
			{
				this.graphManager = graphManager;
			}
			else
			{
				string message = "Cannot create complexity manager, graph manager is null";
				throw new global::java.lang.NullPointerException(message);
			}
			// Both lists must exist before reset runs, since reset clears them.
			NodeResults = new com.soldetro.util.TSDList();
			EdgeResults = new com.soldetro.util.TSDList();
			reset();
		}

		public virtual global::java.util.List getResultNodeList()
		{
			return NodeResults;
		}

		public virtual global::java.util.List getResultEdgeList()
		{
			return EdgeResults;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setGraphManager(TSDGraphManager graphManager)
		{
			// A null manager is ignored, and the current manager and results are kept.
			if ((object)graphManager != null)
			{
				this.graphManager = graphManager;
				reset();
			}
		}

		public virtual TSDGraphManager getGraphManager()
		{
			return graphManager;
		}

		// Replaces the list outright; it must not be null, because reset and clearResultLists call
		// clear on it.
		protected internal virtual void setResultNodeList(global::java.util.List list)
		{
			NodeResults = list;
		}

		protected internal virtual void setResultEdgeList(global::java.util.List list)
		{
			EdgeResults = list;
		}

		[System.Security.SecurityCritical]
		[global::IKVM.Attributes.HideFromJava]
		protected virtual void GetObjectData(SerializationInfo A_0, global::System.Runtime.Serialization.StreamingContext A_1)
		{
			ikvm.@internal.Serialization.writeObject((object)this, A_0);
		}

		void ISerializable.GetObjectData(SerializationInfo p0, global::System.Runtime.Serialization.StreamingContext p1)
		{
			GetObjectData(p0, p1);
		}

		// Skips the null check and reset; the fields are filled by readObject.
		[global::IKVM.Attributes.HideFromJava]
		protected TSComplexityManager(SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject((object)this, info);
		}
	}
}
