/*
 * A named user ID whose default constructor always uses one fixed default name, set in the static
 * constructor, so every default instance carries that same name. The protected constructor lets
 * serialization restore the state through the base class.
 */
using System;
using System.Runtime.Serialization;

namespace com.soldetro.licensing
{
	[Serializable]
	public class TSUnrestrictedUserID : TSNamedUserID
	{
		private static string defaultUserName;

		private const long serialVersionUID = 1L;

		public TSUnrestrictedUserID()
			: base(defaultUserName)
		{
		}

		static TSUnrestrictedUserID()
		{
			defaultUserName = "";
		}

		protected TSUnrestrictedUserID(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
