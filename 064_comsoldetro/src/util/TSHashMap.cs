using com.soldetro.common;

namespace com.soldetro.util
{
	/// <summary>
	/// Handles a collection of object values that are mapped to unique key values for
	/// retrieval of the corresponding object values.
	/// <p>
	/// The TSHashMap class is a specialized version of a hash table that contains a
	/// collection of object values that correspond to mappable key objects. Key objects
	/// are hashed for fast retrieval of the value objects they are mapped to. The default
	/// initial capacity is 16 and the default load factor is 0.75.
	/// </p>
	/// </summary>
	[System.Serializable]
	public class TSHashMap : java.util.HashMap
	{
		/// <summary>
		/// Determines the size of the hash table to initially start with.
		/// </summary>
		protected internal const int TS_DEFAULT_MAP_SIZE = 16;

		/// <summary>
		/// Determines the load factor of the hash table.
		/// </summary>
		protected internal const float TS_DEFAULT_LOAD_FACTOR = 0.75f;
		/// <summary>
		/// Kept fixed so serialized maps stay readable by this class.
		/// </summary>
		private const long serialVersionUID = 1L;

		/// <summary>
		/// Creates a new TSHashMap instance.
		/// </summary>
		public TSHashMap()
			: base(16, 0.75f)
		{
		}

		/// <summary>
		/// Creates a new TSHashMap instance.
		/// </summary>
		public TSHashMap(int initSize)
			: this(initSize, 0.75f)
		{
		}

		/// <summary>
		/// Creates a new TSHashMap instance.
		/// </summary>
		public TSHashMap(int initSize, float loadFactor)
			: base(BoundedMap.ComputeThreshold(initSize, loadFactor), loadFactor)
		{
		}

		/// <summary>
		/// Creates a new TSHashMap instance.
		/// </summary>
		public TSHashMap(java.util.Map m)
			: base(m)
		{
		}

		/// <summary>
		/// Always use HashMap's clone() method.
		/// </summary>
		public override object clone()
		{
			// Returns the HashMap shallow copy, so keys and values are shared with the original.
			return base.clone();
		}

		/// <summary>
		/// Serialization constructor, hidden from the Java side; it lets the map be rebuilt from
		/// .NET serialization data.
		/// </summary>
		[IKVM.Attributes.HideFromJava]
		protected TSHashMap(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
