using System;
using System.Runtime.Serialization;
using com.soldetro.util;

namespace com.soldetro.util.option
{
	/// <summary> This class holds the name, enumeration and description of all options that
	/// user can use to adjuest the layout and display. The values of the options
	///  are stored in a TSOptionData.
	/// </summary>
	/// <seealso cref="TSConstrainedOptionItemDescription">
	/// </seealso>
	/// <seealso cref="com.soldetro.service.xml.TSServiceOptions">
	/// </seealso>
	[Serializable]
	public class TSOptionItemDescriptionManager : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
        /// <summary>
        /// Ordered table, so getItems and optionIterator return options in the order they were
        /// added.
        /// </summary>
        private TSOrderedHashtable map;

		/// <summary> Constructor</summary>
		public TSOptionItemDescriptionManager()
		{
			map = new TSOrderedHashtable();
		}
		
		/// <summary> This methldo adds the new option item descrption into the 
		/// manager that can be retrived by using the name as a key.
		/// </summary>
		/// <param name="tsoid">The option item description.</param>
		public virtual void  addItem(TSOptionItemDescription tsoid)
		{
			// A null description is ignored without error.
			if (tsoid != null)
			{
				// Names must be unique; a second description with the same name throws rather than
				// replacing the first.
				if (map.containsKey(tsoid.getName()))
				{
					throw new java.lang.RuntimeException("Duplicate item");
				}
				map.put(tsoid.getName(), tsoid);
			}
		}
		
		/// <summary> This method returns the option item description by using the name
		/// as the key value in the map.
		/// </summary>
		public virtual TSOptionItemDescription getItem(System.String str)
		{
			// Returns null when no option has that name.
			return (TSOptionItemDescription) map.get(str);
		}
		
		/// <summary> This method retains the collection of the option item descriptions.</summary>
		public virtual java.util.Collection getItems()
		{
			return map.values();
		}
		
		/// <summary> This method retains the iterator of the option names.</summary>
		public virtual java.util.Iterator optionIterator()
		{
			return map.keyIterator();
		}

        #region ISerializable Members

        protected TSOptionItemDescriptionManager(SerializationInfo info, StreamingContext context)
        {
            ikvm.@internal.Serialization.readObject(this, info);
        }

        /// <summary>
        /// This method implements ISerializable.GetObjectData to implement the .NET serialization framework 
        /// for com.soldetro.util.option.TSOptionItemDescriptionManager.
        /// </summary>
        /// <param name="info">Where the serializable fields of a class are stored.</param>
        /// <param name="context">The serialization stream.</param>
        [System.Security.SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ikvm.@internal.Serialization.writeObject(this, info);
        }

        void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        #endregion
    }
}
