/*
 * Returns one shared object for equal strings by keeping weak references to them in a cache.
 * getInstance creates one instance for the whole process the first time it is called.
 */
using System.Runtime.CompilerServices;
using com.soldetro.common;
using IKVM.Attributes;
using java.lang;
using java.lang.@ref;
using java.util;
using IDeserializationCallback = System.Runtime.Serialization.IDeserializationCallback;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using StreamingContext = System.Runtime.Serialization.StreamingContext;

namespace com.soldetro.util
{
	[SourceFile(null)]
	public class TSStringFactory : Object
	{
		private static TSStringFactory instance = null;

		private Map cache;

		public virtual string Intern(string str)
		{
			// Example: Intern("a") on an empty cache stores that object and returns it. A later
			// equal string gets the first object back while that object is still reachable; once
			// it has been collected, the new string is stored in its place.
			WeakReference weakReference = (WeakReference)cache.get(str);
			string result;
			if (weakReference != null)
			{
				result = (string)((Reference)weakReference).get();
			}
			else
			{
				result = null;
			}
			// A null str returns null and is never stored.
			if (result == null && str != null)
			{
				cache.put(str, new WeakReference(str));
				return str;
			}
			return result;
		}

		public static TSStringFactory getInstance()
		{
			if (instance == null)
			{
				instance = new TSStringFactory();
			}
			return instance;
		}

		public TSStringFactory()
		{
			cache = new WeakCacheMap();
		}

		internal virtual void Clear()
		{
			cache.clear();
		}
	}
}
