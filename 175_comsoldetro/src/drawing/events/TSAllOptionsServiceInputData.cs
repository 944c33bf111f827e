/*
 * Keeps option values per owner object for a graph manager and keeps them in step with graph and
 * drawing change events. It also defines a layout service name that parses and writes point, size
 * and point-list values. The input data class registers one listener object with the graph
 * manager's event manager. Depending on bits in each event's type, that listener strips an
 * object's options (with or without caching a snapshot) or re-applies a cached snapshot. It walks
 * the same tree each time: graph, nodes, edges, connectors, labels and child graphs. When an
 * option changes on a graph object, an input change event is fired through that object's event
 * manager. The service name's static initializer builds its shared serializer, its description
 * reader from a bundled XML resource and its TYPE instance, in that order.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.graph.events;
using com.soldetro.service;
using com.soldetro.service.events;
using com.soldetro.service.layout;
using com.soldetro.service.xml;
using com.soldetro.util;
using com.soldetro.util.events;
using com.soldetro.util.option;
using com.soldetro.util.xml;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.drawing.events
{
	
	[Serializable]
	public partial class TSAllOptionsServiceInputData : TSServiceInputData
	{
		
		/// <summary>
		/// Graph manager whose event manager holds the current listener; init swaps it and finalize
		/// unregisters from it.
		/// </summary>
		protected internal TSDGraphManager graphManager;
		
		/// <summary>The change listener registered with the graph manager's event manager.</summary>
		protected internal TSAllOptionsServiceInputData.IOptionsChangeListener listener;
		
		/// <summary>Cache removed options</summary>
		protected internal java.util.Map removedOptions;
		
		private const long serialVersionUID = 1L;
		
		/// <summary>
		/// Unregisters the listener from the current graph manager's event manager before the
		/// inherited finalization runs.
		/// </summary>
		[ThrowsAttribute(new string[]{"java.lang.Throwable"})]
		protected internal  override void  finalize()
		{
			removeAsListener(graphManager);
			base.finalize();
		}
		/// <summary>
		/// The listener field must be created before addAsListener, because the registration reads
		/// it through getGraphChangeListener and getDrawingChangeListener; tsdgm must be non-null
		/// since addAsListener dereferences it.
		/// </summary>
		public TSAllOptionsServiceInputData(TSDGraphManager tsdgm, TSServiceName tssn):base(tssn)
		{
			this.graphManager = tsdgm;
			this.removedOptions = new TSHashMap();
			this.listener = newChangeEventListener();
			addAsListener(this.graphManager);
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Resets the options and, only when the graph manager differs by reference, moves the
		/// registration: unregister from the old manager, create a fresh listener, register with
		/// the new one; reusing the same manager keeps the existing registration and avoids
		/// registering twice.
		/// </summary>
		public virtual void  init(TSDGraphManager tsdgm)
		{
			// Clearing first means the setOption calls below always see a null old value.
			clear();
			if (this.graphManager != tsdgm)
			{
				// Must run before the listener field is replaced, since removeAsListener removes
				// whatever the field currently holds.
				removeAsListener(this.graphManager);
				this.graphManager = tsdgm;
				this.listener = newChangeEventListener();
				addAsListener(this.graphManager);
			}
			setServiceName(SynoFenServiceName.TYPE);
			// A null owner stores the option globally; onOptionChange fires nothing for it because
			// null is not a PrinoVanObject.
			setOption(null, "all:all:none:graphManager", tsdgm);
			setOption(null, "all:all:none:operation", 1000);
		}
		
		/// <summary>
		/// Empties the owner-to-options map directly, so no change events fire and the
		/// removedOptions cache is left as it is.
		/// </summary>
		public virtual void  clear()
		{
			getMap().clear();
		}
		
		/// <summary>
		/// Type checks run in this order and the first match wins; a graph object with no owner
		/// graph, or any other type, yields null.
		/// </summary>
		protected internal virtual TSEventManager getContextEventManager(object obj)
		{
			if (obj is PrinoVanManager)
			{
				return ((PrinoVanManager) obj).getEventManager();
			}
			if (obj is PrinoVan)
			{
				return ((PrinoVan) obj).getEventManager();
			}
			if (obj is PrinoVanObject)
			{
				PrinoVan tsg = ((PrinoVanObject) obj).getOwnerGraph();
				if (tsg != null)
				{
					return tsg.getEventManager();
				}
			}
			return null;
		}
		
		/// <summary>
		/// Both accessors return the same listener object, which implements the graph and drawing
		/// listener interfaces.
		/// </summary>
		protected internal virtual TSBaseDrawingChangeListener getDrawingChangeListener()
		{
			return listener;
		}
		protected internal virtual TSBaseGraphChangeListener getGraphChangeListener()
		{
			return listener;
		}
		
		/// <summary>
		/// Fires only when the owner is a graph object, the values differ by TSSystem.equals, an
		/// event manager is found and it is firing events; setting the same value twice therefore
		/// fires once at most.
		/// </summary>
		private void  onOptionChange(object oldValue, object newValue, object owner, string key)
		{
			if (owner is PrinoVanObject && !TSSystem.equals(oldValue, newValue))
			{
				TSEventManager tsevtmgr = getContextEventManager(owner);
				if (tsevtmgr != null)
				{
					if (tsevtmgr.isFiringEvents())
					{
						tsevtmgr.fireEvent(new TSServiceInputChangeEvent(1L, new TSServiceInputChangeEventData(owner, key, this, oldValue, newValue)));
					}
				}
			}
		}
		
		/// <summary> Add this change event listener to the event manager
		/// of the given graph manager so we get change event notifications.
		/// </summary>
		/// <param name="tsdgm">the TSDGraphManager</param>
		public virtual void  addAsListener(TSDGraphManager tsdgm)
		{
			// The cast requires the graph manager's event manager to be a TSDEventManager; graph
			// and drawing changes are registered under separate masks.
			TSDEventManager tsdem = (TSDEventManager) tsdgm.getEventManager();
			tsdem.addGraphChangeListener(tsdgm, getGraphChangeListener(), 511L);
			tsdem.addDrawingChangeListener(tsdgm, getDrawingChangeListener(), 1022L);
		}
		
		/// <summary> Return a new change event listener object.  This is called in the constructor and in init.</summary>
		/// <returns> a new change event listener object 
		/// 
		/// </returns>
		protected internal virtual TSAllOptionsServiceInputData.IOptionsChangeListener newChangeEventListener()
		{
			return new TSAllOptionsServiceInputData.ChangeEventListener(this);
		}
		
		/// <summary> Remove this change event listener from the event manager
		/// of the given graph manager so we don't get any more change event notifications.
		/// 
		/// </summary>
		/// <param name="tsdgm">the TSDGraphManager</param>
		public virtual void  removeAsListener(TSDGraphManager tsdgm)
		{
			TSDEventManager tsdem = (TSDEventManager) tsdgm.getEventManager();
			// Removes by reference, so it only detaches the listener currently held in the field.
			tsdem.removeListener(listener);
		}
		
		/// <param name="obj">the object to associate the option value with
		/// </param>
		/// <param name="str">the name of the option
		/// </param>
		/// <param name="obj2">the option value
		/// </param>
		public override void  setOption(object obj, string str, object obj2)
		{
			// The outer map goes from owner to an inner map of name to value; an owner's first
			// option creates its inner map and reports a null old value.
			java.util.Map map = (java.util.Map) getMap().get(obj);
			object oldValue;
			if (map == null)
			{
				map = new TSHashMap();
				getMap().put(obj, (TSHashMap) map);
				oldValue = null;
			}
			else
			{
				oldValue = map.get(str);
			}
			map.put(str, obj2);
			// Notifies after the new value is stored; the event carries both the old and new
			// values.
			onOptionChange(oldValue, obj2, obj, str);
		}
		
		/// <param name="obj">owner of the option
		/// </param>
		/// <param name="str">name of the option to remove
		/// </param>
		public override void  remove(object obj, string str)
		{
			// The old value is read before the base removal discards it.
			object oldValue = getValue(obj, str);
			object newValue;
			// The reported new value is the option's declared default when a service name is set
			// and the description has an item for this name; otherwise it is null.
			if (getServiceName() != null)
			{
				TSConstrainedOptionItemDescription tscoid = (TSConstrainedOptionItemDescription) getServiceName().getServiceDescription().getInputDescription().getItem(str);
				if (tscoid != null)
				{
					newValue = tscoid.getDefault();
				}
				else
				{
					newValue = null;
				}
			}
			else
			{
				newValue = null;
			}
			base.remove(obj, str);
			// Removing an option that was never set gives a null old value, so no event fires.
			if (oldValue != null)
			{
				
				onOptionChange(oldValue, newValue, obj, str);
			}
		}
		
		/// <param name="tsgi_copy">the service input data to copy from
		/// </param>
		public override void  copyAllOptions(TSServiceInputData tsgi_copy)
		{
			base.copyAllOptions(tsgi_copy);
		}
		
        /// <summary>
        /// Deserialization constructor; all restoration is left to the base constructor.
        /// </summary>
        [HideFromJava]
        protected TSAllOptionsServiceInputData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        

        /// <summary> Reacts to graph and drawing changes: options of removed
		/// graph entities are restored from the cache, and options of changed
		/// entities are removed.
		/// 
		/// </summary>
		[Serializable]
		public class ChangeEventListener : java.lang.Object, ISerializable, java.io.Serializable.__Interface, java.util.EventListener, TSBaseGraphChangeListener, PrinoVanChangeListener, TSBaseDrawingChangeListener, TSDrawingChangeListener, TSAllOptionsServiceInputData.IOptionsChangeListener
		{
			
			/// <summary>
			/// Input data whose option map and removedOptions cache this listener edits.
			/// </summary>
			internal TSAllOptionsServiceInputData Owner;
			
			private const long serialVersionUID = 1L;
			
			protected internal ChangeEventListener(TSAllOptionsServiceInputData tsaosid):base()
			{
				this.Owner = tsaosid;
			}
			
			/// <summary> Invoked upon a drawing object change.
			/// 
			/// </summary>
			/// <param name="tsdced">the event 
			/// 
			/// </param>
			public virtual void  HandleDrawingEventData(TSDrawingChangeEventData tsdced)
			{
				// Masks are tested in order and only the first match acts: type 2 gives 2&14=2 and
				// restores from the cache; type 16 gives 16&14=0 and 16&112=16 and removes with
				// caching; type 128 falls through to 128&896 and removes without caching.
				// 14|112|896 equals the 1022 drawing mask used at registration.
				PrinoVanObject tsgo = (PrinoVanObject) tsdced.getSource();
				if ((tsdced.getType() & 14L) != 0L)
				{
					removeOptions(tsgo);
				}
				else if ((tsdced.getType() & 112L) != 0L)
				{
					copyRemoveAndRestoreOptions(tsgo, true);
				}
				else if ((tsdced.getType() & 896L) != 0L)
				{
					copyRemoveAndRestoreOptions(tsgo);
				}
			}
			
			/// <summary> Removes the options of a graph object and its
			/// descendants without caching them.
			/// 
			/// </summary>
			/// <param name="tsgo">the graph object 
			/// 
			/// </param>
			private void  copyRemoveAndRestoreOptions(PrinoVanObject tsgo)
			{
				copyRemoveAndRestoreOptions(tsgo, false);
			}
			
			/// <summary>
			/// Detaches tsgo from list-valued options of its graph manager, snapshots its own
			/// options as TSProperty entries, caches the snapshot when flag is set, removes the
			/// options, and then recurses into its children with the same flag.
			/// </summary>
			private void  copyRemoveAndRestoreOptions(PrinoVanObject tsgo, bool flag)
			{
				// The flag is carried as i and passed on as i != 0, so the whole subtree uses one
				// caching mode.
				int i = flag?1:0;
				java.util.Map map = Owner.getValues(tsgo.getOwnerGraphManager());
				java.util.List list;
				java.util.Iterator iterator;
				java.util.Map.Entry entry;
				TSProperty tsp;
				if (map != null && !map.isEmpty())
				{
					list = new com.soldetro.common.NodeList();
					iterator = map.entrySet().iterator();
					while (iterator.hasNext())
					{
						entry = (java.util.Map.Entry) iterator.next();
						tsp = new TSProperty(entry.getKey().ToString(), entry.getValue());
						list.add(0, tsp);
						// Any list-valued graph manager option that contains tsgo loses that
						// element.
						if (entry.getValue() is java.util.List && ((java.util.List) entry.getValue()).contains(tsgo))
						{
							((java.util.List) entry.getValue()).remove(tsgo);
						}
					}
				}
				map = Owner.getValues(tsgo);
				if (map != null && !map.isEmpty())
				{
					list = new com.soldetro.common.NodeList();
					iterator = map.entrySet().iterator();
					while (iterator.hasNext())
					{
						entry = (java.util.Map.Entry) iterator.next();
						tsp = new TSProperty(entry.getKey().ToString(), entry.getValue());
						// Inserting at index 0 stores the snapshot in the reverse of the map's
						// iteration order, which is the order removeOptions re-applies it.
						list.add(0, tsp);
						if (entry.getValue() is java.util.List && ((java.util.List) entry.getValue()).contains(tsgo))
						{
							((java.util.List) entry.getValue()).remove(tsgo);
						}
					}
					// Map.put replaces any earlier snapshot for the same object.
					if (i != 0)
						Owner.removedOptions.put(tsgo, list);
					Owner.remove(tsgo);
				}
				else if (i == 0)
				{
					Owner.removedOptions.remove(tsgo);
				}
				// Graphs descend to nodes and edges, nodes to connectors, labels, incident
				// intergraph edges and child graphs, edges to labels and child graphs, and
				// connectors to labels.
				if (tsgo is TSDGraph)
				{
					TSDGraph tsdg = (TSDGraph) tsgo;
					if (tsdg.numberOfNodes() > 0)
					{
						iterator = tsdg.nodes().iterator();
						while (iterator.hasNext())
						{
							TSDNode tsdn = (TSDNode) iterator.next();
							copyRemoveAndRestoreOptions(tsdn, i != 0);
						}
					}
					if (tsdg.numberOfEdges() > 0)
					{
						iterator = tsdg.edges().iterator();
						while (iterator.hasNext())
						{
							TSDEdge tsde = (TSDEdge) iterator.next();
							copyRemoveAndRestoreOptions(tsde, i != 0);
						}
					}
				}
				else if (tsgo is TSDNode)
				{
					TSDNode tsdn = (TSDNode) tsgo;
					if (tsdn.numberOfConnectors() > 0)
					{
						iterator = tsdn.connectors().iterator();
						while (iterator.hasNext())
						{
							TSConnector tsc = (TSConnector) iterator.next();
							copyRemoveAndRestoreOptions(tsc, i != 0);
						}
					}
					if (tsdn.numberOfLabels() > 0)
					{
						iterator = tsdn.labels().iterator();
						while (iterator.hasNext())
						{
							TSLabel tsl = (TSLabel) iterator.next();
							copyRemoveAndRestoreOptions(tsl, i != 0);
						}
					}
					// If an edge is reached both here and from a graph's edge list, the second
					// visit finds its options already removed; with caching on, the first snapshot
					// stays in place.
					java.util.List edgeList = tsdn.buildIncidentIntergraphEdgeList(true, true, true, true, true);
					if (edgeList.size() > 0)
					{
						java.util.Iterator edgeIterator = edgeList.iterator();
						while (edgeIterator.hasNext())
						{
							TSDEdge tsde = (TSDEdge) edgeIterator.next();
							copyRemoveAndRestoreOptions(tsde, i != 0);
						}
					}
					if (tsdn.hasChildGraph())
					{
						copyRemoveAndRestoreOptions(tsdn.getChildGraph(), i != 0);
					}
				}
				else if (tsgo is TSDEdge)
				{
					TSDEdge tsde = (TSDEdge) tsgo;
					if (tsde.numberOfLabels() > 0)
					{
						iterator = tsde.labels().iterator();
						while (iterator.hasNext())
						{
							TSLabel tsl = (TSLabel) iterator.next();
							copyRemoveAndRestoreOptions(tsl, i != 0);
						}
					}
					if (tsde.hasChildGraph())
					{
						copyRemoveAndRestoreOptions(tsde.getChildGraph(), i != 0);
					}
				}
				else if (tsgo is TSConnector)
				{
					TSConnector tscon = (TSConnector) tsgo;
					if (tscon.numberOfLabels() > 0)
					{
						iterator = tscon.labels().iterator();
						while (iterator.hasNext())
						{
							TSConnectorLabel tscl = (TSConnectorLabel) iterator.next();
							copyRemoveAndRestoreOptions(tscl, i != 0);
						}
					}
				}
			}
			
			/// <summary> Restore the cached options of the specified object
			/// and of its descendants.
			/// 
			/// </summary>
			/// <param name="tsgo">the associated graph object
			/// 
			/// </param>
			private void  removeOptions(PrinoVanObject tsgo)
			{
				// Re-applies the cached snapshot of tsgo, then walks the same subtree as
				// copyRemoveAndRestoreOptions so every descendant's snapshot is re-applied too;
				// the cache entry is left in place afterwards.
				java.util.List list = (java.util.List) Owner.removedOptions.get(tsgo);
				java.util.Iterator iterator;
				if (list != null)
				{
					iterator = list.iterator();
					while (iterator.hasNext())
					{
						TSProperty tsp = (TSProperty) iterator.next();
						PrinoVan tsg;
						// A graph pauses its own event firing; any other object pauses its owner
						// graph's.
						if (tsgo is PrinoVan)
						{
							tsg = (PrinoVan) tsgo;
						}
						else
						{
							tsg = tsgo.getOwnerGraph();
						}
						// The previous firing state is saved and put back, so a graph that was
						// already silent stays silent after the restore.
						int fe = tsg.isFiringEvents()?1:0;
						tsg.setFireEvents(false);
						Owner.setOption(tsgo, tsp.getName(), tsp.getValue());
						tsg.setFireEvents(fe != 0);
					}
				}
				java.util.Iterator iterator2;
				if (tsgo is TSDGraph)
				{
					TSDGraph tsdg = (TSDGraph) tsgo;
					if (tsdg.numberOfNodes() > 0)
					{
						iterator2 = tsdg.nodes().iterator();
						while (iterator2.hasNext())
						{
							TSDNode tsdn = (TSDNode) iterator2.next();
							removeOptions(tsdn);
						}
					}
					if (tsdg.numberOfEdges() > 0)
					{
						iterator2 = tsdg.edges().iterator();
						while (iterator2.hasNext())
						{
							TSDEdge tsde = (TSDEdge) iterator2.next();
							removeOptions(tsde);
						}
					}
				}
				else if (tsgo is TSDNode)
				{
					TSDNode tsdn = (TSDNode) tsgo;
					if (tsdn.numberOfConnectors() > 0)
					{
						iterator = tsdn.connectors().iterator();
						while (iterator.hasNext())
						{
							TSConnector tsc = (TSConnector) iterator.next();
							removeOptions(tsc);
						}
					}
					if (tsdn.numberOfLabels() > 0)
					{
						iterator = tsdn.labels().iterator();
						while (iterator.hasNext())
						{
							TSLabel tsl = (TSLabel) iterator.next();
							removeOptions(tsl);
						}
					}
					list = tsdn.buildIncidentIntergraphEdgeList(true, true, true, true, true);
					if (list.size() > 0)
					{
						iterator = list.iterator();
						while (iterator.hasNext())
						{
							TSDEdge tsde = (TSDEdge) iterator.next();
							removeOptions(tsde);
						}
					}
					if (tsdn.hasChildGraph())
					{
						removeOptions(tsdn.getChildGraph());
					}
				}
				else if (tsgo is TSDEdge)
				{
					TSDEdge tsde = (TSDEdge) tsgo;
					if (tsde.numberOfLabels() > 0)
					{
						iterator = tsde.labels().iterator();
						while (iterator.hasNext())
						{
							TSLabel tsl = (TSLabel) iterator.next();
							removeOptions(tsl);
						}
					}
					if (tsde.hasChildGraph())
					{
						removeOptions(tsde.getChildGraph());
					}
				}
				else if (tsgo is TSConnector)
				{
					TSConnector tsc = (TSConnector) tsgo;
					if (tsc.numberOfLabels() > 0)
					{
						iterator = tsc.labels().iterator();
						while (iterator.hasNext())
						{
							TSLabel tscl = (TSLabel) iterator.next();
							removeOptions(tscl);
						}
					}
				}
			}
			
			/// <summary> Implement the method for drawing change events.
			/// 
			/// </summary>
			/// <param name="tsdce">the TSDrawingChangeEvent 
			/// 
			/// </param>
			public virtual void  drawingChanged(TSDrawingChangeEvent tsdce)
			{
				// A group event carries a list of single entries, handled in list order; otherwise
				// the event's data is a single entry.
				if (tsdce.isGroupEvent())
				{
					java.util.Iterator iterator = ((TSGroupEventData) tsdce.getData()).getDataList().iterator();
					while (iterator.hasNext())
					{
						HandleDrawingEventData((TSDrawingChangeEventData) iterator.next());
					}
				}
				else
				{
					HandleDrawingEventData((TSDrawingChangeEventData) tsdce.getData());
				}
			}
			
			/// <summary> Invoked upon a graph object change.
			/// 
			/// </summary>
			/// <param name="tsedced">the event 
			/// 
			/// </param>
			public virtual void  HandleGraphEventData(PrinoVanChangeEventData tsedced)
			{
				// Same first-match dispatch as for drawing events: type 4 restores, type 8 (8&7=0,
				// 8&56=8) removes with caching, and type 64 reaches 64&448 and removes without
				// caching. 7|56|448 equals the 511 graph mask used at registration.
				PrinoVanObject tsgo = (PrinoVanObject) ((TSSingleEventData) tsedced).getSource();
				if ((tsedced.getType() & 7L) != 0L)
				{
					removeOptions(tsgo);
				}
				else if ((tsedced.getType() & 56L) != 0L)
				{
					copyRemoveAndRestoreOptions(tsgo, true);
				}
				else if ((tsedced.getType() & 448L) != 0L)
				{
					copyRemoveAndRestoreOptions(tsgo);
				}
			}
			
			/// <summary> Implement the method for graph change events.
			/// 
			/// </summary>
			/// <param name="tsgce">the PrinoVanChangeEvent 
			/// 
			/// </param>
			public virtual void  graphChanged(PrinoVanChangeEvent tsgce)
			{
				// Group graph events are unpacked and each entry is handled in order, as for
				// drawing events.
				if (tsgce.isGroupEvent())
				{
					java.util.Iterator iterator = ((TSGroupEventData) tsgce.getData()).getDataList().iterator();
					while (iterator.hasNext())
					{
						HandleGraphEventData((PrinoVanChangeEventData) iterator.next());
					}
				}
				else
				{
					HandleGraphEventData((PrinoVanChangeEventData) tsgce.getData());
				}
			}

            /// <summary>
            /// Serializes through the IKVM runtime helper so Java-style serialization state is
            /// written into info.
            /// </summary>
            [HideFromJava]
            [SecurityCritical]
            protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                ikvm.@internal.Serialization.writeObject(this, info);
            }
            /// <summary>
            /// Explicit interface implementation forwards to the virtual method so subclasses can
            /// override it.
            /// </summary>
            void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
            {
                GetObjectData(info, context);
            }
            /// <summary>
            /// Deserialization constructor that restores state through the matching IKVM read
            /// helper.
            /// </summary>
            [HideFromJava]
            protected ChangeEventListener(SerializationInfo info, StreamingContext context)
            {
                ikvm.@internal.Serialization.readObject(this, info);
            }
		}
	}
}
namespace com.soldetro.service.layout
{
	
	
	/// <summary>
	/// Defines the attributes of the layout service.
	/// The attributes include the name of the service, 
	/// a service description, and a serializer.
	/// </summary>
	/// <seealso cref="TSServiceName">
	/// </seealso>
	/// <seealso cref="TSSerializer">
	/// </seealso>
	/// <seealso cref="TSServiceDescriptionReader">
	/// </seealso>
	[Serializable]
	public class SynoFenServiceName:TSServiceName
	{
		
		/// <summary>
		/// Shared instance created last in the static initializer; it stays null if an earlier step
		/// there throws a mapped exception.
		/// </summary>
		[NonSerialized]
		public static TSServiceName TYPE;
		
		/// <summary>
		/// Serializer shared by all instances; getSerializer returns it.
		/// </summary>
		[NonSerialized]
		internal static TSSerializer Serializer;
		
		/// <summary>
		/// Description reader loaded from the bundled options.xml in the static initializer.
		/// </summary>
		internal static TSServiceDescriptionReader ServiceDescriptionReader;
		
		private const long serialVersionUID = 1L;
		
		public SynoFenServiceName()
		{
		}
		
		/// <summary>
		/// Returns a new reader on each call.
		/// </summary>
		public override TSConstraintXMLReader getConstraintReader()
		{
			return new com.soldetro.service.layout.xml.SynoFenConstraintXMLReader();
		}
		
		
		/// 
		/// <summary>Returns the serializer associated with this service name.
		/// SynoFenServiceName has a static serializer.
		/// </summary>
		/// <returns> a serializer associated with this service name.
		/// 
		/// </returns>
		/// <seealso cref="TSSerializer">
		/// </seealso>
		public override TSSerializer getSerializer()
		{
			return Serializer;
		}
		
		/// <returns> complete service description of the service which is of type
		/// {@link TSServiceDescriptionReader}.      
		/// </returns>
		public override TSServiceDescriptionReader getServiceDescription()
		{
			return ServiceDescriptionReader;
		}
		
		/// <returns> default name of the service. 
		/// 
		/// </returns>
		public override string getDefaultName()
		{
			return "layout";
		}
		
		/// <summary> Reads the layout constraint manager of the parent object
		/// from the given XML element, creating the constraint manager
		/// for a graph manager if it does not exist yet.
		/// </summary>
		public override void  readConstraintManager(org.w3c.dom.Element xMLElement, TSServiceInputDataXMLReader tsxr)
		{
			// The parent attribute is resolved to an object through the reader; an unknown id
			// throws TSObjectNotFoundException.
			string str = TSXMLUtilities.parseStringAttribute("parent", xMLElement);
			object obj = tsxr.getObject(str);
			if (obj == null)
			{
				throw new TSObjectNotFoundException(str);
			}
			SynoFenConstraintManager tslcm = (SynoFenConstraintManager) tsxr.getServiceInputData().getValue(obj, "all:all:graphManager:constraintManager");
			// A constraint manager is created and stored only for a graph manager parent; for
			// other parents without one, a null manager is handed to the XML reader.
			if (obj is TSDGraphManager && tslcm == null)
			{
				tslcm = new SynoFenConstraintManager();
				tslcm.setGraphManager((TSDGraphManager) obj);
				tsxr.getServiceInputData().setOption(obj, "all:all:graphManager:constraintManager", tslcm);
			}
			if (xMLElement != null)
			{
				TSConstraintManagerXMLReader tscmxr = new TSConstraintManagerXMLReader();
				tscmxr.setParent(tsxr);
				tscmxr.setConstraintReader(getConstraintReader());
				tscmxr.setConstraintManager(tslcm);
				tscmxr.processDOMElement(xMLElement);
			}
		}
		
		/// <summary>
		/// The type name chooses the format: point (1.5, 2) gives "1.5 2.0", and a size gives
		/// "width height". A point list gives "(1.0,2.0) (3.0,4.0)", while a null list gives null;
		/// other types go to the base class.
		/// </summary>
		public override string convertValueToString(string str, object obj1, TSXMLWriter tsxmlw)
		{
			string result = null;
			if ("TSPoint".Equals(str))
			{
				TSConstPoint tscp = (TSConstPoint) obj1;
                java.lang.StringBuilder sb = new java.lang.StringBuilder().append("").append(tscp.getX());
                sb.append(' ');
                result = sb.append(tscp.getY()).toString();
			}
			else if ("TSSize".Equals(str))
			{
				TSConstSize tscs = (TSConstSize) obj1;
                java.lang.StringBuilder sb = new java.lang.StringBuilder().append("").append(tscs.getWidth());
                sb.append(' ');
                result = sb.append(tscs.getHeight()).toString();
			}
			else if ("List<TSPoint>".Equals(str))
			{
				if (obj1 != null)
				{
					java.util.Iterator iterator = ((java.util.List) obj1).iterator();
					// Capacity of 32 characters per point is only an initial size; the buffer
					// grows as needed.
					java.lang.StringBuffer stringbuffer = new java.lang.StringBuffer(32 * ((java.util.List) obj1).size());
					while (iterator.hasNext())
					{
						TSConstPoint tscp = (TSConstPoint) iterator.next();
						stringbuffer.append('(');
						stringbuffer.append(tscp.getX());
						stringbuffer.append(',');
						stringbuffer.append(tscp.getY());
						stringbuffer.append(")");
						if (iterator.hasNext())
						{
							stringbuffer.append(' ');
						}
					}
					result = stringbuffer.toString();
				}
			}
			else
			{
				result = base.convertValueToString(str, obj1, tsxmlw);
			}
			return result;
		}
		
		/// <summary>
		/// Inverse of convertValueToString: point and size values split at the first space, so "1.5
		/// 2.0" gives 1.5 and 2.0; input without a space makes Substring throw.
		/// </summary>
		public override object convertStringToValue(string str1, string str2, TSXMLReader tsxmlr)
		{
			object obj;
			if ("TSPoint".Equals(str1))
			{
				double d = java.lang.Double.parseDouble(str2.Substring(0, str2.IndexOf(' ')));
				double d1 = java.lang.Double.parseDouble(str2.Substring(str2.IndexOf(' ') + 1));
				obj = new TSConstPoint(d, d1);
			}
			else if ("TSSize".Equals(str1))
			{
				double d = java.lang.Double.parseDouble(str2.Substring(0, str2.IndexOf(' ')));
				double d1 = java.lang.Double.parseDouble(str2.Substring(str2.IndexOf(' ') + 1));
				obj = new TSConstSize(d, d1);
			}
			else if ("List<TSPoint>".Equals(str1))
			{
				obj = new com.soldetro.common.NodeList();
				if (str2 != null)
				{
					// Space, parentheses and comma are all delimiters, so "(1.0,2.0) (3.0,4.0)"
					// yields tokens 1.0, 2.0, 3.0, 4.0 and two points.
					java.util.StringTokenizer stringtokenizer = new java.util.StringTokenizer(str2, " (),");
					int i = 0;
					// Holds the x coordinate until the matching y token arrives; an unpaired final
					// token adds no point, and a null string gives an empty list.
					double d = (double) 0.0;
					while (stringtokenizer.hasMoreTokens())
					{
						string s = stringtokenizer.nextToken();
						if (i == 0)
						{
							d = java.lang.Double.parseDouble(s);
							i = 1;
						}
						else
						{
							double d1 = java.lang.Double.parseDouble(s);
							((java.util.List) obj).add(new TSConstPoint(d, d1));
							i = 0;
						}
					}
				}
			}
			else
			{
				obj = base.convertStringToValue(str1, str2, tsxmlr);
			}
			return obj;
		}
		
		/// <summary>Returns the name of the service class associated with the
		/// service name.
		/// 
		/// </summary>
		/// <returns> the server class name.
		/// </returns>
		public override string getServiceClassName()
		{
			return "SynoFenService";
		}
		
		/// <returns> the server's full class name. 
		/// 
		/// </returns>
		public override string getServiceFullClassName()
		{
			return "com.soldetro.service.layout.server.SynoFenService";
		}
		
		/// <returns> a layout constraints XML writer. 
		/// 
		/// </returns>
		public override TSConstraintXMLWriter getConstraintWriter()
		{
			return new com.soldetro.service.layout.xml.SynoFenConstraintXMLWriter();
		}
		
		/// <returns> a layout enumeration table. 
		/// 
		/// </returns>
		public override TSMappingTable getEnumerationTable()
		{
			return com.soldetro.service.layout.xml.TSConstraintEnumerationTable.getTable();
		}
		
		/// <summary>
		/// A null resource stream is logged and still passed to the description reader.
		/// </summary>
		static SynoFenServiceName()
		{
			try
			{
				TSSystem.println("Inside Static Init for SynoFenServiceName", 3);
				SynoFenServiceName.Serializer = new SynoFenSerializer();
				TSSystem.println("Created SynoFenSerializer", 3);
				java.io.InputStream optionsStream = ikvm.@internal.ClassLiteral<SynoFenServiceName>.Value.getResourceAsStream("/com/soldetro/service/layout/options.xml");
				TSSystem.println("XML Input Stream is " + ((optionsStream == null) ? "Null":"Not Null"), 3);
				SynoFenServiceName.ServiceDescriptionReader = new TSServiceDescriptionReader(optionsStream);
				TSSystem.println("Created TSServiceDescriptionReader", 3);
				SynoFenServiceName.TYPE = new SynoFenServiceName();
				TSSystem.println("Created SynoFenServiceName", 3);
			}
			catch (System.Exception exception)
			{
				// Exceptions that map to java.lang.Exception are printed and swallowed, leaving
				// later statics unset; those that do not map are rethrown.
				java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				TSSystem.printException(e, 3);
			}
		}

        [HideFromJava]
        protected SynoFenServiceName(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		[System.Runtime.CompilerServices.SpecialName]
		public static void  ResetStatics()
		{
		}
	}
}
