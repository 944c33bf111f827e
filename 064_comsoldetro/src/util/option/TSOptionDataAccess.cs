/*
 * Read access to option values keyed by an object and a string, raw or typed, plus all of an
 * object's values as a Map.
 */
using IKVM.Attributes;

namespace com.soldetro.util.option
{
	public interface TSOptionDataAccess
	{
		object getValue(object obj, string str);

		int getValueAsInteger(object obj, string str);

		string getValueAsString(object obj, string str);

		double getValueAsDouble(object obj, string str);

		bool getValueAsBoolean(object obj, string str);

		global::java.util.Map getValues(object obj);
	}
}
