/*
 * Gives the objects that AlgorithmBase takes as input and keeps as output a set of empty virtual
 * clear and reset hooks, which subclasses override where needed.
 */
namespace com.soldetro.common
{
	public abstract class GraphObjectBase : java.lang.Object
	{
		protected internal virtual void Clear() { }
		protected internal virtual void ClearCaches() { }
		protected internal virtual void ClearValues() { }
		protected internal virtual void ClearWeights() { }
		protected internal virtual void ReleaseResources() { }
		protected internal virtual void Reset() { }
		protected internal virtual void ResetLabels() { }
		protected internal virtual void ResetState() { }
		protected internal virtual void g_() { }
	}
}
