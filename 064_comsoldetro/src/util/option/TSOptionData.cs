/*
 * Writable option store that adds setting and removal to TSOptionDataAccess reads, either per key
 * or for a whole object.
 */
using IKVM.Attributes;

namespace com.soldetro.util.option
{
	[Implements(new string[] { "com.soldetro.util.option.TSOptionDataAccess" })]
	public interface TSOptionData : TSOptionDataAccess
	{
		void setOption(object obj1, string str, object obj2);

		void setOption(object obj, global::java.util.Map m);

		void remove(object obj, string str);

		void remove(object obj);
	}
}
