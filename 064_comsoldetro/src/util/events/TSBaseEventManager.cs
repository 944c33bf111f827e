/*
 * Keeps a registry of event listeners keyed first by event class and then by event source, and
 * delivers events to them either at once or queued per listener for later merged delivery.
 * fireEvent checks the event's class and finds the source's listener list, or hands the event to
 * the first registered module that knows the class; FireToListeners then walks that list and each
 * TSChildEventSource parent, gathering listener failures into one TSGroupException. Vetoable
 * listeners sit at the front of each list and answer through fireVeto, while the others go through
 * fireNotification or, while coalescing is on, wait in coalescedEvents until fireCoalescedEvents
 * merges and sends them. Listener additions and removals made during a fire are queued and applied
 * when the outermost fireEvent finishes. Subclasses supply the three abstract hooks, and
 * registered modules are themselves managers reached through the same calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using com.soldetro.common;
using com.soldetro.util;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.util.events
{
	[Serializable]
	[Implements(new string[] { "java.io.Serializable" })]
	[SourceFile(null)]
	public abstract class TSBaseEventManager : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		// One shared instance is created lazily by GetCallerId and passed to the reflection calls
		// in getFullType.
		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}

		[Serializable]
		[SourceFile(null)]
		[Implements(new string[] { "java.io.Serializable" })]
		[InnerClass(null, Modifiers.Static)]
		internal class ListenerEntry : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
		{
			// Bit set of event types this listener wants; FireToListeners delivers only when this
			// ANDed with the event's getType() is non-zero. It is changed in place by addListener
			// (OR) and RemoveListeners (AND NOT).
			internal long EventMask;

			internal global::java.util.EventListener listener;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ListenerEntry(global::java.util.EventListener eventListener, long mask)
			{
				listener = eventListener;
				EventMask = mask;
			}

			public virtual global::java.util.EventListener GetListener()
			{
				return listener;
			}

			public virtual long GetMask()
			{
				return EventMask;
			}

			// Each serializable nested type and the manager itself route .NET serialization
			// through Serialization.writeObject, and back through Serialization.readObject in the
			// protected (SerializationInfo, StreamingContext) constructor.
			[HideFromJava]
			[SecurityCritical]
			protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				Serialization.writeObject(this, info);
			}

			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
			{
				GetObjectData(info, context);
			}

			[HideFromJava]
			protected ListenerEntry(SerializationInfo info, StreamingContext context)
			{
				Serialization.readObject(this, info);
			}
		}

		[Serializable]
		[SourceFile(null)]
		[Implements(new string[] { "java.io.Serializable" })]
		[InnerClass(null, Modifiers.Static)]
		internal class PendingListenerChange : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
		{
			internal global::java.util.List entries;

			internal ListenerEntry entry;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public PendingListenerChange(global::java.util.List list, ListenerEntry listenerEntry)
			{
				entries = list;
				entry = listenerEntry;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void AddToList()
			{
				// Keeps the same order rule as addListener: a vetoable listener goes to index 0 so
				// FireToListeners meets it first, and all others are appended.
				if (entry.GetListener() is TSVetoableChangeListener)
				{
					entries.add(0, entry);
				}
				else
				{
					entries.add(entry);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void RemoveFromList()
			{
				entries.remove(entry);
			}

			[HideFromJava]
			[SecurityCritical]
			protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				Serialization.writeObject(this, info);
			}

			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
			{
				GetObjectData(info, context);
			}

			[HideFromJava]
			protected PendingListenerChange(SerializationInfo info, StreamingContext context)
			{
				Serialization.readObject(this, info);
			}
		}

		// Sorts queued events so that events of the same class and type end up next to each other,
		// which lets fireCoalescedEvents merge neighbouring runs.
		[Serializable]
		[SourceFile(null)]
		[Implements(new string[] { "java.io.Serializable", "java.util.Comparator" })]
		[InnerClass(null, Modifiers.Static)]
		internal class EventOrderComparer : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable, global::java.util.Comparator
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public EventOrderComparer()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int compare(object first, object second)
			{
				TSEvent firstEvent = (TSEvent)first;
				TSEvent secondEvent = (TSEvent)second;
				global::java.lang.Class firstClass = global::java.lang.Object.instancehelper_getClass(firstEvent);
				global::java.lang.Class secondClass = global::java.lang.Object.instancehelper_getClass(secondEvent);
				// Same runtime class and same type compare equal. Same class orders by type
				// ascending, so types 4 and 1 give 1 before 4; different classes order by the
				// classes' hash codes.
				if (firstEvent.getType() == secondEvent.getType() && global::java.lang.Object.instancehelper_equals(firstClass, secondClass))
				{
					return 0;
				}
				if (global::java.lang.Object.instancehelper_equals(firstClass, secondClass))
				{
					if (firstEvent.getType() < secondEvent.getType())
					{
						return -1;
					}
					return 1;
				}
				if (global::java.lang.Object.instancehelper_hashCode(firstClass) < global::java.lang.Object.instancehelper_hashCode(secondClass))
				{
					return -1;
				}
				return 1;
			}

			[HideFromJava]
			bool global::java.util.Comparator.equals(object other)
			{
				return global::java.lang.Object.instancehelper_equals(this, other);
			}

			[HideFromJava]
			[SecurityCritical]
			protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				Serialization.writeObject(this, info);
			}

			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
			{
				GetObjectData(info, context);
			}

			[HideFromJava]
			protected EventOrderComparer(SerializationInfo info, StreamingContext context)
			{
				Serialization.readObject(this, info);
			}
		}

		// Event Class mapped to a map of source object to its list of ListenerEntry; a class
		// present here is registered on this manager itself rather than on a module.
		private global::java.util.Map listenerMaps;

		// Value stamped onto each event through SetContext just before it reaches a listener.
		private int context;

		// Starts false, so a new manager delivers nothing until setFireEvents(true);
		// fireVetoableEvents and coalesce likewise start false.
		private bool fireEvents;

		private bool fireVetoableEvents;

		private bool coalesce;

		private bool coalescingPermanentlyDisabled;

		private bool coalescingPreservesOrder;

		private global::java.util.Map coalescedEvents;

		private global::java.util.Comparator eventComparator;

		// True while no fireEvent call is in progress on this manager; while false, listener-list
		// changes go to the pending lists instead of the live lists.
		private bool idle;

		private global::java.util.List pendingRemovals;

		private global::java.util.List pendingAdditions;

		// Module name mapped to a module; the rest of the class casts each value to
		// TSBaseEventManager, so every registered module must be one.
		private global::java.util.Map modules;

		private bool firingCoalescedEvents;

		// Listener to queued-event map that collects events queued while fireCoalescedEvents is
		// running, so the map being iterated is never changed under it.
		private global::java.util.Map nextCoalescedEvents;

		// Excluded from serialization, so readObject must create a new one after deserialization.
		[NonSerialized]
		protected internal object syncLock;

		private const int InitialMapCapacity = 25;

		[SpecialName]
		private static CallerID callerId;

		protected internal abstract void fireNotification(global::java.util.EventListener el, TSEvent tse);

		protected internal abstract bool fireVeto(TSVetoableChangeListener tsvcl, TSEvent tse);

		protected internal abstract void registerDefaultEventClasses();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool fireEvent(TSEvent tse)
		{
			return fireEvent(tse, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool fireEvent(TSEvent tse, bool b)
		{
			// With firing off, or a vetoable fire requested while vetoable firing is off, nothing
			// is delivered and true is returned, which a caller reads as no veto.
			if (!isFiringEvents() || (b && !isFiringVetoableEvents()))
			{
				return true;
			}
			bool result = true;
			// Only the call that finds the manager idle is the outermost one; nested fires started
			// from listeners see idle false and leave the pending lists for this call to apply.
			bool wasIdle = IsIdle();
			idle = false;
			try
			{
			if (!IsEventClassRegistered(global::java.lang.Object.instancehelper_getClass(tse)))
			{
				// An event whose class is unknown both here and in every module is rejected before
				// any listener runs.
				throw new global::java.lang.IllegalArgumentException("Invalid event fired");
			}
			global::java.util.Map sourceMap = (global::java.util.Map)listenerMaps.get(global::java.lang.Object.instancehelper_getClass(tse));
			// No source map here means the class was found only in a module, so the first module
			// reporting it registered fires the event and supplies the result.
			if (sourceMap == null)
			{
				global::java.util.Iterator iterator = modules.values().iterator();
				while (iterator.hasNext())
				{
					TSBaseEventManager module = (TSBaseEventManager)iterator.next();
					if (module.IsEventClassRegistered(global::java.lang.Object.instancehelper_getClass(tse)))
					{
						result = module.fireEvent(tse, b);
						break;
					}
				}
			}
			else if (!tse.isGroupEvent())
			{
				// A group event whose class is registered on this manager is not dispatched here,
				// and the result stays true.
				result = FireToListeners(tse.getSource(), tse, sourceMap, b);
			}
			}
			finally
			{
			// Runs even when a listener throws, so idle is restored and deferred changes are
			// applied; additions go in before removals, so an entry added and removed in the same
			// fire ends up removed.
			if (wasIdle)
			{
				lock (syncLock)
				{
					idle = true;
					if (!pendingAdditions.isEmpty())
					{
						global::java.util.Iterator iterator = pendingAdditions.iterator();
						while (iterator.hasNext())
						{
							((PendingListenerChange)iterator.next()).AddToList();
						}
						pendingAdditions.clear();
					}
					if (!pendingRemovals.isEmpty())
					{
						global::java.util.Iterator iterator = pendingRemovals.iterator();
						while (iterator.hasNext())
						{
							((PendingListenerChange)iterator.next()).RemoveFromList();
						}
						pendingRemovals.clear();
					}
				}
			}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSEventModule getModule(string str)
		{
			return (TSEventModule)modules.get(str);
		}

		public virtual bool isCoalesce()
		{
			// Permanent disabling overrides the coalesce flag, so queuing in Notify stops even if
			// coalesce is still true.
			return coalesce && !coalescingPermanentlyDisabled;
		}

		public virtual bool isFiringEvents()
		{
			return fireEvents;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCoalesce(bool b)
		{
			// Switching off flushes the queue at once through fireCoalescedEvents; if that throws
			// a TSGroupException, the modules below are not updated.
			if (!coalescingPermanentlyDisabled && b != coalesce)
			{
				if (!b)
				{
					coalesce = false;
					fireCoalescedEvents();
				}
				else
				{
					coalesce = true;
				}
			}
			// Modules receive b whether or not this manager's own flag changed, including when
			// coalescing is permanently disabled here.
			global::java.util.Iterator iterator = modules.values().iterator();
			while (iterator.hasNext())
			{
				TSBaseEventManager module = (TSBaseEventManager)iterator.next();
				module.setCoalesce(b);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setFireEvents(bool b)
		{
			lock (syncLock)
			{
				// The message is printed only on an actual change, so repeated calls with the same
				// value stay silent.
				if (fireEvents != b)
				{
					fireEvents = b;
					if (!fireEvents)
					{
						TSSystem.println("Turning off events ", 3);
					}
					else
					{
						TSSystem.println("Turning on events ", 3);
					}
				}
			}
		}

		internal virtual bool IsIdle()
		{
			return idle;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsEventClassRegistered(global::java.lang.Class eventClass)
		{
			// A null class is never found in this manager's own map but is still offered to the
			// modules. The lookup recurses through nested modules and stops at the first that
			// reports the class.
			bool registered = false;
			if (eventClass != null)
			{
				registered = listenerMaps.get(eventClass) != null;
			}
			if (!registered && !modules.isEmpty())
			{
				global::java.util.Iterator iterator = modules.values().iterator();
				while (iterator.hasNext() && !registered)
				{
					TSBaseEventManager module = (TSBaseEventManager)iterator.next();
					if (module.IsEventClassRegistered(eventClass))
					{
						registered = true;
					}
				}
			}
			return registered;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool FireToListeners(object source, TSEvent tse, global::java.util.Map sourceMap, bool vetoable)
		{
			// The value for a source is its ListenerEntry list; a missing or empty list skips
			// straight to the parent source.
			object value = sourceMap.get(source);
			bool result = true;
			TSGroupException groupException = null;
			if (value is global::java.util.List && !((global::java.util.List)value).isEmpty())
			{
				global::java.util.List entries = (global::java.util.List)value;
				global::java.util.Iterator iterator = entries.iterator();
				while (iterator.hasNext())
				{
					ListenerEntry entry = (ListenerEntry)iterator.next();
					if ((entry.GetMask() & tse.getType()) != 0L)
					{
						// The context is set again for each matching listener, so a listener that
						// changes it does not affect the next one.
						tse.SetContext(getContext());
						System.Exception failure = null;
						// In a vetoable pass only vetoable listeners are asked. The loop ends at
						// the first mask-matching entry that does not throw, and since the
						// vetoable listener is kept at index 0, its fireVeto answer becomes the
						// result.
						if (vetoable)
						{
							try
							{
								if (entry.GetListener() is TSVetoableChangeListener)
								{
									result = Notify(entry.GetListener(), tse);
								}
							}
							catch (System.Exception ex)
							{
								failure = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
							}
							if (failure == null)
							{
								break;
							}
						}
						else
						{
							try
							{
								// Vetoable listeners are skipped here. Notify returns true for
								// every other listener, so result stays true in this pass and each
								// matching listener is notified.
								if (!(entry.GetListener() is TSVetoableChangeListener))
								{
									result = result && Notify(entry.GetListener(), tse);
								}
							}
							catch (System.Exception ex)
							{
								failure = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
							}
						}
						// Failures are collected rather than rethrown, so every matching listener
						// is still tried before the combined exception is thrown at the end.
						if (failure != null)
						{
							if (groupException == null)
							{
								groupException = new TSGroupException(failure);
							}
							else
							{
								groupException.addAdditionalException(failure);
							}
						}
					}
				}
			}
			// The same event and source map are then offered to each ancestor in turn through
			// recursion. In a vetoable pass, a false result from this level skips the parents
			// entirely.
			if (source is TSChildEventSource)
			{
				object parentEventSource = ((TSChildEventSource)source).getParentEventSource();
				if (parentEventSource != null)
				{
					try
					{
						result = result && FireToListeners(parentEventSource, tse, sourceMap, vetoable);
					}
					catch (TSGroupException ex)
					{
						// A TSGroupException from the parent chain is merged with this level's
						// failures, so the caller gets one exception covering every level.
						if (groupException == null)
						{
							groupException = ex;
						}
						else
						{
							groupException.addGroupException(ex);
						}
					}
					catch (System.Exception ex)
					{
						System.Exception failure = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
						if (groupException == null)
						{
							groupException = new TSGroupException(failure);
						}
						else
						{
							groupException.addAdditionalException(failure);
						}
					}
				}
			}
			if (groupException != null)
			{
				throw groupException;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::java.util.List GetListeners(object source, global::java.lang.Class eventClass, bool vetoable, long mask)
		{
			global::java.util.List listeners = new ObjectLinkedList();
			if (eventClass != null && source != null)
			{
				if (!IsEventClassRegistered(eventClass))
				{
					throw new global::java.lang.IllegalArgumentException("Unknown event class");
				}
				global::java.util.Map sourceMap = (global::java.util.Map)listenerMaps.get(eventClass);
				if (sourceMap == null)
				{
					// Every module that has the class is asked, and each answer replaces the
					// previous one, so the list from the last such module in iteration order is
					// returned.
					global::java.util.Iterator iterator = modules.values().iterator();
					while (iterator.hasNext())
					{
						TSBaseEventManager module = (TSBaseEventManager)iterator.next();
						if (module.IsEventClassRegistered(eventClass))
						{
							listeners = module.GetListeners(source, eventClass, vetoable, mask);
						}
					}
				}
				else
				{
					object value = sourceMap.get(source);
					if (value != null)
					{
						global::java.util.List entries = (global::java.util.List)value;
						global::java.util.Iterator iterator = entries.iterator();
						while (iterator.hasNext())
						{
							ListenerEntry entry = (ListenerEntry)iterator.next();
							if ((entry.GetMask() & mask) != 0L)
							{
								if (entry.GetListener() is TSVetoableChangeListener)
								{
									if (vetoable)
									{
										listeners.add(entry.GetListener());
									}
								}
								else if (!vetoable)
								{
									listeners.add(entry.GetListener());
								}
							}
						}
					}
				}
			}
			return listeners;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveListeners(object source, bool removeAll, global::java.util.EventListener el, long mask, global::java.lang.Class eventClass)
		{
			lock (syncLock)
			{
				if (eventClass != null && source != null)
				{
					if (!IsEventClassRegistered(eventClass))
					{
						throw new global::java.lang.IllegalArgumentException("Unknown event class");
					}
					global::java.util.Map sourceMap = (global::java.util.Map)listenerMaps.get(eventClass);
					if (sourceMap == null)
					{
						global::java.util.Iterator iterator = modules.values().iterator();
						while (iterator.hasNext())
						{
							TSBaseEventManager module = (TSBaseEventManager)iterator.next();
							module.RemoveListeners(source, removeAll, el, mask, eventClass);
						}
					}
					else
					{
						object value = sourceMap.get(source);
						if (value != null)
						{
							global::java.util.List entries = (global::java.util.List)value;
							global::java.util.Iterator iterator = entries.iterator();
							while (iterator.hasNext())
							{
								ListenerEntry entry = (ListenerEntry)iterator.next();
								if (removeAll || entry.GetListener() == el)
								{
									// Only the given bits are cleared. For example, mask 6 minus 2
									// leaves 4 and the entry stays; removing 4 next leaves 0 and
									// the entry goes. A mask of -1 clears every bit.
									entry.EventMask = entry.GetMask() & ~mask;
									if (entry.GetMask() == 0L)
									{
										// The entry is dropped at once when idle, and otherwise
										// queued for fireEvent to remove, so a list being walked
										// by FireToListeners is not changed.
										if (IsIdle())
										{
											iterator.remove();
										}
										else
										{
											pendingRemovals.add(new PendingListenerChange(entries, entry));
										}
									}
									if (!removeAll)
									{
										break;
									}
								}
							}
							// The source's key is dropped once its list is empty; a deferred
							// removal leaves the entry in the list, so the key stays until a later
							// call finds the list empty.
							if (entries.size() == 0)
							{
								sourceMap.remove(source);
							}
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool Notify(global::java.util.EventListener el, TSEvent tse)
		{
			if (el is TSVetoableChangeListener)
			{
				return fireVeto((TSVetoableChangeListener)el, tse);
			}
			if (!isCoalesce())
			{
				fireNotification(el, tse);
			}
			else
			{
				QueueCoalescedEvent(el, tse);
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addListener(object obj, global::java.util.EventListener el, long l, global::java.lang.Class c)
		{
			lock (syncLock)
			{
				if (c != null)
				{
					if (!IsEventClassRegistered(c))
					{
						throw new global::java.lang.IllegalArgumentException("Unknown event class");
					}
					global::java.util.Map sourceMap = (global::java.util.Map)listenerMaps.get(c);
					// When the class belongs only to modules, the call is passed to every module.
					if (sourceMap == null)
					{
						global::java.util.Iterator iterator = modules.values().iterator();
						while (iterator.hasNext())
						{
							TSBaseEventManager module = (TSBaseEventManager)iterator.next();
							module.addListener(obj, el, l, c);
						}
					}
					else
					{
						object value = sourceMap.get(obj);
						if (value != null)
						{
							global::java.util.List entries = (global::java.util.List)value;
							global::java.util.Iterator iterator = entries.iterator();
							bool found = false;
							while (iterator.hasNext())
							{
								ListenerEntry entry = (ListenerEntry)iterator.next();
								if (entry.GetListener() == el)
								{
									entry.EventMask = entry.GetMask() | l;
									found = true;
									break;
								}
							}
							if (!found)
							{
								ListenerEntry newEntry;
								if (el is TSVetoableChangeListener)
								{
									// Each source may hold at most one vetoable listener, found by
									// checking whether index 0 already holds one; it is inserted
									// at index 0 so fire order reaches it first.
									if (!entries.isEmpty() && ((ListenerEntry)entries.get(0)).GetListener() is TSVetoableChangeListener)
									{
										throw new global::java.lang.IllegalArgumentException("Too many vetoable listeners");
									}
									newEntry = new ListenerEntry(el, l);
									// As in RemoveListeners, the live list is changed only when
									// idle; otherwise the change waits in pendingAdditions until
									// the outermost fireEvent ends.
									if (IsIdle())
									{
										entries.add(0, newEntry);
									}
									else
									{
										pendingAdditions.add(new PendingListenerChange(entries, newEntry));
									}
								}
								else
								{
									newEntry = new ListenerEntry(el, l);
									if (IsIdle())
									{
										entries.add(newEntry);
									}
									else
									{
										pendingAdditions.add(new PendingListenerChange(entries, newEntry));
									}
								}
							}
						}
						else
						{
							// The first listener for a source creates its list and is added
							// directly, even during a fire.
							global::java.util.List newEntries = new ObjectLinkedList();
							sourceMap.put(obj, newEntries);
							newEntries.add(new ListenerEntry(el, l));
						}
					}
				}
			}
		}

		private bool GetDefaultCoalescingPreservesOrder()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void QueueCoalescedEvent(global::java.util.EventListener el, TSEvent tse)
		{
			// Events arriving while fireCoalescedEvents runs go to the next map, which that method
			// swaps in and fires after the current round.
			global::java.util.Map queue = ((!firingCoalescedEvents) ? coalescedEvents : nextCoalescedEvents);
			global::java.util.List events = (global::java.util.List)queue.get(el);
			if (events == null)
			{
				events = new ObjectLinkedList();
				queue.put(el, events);
			}
			// Events are kept per listener in arrival order; what is stored is the value returned
			// by clone(), not tse itself.
			events.add(tse.clone());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FireCoalescedEvent(global::java.util.EventListener el, TSEvent tse)
		{
			// fireCoalescedEvents passes null on the first step of each listener's loop, which is
			// ignored here.
			if (tse != null)
			{
				if (tse.isGroupEvent())
				{
					global::java.util.List dataList = ((TSGroupEventData)tse.getData()).getDataList();
					// A merged run of one event has its lone data item restored, so a single event
					// reaches the listener with its own data instead of a one-item group.
					if (dataList.size() == 1)
					{
						tse.SetData((TSEventData)dataList.get(0));
					}
				}
				fireNotification(el, tse);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void fireCoalescedEvents()
		{
			// The flag blocks reentry: a listener that calls this method during delivery returns
			// at once, and events it queues land in nextCoalescedEvents.
			if (!firingCoalescedEvents)
			{
				firingCoalescedEvents = true;
				global::java.util.Iterator iterator = coalescedEvents.entrySet().iterator();
				TSGroupException groupException = null;
				while (iterator.hasNext())
				{
					TSEvent current = null;
					global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
					global::java.util.EventListener listener = (global::java.util.EventListener)entry.getKey();
					global::java.util.List events = (global::java.util.List)entry.getValue();
					// With preserved order off, sorting puts all events of one class and type
					// together, so each such group is delivered once. With it on, only adjacent
					// runs merge: A, B, A gives three notifications.
					if (!isCoalescingPreservesOrder())
					{
						TSSort.sort(events, eventComparator);
					}
					global::java.util.Iterator eventIterator = events.iterator();
					while (eventIterator.hasNext())
					{
						TSEvent next = (TSEvent)eventIterator.next();
						// A next event matching the current run's class and type only has its data
						// appended to the run's TSGroupEventData and is not delivered by itself.
						if (current != null && global::java.lang.Object.instancehelper_equals(global::java.lang.Object.instancehelper_getClass(current), global::java.lang.Object.instancehelper_getClass(next)) && current.getType() == next.getType())
						{
							((TSGroupEventData)current.getData()).addData(next.getData());
							continue;
						}
						try
						{
							// A run has ended, so the previous run is delivered; on the first pass
							// current is null and nothing happens.
							FireCoalescedEvent(listener, current);
						}
						catch (System.Exception ex)
						{
							System.Exception failure = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
							if (groupException == null)
							{
								groupException = new TSGroupException(failure);
							}
							else
							{
								groupException.addAdditionalException(failure);
							}
						}
						// The next event starts a new run: its own object is reused and its data
						// is replaced by a new group holding the original data. For events A(d1),
						// A(d2), B(d3), A gets group [d1, d2] and B is sent with d3.
						current = next;
						TSGroupEventData groupData = new TSGroupEventData();
						TSEventData data = next.getData();
						current.SetData(groupData);
						groupData.addData(data);
					}
					try
					{
						// Delivers the final run of this listener, which the loop above never
						// reaches.
						FireCoalescedEvent(listener, current);
					}
					catch (System.Exception ex)
					{
						System.Exception failure = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
						if (groupException == null)
						{
							groupException = new TSGroupException(failure);
						}
						else
						{
							groupException.addAdditionalException(failure);
						}
					}
				}
				// The flag is cleared before the swap so that the recursive call below can run;
				// events queued during this round become the next round.
				firingCoalescedEvents = false;
				coalescedEvents.clear();
				coalescedEvents = nextCoalescedEvents;
				nextCoalescedEvents = new SerializableHashtable(InitialMapCapacity);
				if (!coalescedEvents.isEmpty())
				{
					try
					{
						// Rounds repeat until a round queues nothing new, and a TSGroupException
						// from later rounds is merged into this round's failures.
						fireCoalescedEvents();
					}
					catch (TSGroupException ex)
					{
						if (groupException == null)
						{
							groupException = ex;
						}
						else
						{
							groupException.addGroupException(ex);
						}
					}
				}
				if (groupException != null)
				{
					throw groupException;
				}
			}
		}

		public virtual int getContext()
		{
			return context;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getFullType(global::java.lang.Class c, long l)
		{
			string text = "";
			try
			{
				// These TSSystem.useReflection calls and the checkReflection call on c's name come
				// before any field of c is read through reflection.
				TSSystem.useReflection("com.soldetro.util.event.TSEvent");
				TSSystem.useReflection("com.soldetro.drawing.complexity.event.TSComplexityChangeEvent");
				TSSystem.useReflection("com.soldetro.drawing.event.TSDrawingChangeEvent");
				TSSystem.useReflection("com.soldetro.graph.event.PrinoVanChangeEvent");
				TSSystem.useReflection("com.soldetro.graphicaldrawing.event.TSEModeChangeEvent");
				TSSystem.useReflection("com.soldetro.graphicaldrawing.event.TSEPropertyChangeEvent");
				TSSystem.useReflection("com.soldetro.graphicaldrawing.event.TSESelectionChangeEvent");
				TSSystem.useReflection("com.soldetro.graphicaldrawing.event.TSEViewportChangeEvent");
				TSSystem.useReflection("com.soldetro.service.event.TSConstraintChangeEvent");
				TSSystem.useReflection("com.soldetro.service.event.TSServiceInputChangeEvent");
				TSSystem.useReflection("com.soldetro.util.event.TSPreferenceChangeEvent");
				TSSystem.checkReflection(c.getName());
				global::java.lang.reflect.Field[] fields = c.getFields(GetCallerId());
				for (int index = 0; index < fields.Length; index++)
				{
					global::java.lang.reflect.Field field = fields[index];
					long value = field.getLong(null, GetCallerId());
					if (value == l)
					{
						text = global::java.lang.String.instancehelper_replace(field.getName(), '_', ' ');
						break;
					}
					// value & (value - 1) is zero only for zero or a power of two; zero is then
					// excluded because l & 0 is never non-zero.
					if ((value & (value - 1L)) == 0L && (l & value) != 0L)
					{
						text = text + global::java.lang.String.instancehelper_replace(field.getName(), '_', ' ') + ", ";
					}
				}
				if (global::java.lang.String.instancehelper_endsWith(text, ", "))
				{
					text = global::java.lang.String.instancehelper_substring(text, 0, global::java.lang.String.instancehelper_length(text) - 2);
				}
			}
			catch (System.Exception ex)
			{
				// A Java exception ends the scan and returns the text built so far; other
				// exceptions are rethrown.
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual long getTypeForListener(object obj, global::java.util.EventListener el, global::java.lang.Class c)
		{
			if (c != null && obj != null)
			{
				if (!IsEventClassRegistered(c))
				{
					throw new global::java.lang.IllegalArgumentException("Unknown event class");
				}
				global::java.util.Map sourceMap = (global::java.util.Map)listenerMaps.get(c);
				if (sourceMap == null)
				{
					global::java.util.Iterator iterator = modules.values().iterator();
					while (iterator.hasNext())
					{
						TSBaseEventManager module = (TSBaseEventManager)iterator.next();
						if (module.IsEventClassRegistered(c))
						{
							return module.getTypeForListener(obj, el, c);
						}
					}
				}
				else
				{
					object value = sourceMap.get(obj);
					if (value != null)
					{
						global::java.util.List entries = (global::java.util.List)value;
						global::java.util.Iterator iterator = entries.iterator();
						while (iterator.hasNext())
						{
							ListenerEntry entry = (ListenerEntry)iterator.next();
							if (entry.GetListener() == el)
							{
								return entry.GetMask();
							}
						}
					}
				}
			}
			return -1L;
		}

		public virtual bool isCoalescingPreservesOrder()
		{
			return coalescingPreservesOrder;
		}

		public virtual bool isFiringVetoableEvents()
		{
			return fireVetoableEvents;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeAllListeners(global::java.lang.Class c)
		{
			lock (syncLock)
			{
				if (c != null)
				{
					if (!IsEventClassRegistered(c))
					{
						throw new global::java.lang.IllegalArgumentException("Unknown event class");
					}
					global::java.util.Map sourceMap = (global::java.util.Map)listenerMaps.get(c);
					if (sourceMap == null)
					{
						global::java.util.Iterator iterator = modules.values().iterator();
						while (iterator.hasNext())
						{
							TSBaseEventManager module = (TSBaseEventManager)iterator.next();
							module.removeAllListeners(c);
						}
					}
					else
					{
						sourceMap.clear();
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeAllListeners(object obj)
		{
			global::java.util.Iterator iterator = listenerMaps.keySet().iterator();
			while (iterator.hasNext())
			{
				global::java.lang.Class eventClass = (global::java.lang.Class)iterator.next();
				removeAllListeners(obj, -1L, eventClass);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeAllListeners(object obj, long l, global::java.lang.Class c)
		{
			RemoveListeners(obj, true, null, l, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeListener(global::java.util.EventListener el)
		{
			global::java.util.Iterator classIterator = listenerMaps.entrySet().iterator();
			while (classIterator.hasNext())
			{
				global::java.util.Map.Entry classEntry = (global::java.util.Map.Entry)classIterator.next();
				global::java.util.Map sourceMap = (global::java.util.Map)classEntry.getValue();
				global::java.util.Iterator sourceIterator = sourceMap.entrySet().iterator();
				while (sourceIterator.hasNext())
				{
					global::java.util.Map.Entry sourceEntry = (global::java.util.Map.Entry)sourceIterator.next();
					global::java.util.List entries = (global::java.util.List)sourceEntry.getValue();
					global::java.util.Iterator entryIterator = entries.iterator();
					while (entryIterator.hasNext())
					{
						ListenerEntry entry = (ListenerEntry)entryIterator.next();
						if (el == entry.GetListener())
						{
							if (IsIdle())
							{
								entryIterator.remove();
								break;
							}
							pendingRemovals.add(new PendingListenerChange(entries, entry));
							break;
						}
					}
				}
			}
			global::java.util.Iterator moduleIterator = modules.values().iterator();
			while (moduleIterator.hasNext())
			{
				TSBaseEventManager module = (TSBaseEventManager)moduleIterator.next();
				module.removeListener(el);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSBaseEventManager()
		{
			syncLock = new global::java.lang.Object();
			context = 0;
			pendingRemovals = new ObjectLinkedList();
			pendingAdditions = new ObjectLinkedList();
			listenerMaps = new SerializableHashtable();
			modules = new SerializableHashtable();
			idle = true;
			coalescedEvents = new SerializableHashtable(InitialMapCapacity);
			nextCoalescedEvents = new SerializableHashtable(InitialMapCapacity);
			coalescingPreservesOrder = GetDefaultCoalescingPreservesOrder();
			eventComparator = new EventOrderComparer();
			registerDefaultEventClasses();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void registerEventClass(global::java.lang.Class c)
		{
			// A class already known here or in any module is left alone, so existing listeners are
			// not wiped out by a repeat registration.
			if (c != null && !IsEventClassRegistered(c))
			{
				listenerMaps.put(c, new SerializableHashtable(InitialMapCapacity));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void registerModule(string str, TSEventModule tsem)
		{
			// A module under the same name is replaced; the module is told of this manager only
			// after it is stored.
			modules.put(str, tsem);
			tsem.moduleRegistered(this);
		}

		public virtual void registerDiscardableEventSource(object obj)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeListener(object obj, global::java.util.EventListener el, long l, global::java.lang.Class c)
		{
			RemoveListeners(obj, false, el, l, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.util.List getAllListeners(object obj, global::java.lang.Class c, bool b)
		{
			return GetListeners(obj, c, b, -1L);
		}

		public virtual void setContext(int i)
		{
			context = i;
		}

		public virtual void setFireVetoableEvents(bool b)
		{
			fireVetoableEvents = b;
		}

		public virtual void setCoalescingPreservesOrder(bool b)
		{
			coalescingPreservesOrder = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCoalescingPermanentlyDisabled(bool b)
		{
			// Coalescing is switched off first while the flag is still false, so setCoalesce
			// actually flushes the queued events; after the flag is set, setCoalesce ignores
			// requests and isCoalesce reports false.
			if (coalesce && b)
			{
				setCoalesce(false);
			}
			coalescingPermanentlyDisabled = b;
		}

		public virtual bool isCoalescingDisabled()
		{
			return coalescingPermanentlyDisabled;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getFullType(TSEvent tse)
		{
			return getFullType(global::java.lang.Object.instancehelper_getClass(tse), tse.getType());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Classes with no sources are skipped; each source's listeners are listed with their
			// masks turned into field names by getFullType.
			string text = base.toString() + '\n';
			global::java.util.Iterator iterator = listenerMaps.keySet().iterator();
			while (iterator.hasNext())
			{
				global::java.lang.Class clazz = (global::java.lang.Class)iterator.next();
				global::java.util.Map map = (global::java.util.Map)listenerMaps.get(clazz);
				if (map.isEmpty())
				{
					continue;
				}
				text = text + "_______________________________________________________________________\n\n";
				text = text + "Listeners of class " + clazz.getName() + ":\n\n";
				global::java.util.Iterator iterator2 = map.entrySet().iterator();
				while (iterator2.hasNext())
				{
					global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator2.next();
					text = text + "Listeners for event source " + entry.getKey() + ":\n\n";
					global::java.util.List list = (global::java.util.List)entry.getValue();
					global::java.util.Iterator iterator3 = list.iterator();
					while (iterator3.hasNext())
					{
						ListenerEntry listenerEntry = (ListenerEntry)iterator3.next();
						text = text + listenerEntry.GetListener() + ": " + getFullType(clazz, listenerEntry.GetMask()) + "\n\n";
					}
				}
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void eventSourceDiscarded(object obj)
		{
			// Every listener for obj, in every class of this manager, is removed.
			removeAllListeners(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException", "java.lang.ClassNotFoundException" })]
		private void readObject(global::java.io.ObjectInputStream stream)
		{
			stream.defaultReadObject();
			// syncLock is not serialized, so without this the lock statements in addListener and
			// the removal methods would get a null and throw after deserialization.
			syncLock = new global::java.lang.Object();
		}

		[SpecialName]
		private static CallerID GetCallerId()
		{
			// Created on first use and then shared by every getFullType call.
			if (callerId == null)
			{
				callerId = new CallerIdImpl();
			}
			return callerId;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected TSBaseEventManager(SerializationInfo info, StreamingContext context)
			: base()
		{
			Serialization.readObject(this, info);
		}
	}
}
