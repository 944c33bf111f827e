/*
 * Builds a graph with one DataNode per element of a collection, storing the element as the node's
 * value. It keeps a map from each element back to its node. Nodes are created through addNode,
 * which relies on the newNode override to produce DataNode instances.
 */
using System;

namespace com.soldetro.common
{
	[global::System.Serializable]
	public class CollectionGraph : global::com.soldetro.graph.PrinoVan
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void InitializeGraphTypes() {
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.common.DataNode GetNodeFor(object obj) {
			// Looks up by the element itself; an element that was never added gives no node.
			return (global::com.soldetro.common.DataNode) nodeMap.get(obj);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CollectionGraph(global::java.util.Collection collection) : base() {
			nodeMap = new global::com.soldetro.util.TSHashMap(collection.size());
			global::java.util.Iterator iterator = collection.iterator();
			while (iterator.hasNext()) {
				object obj = iterator.next();
				// The cast holds because newNode below returns a DataNode.
				global::com.soldetro.common.DataNode node = (global::com.soldetro.common.DataNode) addNode();
				node.SetValue(obj);
				// Elements that are equal as map keys each get their own node, but the map keeps
				// only the last of them.
				nodeMap.put(obj, node);
				System.GC.KeepAlive(this);
			}
			System.GC.KeepAlive(this);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override global::com.soldetro.graph.TSNode newNode() {
			// The base graph calls this for every new node, which is what makes every node here a
			// DataNode.
			return new global::com.soldetro.common.DataNode();
		}
		
		[global::IKVM.Attributes.HideFromJava]
		static CollectionGraph() {
			global::com.soldetro.graph.PrinoVan.__n3f1040d18b54b1c2cd1e4b5e();
		}
		
		[global::IKVM.Attributes.HideFromJava]
		protected CollectionGraph(global::System.Runtime.Serialization.SerializationInfo serializationinfo, global::System.Runtime.Serialization.StreamingContext streamingcontext) : base(serializationinfo, streamingcontext) {
		}
		
		private global::java.util.Map nodeMap;
		
		private const long serialVersionUID = 1;
	}
}
