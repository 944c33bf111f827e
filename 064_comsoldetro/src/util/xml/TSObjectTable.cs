using System;
using System.Runtime.Serialization;
using System.Threading;
using IKVM.Attributes;
using java.io;
using java.util;

namespace com.soldetro.util.xml
{
    /// <summary>
    /// This class defines a mapping of objects to IDs and IDs to objects. It will
    /// be useful when writing and reading XML. For example, a table of Nodes will
    /// contain a list of IDs that refer to specific Nodes.
    /// 
    /// @since 1.0
    /// </summary>
    [Serializable]
    public class TSObjectTable : java.lang.Object, Serializable.__Interface, ISerializable
    {
        /// <summary>
        /// The two maps are kept as mirror images. setID and both remove overloads update them
        /// together under lockObject.
        /// </summary>
        private Map objectToId;

        private Map idToObject;

        /// <summary>
        /// The lock is not serialized, so readObject must recreate it. Otherwise a deserialized
        /// table would hit a null lock in setID.
        /// </summary>
        [NonSerialized]
        private Object lockObject;

        private const long SerialVersion = -6354766659123832005L;

        /// <summary>
        /// This method returns the object associated with the given ID key.
        /// 
        /// @param str The key for the ID of the object being retrieved.
        /// @return The object with the specified ID key.
        /// @since 1.0
        /// </summary>
        public virtual Object getObject(String str)
        {
            // Reads take no lock, so a lookup that runs during a concurrent setID may see only one
            // of the two maps updated.
            return this.idToObject.get(str);
        }

        /// <summary>
        /// Maps the given object to the given ID.
        /// 
        /// @param str The ID of the object.
        /// @param obj The object.
        /// @since 9.0
        /// </summary>
        public virtual void setID(String str, Object obj)
        {
            // Null IDs or objects are ignored rather than stored, so getObject(null) never finds
            // an entry put here.
            if (str == null || obj == null)
            {
                return;
            }
            object sync;
            Monitor.Enter(sync = this.lockObject);
            try
            {
                // Re-mapping an existing ID to a new object leaves the old object's reverse entry
                // in place, so getID on the old object still returns this ID.
                this.idToObject.put(str, obj);
                this.objectToId.put(obj, str);
            }
            finally
            {
                Monitor.Exit(sync);
            }
        }

        /// <summary>
        /// Returns <tt>true</tt> if the given object is contained in the table
        /// identified by an ID, otherwise returns <tt>false</tt>.
        /// 
        /// @param obj The object in question.
        /// @return <tt>true</tt> if the given object is contained in the table
        /// identified by an ID, otherwise <tt>false</tt>.
        /// @since 9.0
        /// </summary>
        public virtual bool contains(Object obj)
        {
            return this.objectToId.containsKey(obj);
        }

        /// <summary>
        /// This method returns the ID of the given object.
        /// 
        /// @param obj The object being mapped to its ID.
        /// @return The ID of the given object, or <tt>null</tt> if the object is
        /// not in the list.
        /// @since 9.0
        /// </summary>
        public virtual String getID(Object obj)
        {
            Object id = this.objectToId.get(obj);
            // The stored ID is returned through ToString. A missing object gives null.
            return id == null ? null : id.ToString();
        }

        /// <summary>
        /// This method returns the set of IDs. It is useful when you are looping
        /// through objects and needing to know their corresponding IDs.
        /// 
        /// @return The collection of IDs.
        /// @since 1.0
        /// </summary>
        public virtual Collection getIDs()
        {
            return this.idToObject.keySet();
        }

        /// <summary>
        /// Constructs a new table using 16 as the initial capacity.
        /// 
        /// @since 9.0
        /// </summary>
        public TSObjectTable() : this(16)
        {
        }

        /// <summary>
        /// Constructs a new object table using the specified capacity.
        /// 
        /// @param i The initial capacity.
        /// @since 9.0
        /// </summary>
        public TSObjectTable(int i)
        {
            this.lockObject = new java.lang.Object();
            // Both maps start with the same initial capacity. The default is 16.
            this.objectToId = new com.soldetro.common.SerializableHashtable(i);
            this.idToObject = new com.soldetro.common.SerializableHashtable(i);
        }

        /// <summary>
        /// Restores a table from serialized data.
        /// </summary>
        [HideFromJava]
        protected TSObjectTable(SerializationInfo info, StreamingContext context)
        {
            ikvm.@internal.Serialization.readObject(this, info);
        }

        /// <summary>
        /// This method returns the set of values in this table. It is useful when
        /// you are looping through keys and needing to know their corresponding
        /// values.
        /// 
        /// @return The collection of values in this table.
        /// @since 9.0
        /// </summary>
        public virtual Collection getValues()
        {
            return this.idToObject.values();
        }

        /// <summary>
        /// Returns <tt>true</tt> if the specified ID string exists in the table,
        /// otherwise returns <tt>false</tt>.
        /// 
        /// @param str The ID string in question.
        /// @return <tt>true</tt> if the specified ID exists in the table,
        /// otherwise <tt>false</tt>.
        /// @since 9.0
        /// </summary>
        public virtual bool contains(String str)
        {
            return this.idToObject.containsKey(str);
        }

        /// <summary>
        /// Removes the specified object from this ID table.
        /// 
        /// @param obj The object to remove from this ID table.
        /// @since 9.0
        /// </summary>
        public virtual void remove(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            object sync;
            Monitor.Enter(sync = this.lockObject);
            try
            {
                String id = this.getID(obj);
                // The ID entry is removed only if it still points at this object. If the ID has
                // since been remapped to another object, the newer mapping is kept, while this
                // object's reverse entry is always dropped.
                if (id != null && TSSystem.equals(this.idToObject.get(id), obj))
                {
                    this.idToObject.remove(id);
                }
                this.objectToId.remove(obj);
            }
            finally
            {
                Monitor.Exit(sync);
            }
        }

        /// <summary>
        /// Removes the specified ID from this ID table.
        /// 
        /// @param str The ID to remove from this ID table.
        /// @since 9.0
        /// </summary>
        public virtual void remove(String str)
        {
            if (str == null)
            {
                return;
            }
            object sync;
            Monitor.Enter(sync = this.lockObject);
            try
            {
                // The object is found through the ID first, so its reverse entry can be dropped
                // before the ID itself is removed.
                Object obj = this.getObject(str);
                if (obj != null)
                {
                    this.objectToId.remove(obj);
                }
                this.idToObject.remove(str);
            }
            finally
            {
                Monitor.Exit(sync);
            }
        }

        /// <summary>
        /// Customized serialization for lock object.
        /// 
        /// @param objectInputStream the read stream.
        /// @throws java.io.IOException for I/O errors.
        /// @throws ClassNotFoundException for failed deserialization.
        /// @since 7.0.1   
        /// </summary>
        [ThrowsAttribute(typeof(IOException), typeof(java.lang.ClassNotFoundException))]
        private void readObject(ObjectInputStream objectInputStream)
        {
            // Default field reading restores both maps, and the transient lock is then created
            // fresh.
            objectInputStream.defaultReadObject();
            this.lockObject = new java.lang.Object();
        }

        [HideFromJava]
        public static implicit operator Serializable(TSObjectTable o)
        {
            return Serializable.Cast(o);
        }

        /// <summary>
        /// Writes this table into the given serialization data.
        /// </summary>
        [HideFromJava]
        [System.Security.SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ikvm.@internal.Serialization.writeObject(this, info);
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }
    }
}
