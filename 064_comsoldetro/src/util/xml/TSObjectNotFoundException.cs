/*
 * A runtime exception for an ID lookup that finds nothing. It keeps the ID for getMissingID and
 * builds its message from it.
 */
using System;
using java.lang;

namespace com.soldetro.util.xml
{

	[Serializable]
	public class TSObjectNotFoundException : RuntimeException
	{

		internal string missingId;
		private const long serialVersionUID = 5706079185955573827L;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSObjectNotFoundException(string id) : base("Object with ID " + id + " not found")
		{
			missingId = id;
		}

		public virtual string getMissingID()
		{
			return missingId;
		}

	    protected TSObjectNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
	    {
	    }
	}

}
