/*
 * Keeps an ordered list of constraints and informs them as nodes are inserted, removed or
 * discarded from the graph. It listens for graph changes itself. A group event is unpacked into
 * its data items, and each item's type selects the insert, remove or discard pass. That pass walks
 * the list and calls the handler of the first node-list interface each constraint implements.
 * Adding or removing a constraint links or unlinks it to this manager and, when the subclass
 * supplies an event manager, fires a constraint change event. copy, sortByPriority and
 * setFulfilled act on the whole list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using System.Runtime.Serialization;
using System.Security;

using IKVM.Attributes;
using ikvm.@internal;
using ikvm.runtime;

using java.io;
using java.lang;
using java.util;

using com.soldetro.util;
using com.soldetro.graph;
using com.soldetro.graph.events;
using com.soldetro.util.events;

using com.soldetro.service.events;
using com.soldetro.common;

namespace com.soldetro.service
{    
    [Serializable]
    [IKVM.Attributes.ImplementsAttribute(new string[] { "com.soldetro.graph.events.PrinoVanChangeListener", "java.io.Serializable" })]
    public abstract class TSConstraintManager : java.lang.Object, java.io.Serializable.__Interface, ISerializable, EventListener, TSBaseGraphChangeListener, PrinoVanChangeListener
    {
        // Supplied by subclasses; when it returns null, adding and removing constraints fires no
        // events.
        public abstract TSEventManager getEventManager();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addConstraint(TSConstraint tsc)
        {
            // The constraint is added before the event fires, so listeners already see it in
            // getConstraints.
            this.constraints.add(tsc);
            tsc.setConstraintManager(this);
            if (this.getEventManager() != null)
            {
                TSEventManager eventManager = this.getEventManager();
                TSConstraintChangeEvent.EnsureInitialized();
                // Type 1 is CONSTRAINT_INSERTED; the data carries the constraint, null and the
                // constraint again, whereas removal passes the constraint, the constraint and
                // null.
                eventManager.fireEvent(new TSConstraintChangeEvent(1L, new TSConstraintChangeEventData(tsc, null, tsc)));
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void clear()
        {
            // Only empties the list: no events fire and the dropped constraints keep their manager
            // reference, unlike with removeConstraint.
            this.constraints.clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void discardNode(TSNode tsn)
        {
            Iterator iterator = this.constraints.iterator();
            while (iterator.hasNext())
            {
                TSConstraint constraint = (TSConstraint)iterator.next();
                // The checks run in this order and stop at the first match, so a constraint
                // implementing several of these interfaces gets only the first matching handler,
                // and a constraint implementing none is skipped.
                if (constraint is TSHasNodeListConstraint)
                {
                    TSHasNodeListConstraint nodeListConstraint = (TSHasNodeListConstraint)constraint;
                    nodeListConstraint.onNodeDiscarded(tsn);
                }
                else if (constraint is TSHasTwoNodeListsConstraint)
                {
                    TSHasTwoNodeListsConstraint twoNodeListsConstraint = (TSHasTwoNodeListsConstraint)constraint;
                    twoNodeListsConstraint.onNodeDiscarded(tsn);
                }
                else if (constraint is TSHasSingleNodeConstraint)
                {
                    TSHasSingleNodeConstraint singleNodeConstraint = (TSHasSingleNodeConstraint)constraint;
                    singleNodeConstraint.onNodeDiscarded(tsn);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.List getConstraints()
        {
            // Wrapped with CollectionUtil.AsUnmodifiable; changes belong in addConstraint and
            // removeConstraint, which also fire events and set the manager links.
            return CollectionUtil.AsUnmodifiable(this.constraints);
        }
    
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void graphChanged(PrinoVanChangeEventData tsgced)
        {
            // Types 2, 16 and 128 select insert, remove and discard; every other type is ignored.
            // For these three types the source must be a TSNode, or the cast throws.
            if (tsgced.getType() == 2L)
            {
                this.insertNode((TSNode)tsgced.getSource());
            }
            else if (tsgced.getType() == 16L)
            {
                this.removeNode((TSNode)tsgced.getSource());
            }
            else if (tsgced.getType() == 128L)
            {
                this.discardNode((TSNode)tsgced.getSource());
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void insertNode(TSNode tsn)
        {
            Iterator iterator = this.constraints.iterator();
            while (iterator.hasNext())
            {
                TSConstraint constraint = (TSConstraint)iterator.next();
                if (constraint is TSHasNodeListConstraint)
                {
                    TSHasNodeListConstraint nodeListConstraint = (TSHasNodeListConstraint)constraint;
                    nodeListConstraint.onNodeInserted(tsn);
                }
                else if (constraint is TSHasTwoNodeListsConstraint)
                {
                    TSHasTwoNodeListsConstraint twoNodeListsConstraint = (TSHasTwoNodeListsConstraint)constraint;
                    twoNodeListsConstraint.onNodeInserted(tsn);
                }
                else if (constraint is TSHasSingleNodeConstraint)
                {
                    TSHasSingleNodeConstraint singleNodeConstraint = (TSHasSingleNodeConstraint)constraint;
                    singleNodeConstraint.onNodeInserted(tsn);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void removeNode(TSNode tsn)
        {
            Iterator iterator = this.constraints.iterator();
            while (iterator.hasNext())
            {
                TSConstraint constraint = (TSConstraint)iterator.next();
                if (constraint is TSHasNodeListConstraint)
                {
                    TSHasNodeListConstraint nodeListConstraint = (TSHasNodeListConstraint)constraint;
                    nodeListConstraint.onNodeRemoved(tsn);
                }
                else if (constraint is TSHasTwoNodeListsConstraint)
                {
                    TSHasTwoNodeListsConstraint twoNodeListsConstraint = (TSHasTwoNodeListsConstraint)constraint;
                    twoNodeListsConstraint.onNodeRemoved(tsn);
                }
                else if (constraint is TSHasSingleNodeConstraint)
                {
                    TSHasSingleNodeConstraint singleNodeConstraint = (TSHasSingleNodeConstraint)constraint;
                    singleNodeConstraint.onNodeRemoved(tsn);
                }
            }
        }

        private java.util.List constraints;

        private const long SerialVersion = 1L;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSConstraintManager()
            : base()
        {
            // Starts empty; every other member dereferences this list without a null check.
            this.constraints = new com.soldetro.common.ObjectLinkedList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int numberOfConstraints()
        {
            return this.constraints.size();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void removeConstraint(TSConstraint tsc)
        {
            // The result of remove is ignored, so the event below fires and the manager link is
            // cleared even when the constraint was not in the list.
            this.constraints.remove(tsc);
            if (this.getEventManager() != null)
            {
                TSEventManager eventManager = this.getEventManager();
                TSConstraintChangeEvent.EnsureInitialized();
                // Type 2 is CONSTRAINT_REMOVED. It fires before setConstraintManager(null), so
                // listeners still find the constraint linked to this manager.
                eventManager.fireEvent(new TSConstraintChangeEvent(2L, new TSConstraintChangeEventData(tsc, tsc, null)));
            }
            tsc.setConstraintManager(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void graphChanged(PrinoVanChangeEvent tsgce)
        {
            // A group event holds a TSGroupEventData whose items are each handled as a separate
            // change, in list order; a single event's data must itself be a
            // PrinoVanChangeEventData.
            if (tsgce.isGroupEvent())
            {
                Iterator iterator = ((TSGroupEventData)tsgce.getData()).getDataList().iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }
                    this.graphChanged((PrinoVanChangeEventData)iterator.next());
                }
            }
            else
            {
                this.graphChanged((PrinoVanChangeEventData)tsgce.getData());
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void sortByPriority() {
            // Order comes from ConstraintPriorityComparer, built with this manager; the insert,
            // remove and discard passes then visit constraints in that order.
            com.soldetro.util.TSSort.sort(constraints, (java.util.Comparator)new ConstraintPriorityComparer(this));
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void copy(TSConstraintManager tscm) {

            // Clears without firing events, then adds a clone of each source constraint through
            // addConstraint, so every clone is linked to this manager and fires its own insertion
            // event. For example, copying a manager that holds three constraints fires three
            // events.
            this.clear();
            java.util.Iterator iterator = tscm.getConstraints().iterator();
            while (iterator.hasNext())
            {
                TSConstraint constraint = (TSConstraint)iterator.next();
                this.addConstraint((TSConstraint)constraint.clone());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setFulfilled(bool fulfilled)
        {
            Iterator iterator = this.constraints.iterator();
            while (iterator.hasNext())
            {
                TSConstraint constraint = (TSConstraint)iterator.next();
                // Applies the same flag to every constraint; an empty list does nothing.
                constraint.setFulfilled(fulfilled);
            }
        }

        [HideFromJava]
        public static implicit operator java.io.Serializable(TSConstraintManager manager)
        {
            // Wraps this object in the java.io.Serializable struct so it can be passed wherever
            // that Java interface type is expected.
            java.io.Serializable serializable0;
            serializable0.__n419d09ce27d40ccf8a2fb2a7 = manager;
            return serializable0;
        }

        [HideFromJava]
        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Both serialization directions go through the IKVM Serialization helpers: writeObject
            // here, readObject in the serialization constructor.
            Serialization.writeObject(this, info);
        }

        void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
        {
            this.GetObjectData(p0, p1);
        }

        [HideFromJava]
        protected TSConstraintManager(SerializationInfo info, StreamingContext context) : base()
        {
            Serialization.readObject(this, info);
        }
    }
}
