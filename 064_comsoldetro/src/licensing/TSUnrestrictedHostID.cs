/*
 * Host ID built from a fixed value held in a static field, with no constructor argument. The
 * unrestricted-host checker keys its host table on a shared static instance of this type.
 */
using System;
using java.io;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace com.soldetro.licensing
{
	[Serializable]
	[SourceFile(null)]
	public class TSUnrestrictedHostID : TSHostID
	{
		private static System.String emptyId;

		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSUnrestrictedHostID()
			: base(emptyId)
		{
		}

		/// <summary>
		/// The static constructor runs before any instance is built, so the base call in the
		/// constructor reads the assigned value rather than null.
		/// </summary>
		static TSUnrestrictedHostID()
		{
			emptyId = "";
		}

		[HideFromJava]
		protected TSUnrestrictedHostID(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
