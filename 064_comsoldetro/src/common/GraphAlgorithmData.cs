/*
 * Algorithm data bound to one graph (a PrinoVan) that lazily builds and caches one wrapper per
 * node or edge. GetWrapper looks the object up in wrapperMap and, on a miss, calls CreateWrapper.
 * CreateWrapper dispatches to the node or edge factory hooks that subclasses override, then points
 * the wrapper's owner back at the graph object. Initialize must have run so the map exists before
 * GetWrapper is called. Clear empties both the cache and the entries list, and ReleaseResources
 * calls Clear.
 */
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace com.soldetro.common
{
	public abstract class GraphAlgorithmData : AlgorithmData
	{
		private PrinoVan graph;
		
		/// <summary>
		/// Created on the first GetEntries call; Clear empties it but keeps the same list object.
		/// </summary>
		private TSDList entries;
		
		private Map wrapperMap;
		
		internal virtual PrinoVan GetGraph()
		{
			return graph;
		}
		
		internal virtual TSDList GetEntries()
		{
			if (entries == null)
			{
				entries = new TSDList();
			}
			return entries;
		}
		
		internal virtual void Attach(EdgeNormalizer normalizer)
		{
		}
		
		internal virtual void Initialize(PrinoVan graph)
		{
			this.graph = graph;
			// A non-empty map is kept on re-initialization, so cached wrappers survive a change of
			// graph; a missing or empty map is rebuilt, sized for the new graph.
			if (wrapperMap == null || wrapperMap.isEmpty())
			{
				wrapperMap = CreateMap();
			}
		}
		
		public virtual void Clear()
		{
			if (wrapperMap != null)
			{
				wrapperMap.clear();
			}
			if (entries != null)
			{
				entries.clear();
			}
		}
		
		protected internal GraphAlgorithmData(PrinoVan graph)
		{
			Initialize(graph);
		}
		
		protected internal virtual Map CreateMap()
		{
			if (GetGraph() != null)
			{
				// Initial capacity is a quarter of the edge count, e.g. 400 edges give 100.
				return new TSHashMap(GetGraph().numberOfEdges() / 4);
			}
			return new TSHashMap();
		}
		
		internal virtual EdgeHolderBase CreateEdgeWrapper(TSEdge edge)
		{
			return null;
		}
		
		internal virtual GraphOwnedObject CreateWrapper(TSExtendableGraphObject graphObject)
		{
			GraphOwnedObject wrapper;
			if (graphObject is TSNode)
			{
				wrapper = CreateNodeWrapper((TSNode)graphObject);
				if (wrapper is NodeBackedObject)
				{
					((NodeBackedObject)wrapper).owner = graphObject;
				}
			}
			else if (graphObject is TSEdge)
			{
				wrapper = CreateEdgeWrapper((TSEdge)graphObject);
				if (wrapper is EdgeHolderBase)
				{
					((EdgeHolderBase)wrapper).owner = graphObject;
				}
			}
			else
			{
				return null;
			}
			return wrapper;
		}
		
		internal virtual NodeBackedObject CreateNodeWrapper(TSNode node)
		{
			return null;
		}
		
		protected internal GraphAlgorithmData()
			: this(null)
		{
		}
		
		internal virtual GraphOwnedObject GetWrapper(TSExtendableGraphObject graphObject)
		{
			GraphOwnedObject wrapper = (GraphOwnedObject)wrapperMap.get(graphObject);
			if (wrapper == null)
			{
				wrapper = CreateWrapper(graphObject);
				// A null result is stored as well, and it misses again on the next lookup, so
				// CreateWrapper runs on every call for that object. This happens for objects that
				// are neither node nor edge, or when a hook returns null.
				wrapperMap.put(graphObject, wrapper);
			}
			return wrapper;
		}
		
		protected internal override string GetDataName()
		{
			return "";
		}
		
		[IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.Throwable" })]
		protected internal override void ReleaseResources()
		{
			Clear();
			base.ReleaseResources();
		}
	}
}
