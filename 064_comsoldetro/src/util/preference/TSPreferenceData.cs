/*
 * Stores option values in two levels, keyed first by a context object and then by option name, and
 * reports changes through a TSPreferenceEventManager. setOption with a single value is the only
 * path that fires events: it records the old value, writes the new one, and fires a
 * TSPreferenceChangeEvent when old and new differ. Whole-map replacement, removal and clear change
 * the maps silently. getAllValueList flattens the maps into context, name and value triples, which
 * copyAllOptions and clone replay through setOption.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using com.soldetro.util.events;
using com.soldetro.util.option;
using com.soldetro.util.preference;
using java.io;
using java.util;

namespace com.soldetro.util.preference
{
    ///
    [Implements(new string[] {"com.soldetro.util.option.TSOptionData", "java.io.Serializable"})]
    [Serializable]
    public class TSPreferenceData : java.lang.Object, Serializable.__Interface, ISerializable, TSOptionDataAccess, TSOptionData
    {
        // Maps each context object to its own name-to-value map; inner maps come from
        // newContextMap unless a caller supplies one.
        private java.util.Map contextMaps;
        // Never null after construction, and firing is switched on by the constructor.
        private com.soldetro.util.events.TSPreferenceEventManager eventManager;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSPreferenceData() : this(new TSPreferenceEventManager())
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal TSPreferenceData(TSPreferenceEventManager tspem)
        {
            this.contextMaps = new TSHashMap(32);
            // A null manager is replaced with a new one, so subclasses may pass null.
            if (tspem == null)
            {
                this.eventManager = new TSPreferenceEventManager();
            }
            else
            {
                this.eventManager = tspem;
            }
            // Firing is enabled even if the supplied manager had it off.
            this.eventManager.setFireEvents(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.List getAllValueList()
        {
            TSArrayList.InitializeStatics();
            // The capacity is the number of contexts, not of items, and the list grows as needed.
            // For example, two contexts with three options each give a six-item list.
            TSArrayList valueList = new TSArrayList(this.contextMaps.size());
            java.util.Iterator iterator = this.contextMaps.entrySet().iterator();
            while (iterator.hasNext())
            {
                java.util.Map.Entry contextEntry = (java.util.Map.Entry)iterator.next();
                object context = contextEntry.getKey();
                java.util.Map options = (java.util.Map)contextEntry.getValue();
                java.util.Iterator optionIterator = options.entrySet().iterator();
                while (optionIterator.hasNext())
                {
                    java.util.Map.Entry optionEntry = (java.util.Map.Entry)optionIterator.next();
                    string name = (string)optionEntry.getKey();
                    object value = optionEntry.getValue();
                    ((java.util.List)valueList).add(new TSItemWrapper(context, name, value));
                }
            }
            return valueList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object getValue(object obj, string str)
        {
            // Returns null for an unknown context or an unset name. A name explicitly set to null
            // also returns null, so the cases cannot be told apart here.
            java.util.Map map = (java.util.Map)this.contextMaps.get(obj);
            return map == null ? null : map.get(str);
        }

        // Override point for the inner map type; the context argument is ignored here.
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual java.util.Map newContextMap(object obj)
        {
            return new TSHashMap(32);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setOption(object obj1, string str, object obj2)
        {
            java.util.Map map = (java.util.Map)this.contextMaps.get(obj1);
            if (map == null)
            {
                map = this.newContextMap(obj1);
                this.contextMaps.put(obj1, map);
            }
            // The old value is read only when firing, because only the event needs it.
            bool firing = this.eventManager.isFiringEvents();
            object oldValue = firing ? this.getValue(obj1, str) : null;
            map.put(str, obj2);
            if (firing)
            {
                TSProperty oldPreference = new TSProperty(str, oldValue);
                TSProperty newPreference = new TSProperty(str, obj2);
                // Example: setting "size" to 5 when it was unset compares ("size", null) with
                // ("size", 5). If TSSystem.equals reports them as different, one event is fired
                // with this object as its source.
                if (!TSSystem.equals(oldPreference, newPreference))
                {
                    TSPreferenceEventManager manager = this.eventManager;
                    TSPreferenceChangeEvent.InitializeEvent();
                    manager.fireEvent(new TSPreferenceChangeEvent(new TSPreferenceChangeEventData(this, oldPreference, newPreference)));
                }
            }
        }

        public virtual com.soldetro.util.events.TSPreferenceEventManager getEventManager()
        {
            return this.eventManager;
        }

        // Stores the caller's map itself with no event and drops the previous map for that
        // context. Later setOption calls on that context then write into the caller's map.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setOption(object obj, java.util.Map m)
        {
            this.contextMaps.put(obj, m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setOption(object obj, string str, bool b)
        {
            // Booleans are wrapped by TSSystem.valueOf, ints in Integer and doubles in Double,
            // which are the types the typed getters cast to.
            this.setOption(obj, str, TSSystem.valueOf(b));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setOption(object obj, string str, double d)
        {
            this.setOption(obj, str, new java.lang.Double(d));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setOption(object obj, string str, int i)
        {
            this.setOption(obj, str, new java.lang.Integer(i));
        }

        // Fires no event, and the emptied context map stays in place.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void remove(object obj, string str)
        {
            java.util.Map map = (java.util.Map)this.contextMaps.get(obj);
            if (map != null)
            {
                map.remove(str);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void remove(object obj)
        {
            this.contextMaps.remove(obj);
        }

        // Returns the stored map itself, or null for an unknown context; edits made through it
        // fire no events.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.Map getValues(object obj)
        {
            return (java.util.Map)this.contextMaps.get(obj);
        }

        // Each copied item goes through setOption, so this object's listeners may get one event
        // per changed option. Options here that the source lacks are kept.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void copyAllOptions(TSPreferenceData tspd)
        {
            java.util.Iterator iterator = tspd.getAllValueList().iterator();
            while (iterator.hasNext())
            {
                TSItemWrapper item = (TSItemWrapper)iterator.next();
                this.setOption(item.getContext(), item.getName(), item.getValue());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool getValueAsBoolean(object obj, string str)
        {
            // A missing or null value yields false; a value of another type fails the cast.
            java.lang.Boolean valueAsBoolean = (java.lang.Boolean)this.getValue(obj, str);
            return valueAsBoolean != null && valueAsBoolean.booleanValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getValueAsInteger(object obj, string str)
        {
            // A missing value yields 0, and getValueAsDouble likewise yields 0.0. A value of
            // another type, such as a Double, fails the Integer cast.
            java.lang.Integer valueAsInteger = (java.lang.Integer)this.getValue(obj, str);
            return valueAsInteger == null ? 0 : valueAsInteger.intValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual double getValueAsDouble(object obj, string str)
        {
            java.lang.Double valueAsDouble = (java.lang.Double)this.getValue(obj, str);
            return valueAsDouble == null ? 0.0 : valueAsDouble.doubleValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getValueAsString(object obj, string str)
        {
            return (string)this.getValue(obj, str);
        }

        // The copy gets a new event manager, so listeners are not carried over. Inner maps are
        // rebuilt through the copy's newContextMap, while the values themselves are shared
        // references.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object clone()
        {
            TSPreferenceData copy = new TSPreferenceData();
            java.util.Iterator iterator = this.getAllValueList().iterator();
            while (iterator.hasNext())
            {
                TSItemWrapper item = (TSItemWrapper)iterator.next();
                copy.setOption(item.getContext(), item.getName(), item.getValue());
            }
            return copy;
        }

        // Exposes the live outer map to code in the same assembly.
        internal virtual java.util.Map GetContextMap()
        {
            return this.contextMaps;
        }

        // Drops every context without firing events.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void clear()
        {
            this.contextMaps.clear();
        }

        [HideFromJava]
        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ikvm.@internal.Serialization.writeObject(this, info);
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        [HideFromJava]
        protected TSPreferenceData(SerializationInfo info, StreamingContext context)
        {
            ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
