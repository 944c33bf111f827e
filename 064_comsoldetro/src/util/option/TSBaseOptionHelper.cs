/*
 * Contract for reading an option from TSOptionData for an object and a string key, either raw or
 * as a boolean, double, integer or string. It also provides typed default values and option
 * descriptions, plus two methods that throw for options that are not specified or have the wrong
 * type.
 */
using IKVM.Attributes;

namespace com.soldetro.util.option
{
	public interface TSBaseOptionHelper
	{
		bool getOptionAsBoolean(TSOptionData tsod, object obj, string str);

		double getOptionAsDouble(TSOptionData tsod, object obj, string str);

		int getOptionAsInteger(TSOptionData tsod, object obj, string str);

		string getOptionAsString(TSOptionData tsod, object obj, string str);

		object getOption(TSOptionData tsod, object obj, string str);

		object getDefaultValue(string str);

		bool getDefaultValueAsBoolean(string str);

		double getDefaultValueAsDouble(string str);

		int getDefaultValueAsInteger(string str);

		string getDefaultValueAsString(string str);

		TSOptionItemDescription getDescription(string str);

		void throwNotSpecifiedException(string str);

		void throwWrongTypeException(string str);
	}
}
