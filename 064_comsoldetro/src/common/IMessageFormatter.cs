using com.soldetro.common;

namespace com.soldetro.common
{
	/// <summary>
	/// Formats values into messages, optionally with one argument and a locale.
	/// </summary>
	public interface IMessageFormatter
	{
		/// <summary>
		/// Formats the given value.
		/// </summary>
		/// <exception cref="ConversionException"></exception>
		object Format(object obj);

		/// <summary>
		/// Formats the given value with the given argument.
		/// </summary>
		/// <exception cref="ConversionException"></exception>
		object Format(object obj1, object obj2);

		/// <summary>
		/// Formats the given value for the given locale.
		/// </summary>
		/// <exception cref="ConversionException"></exception>
		object Format(object obj, java.util.Locale l);

		/// <summary>
		/// Formats the given value with the given argument for the given locale.
		/// </summary>
		/// <exception cref="ConversionException"></exception>
		object Format(object obj1, object obj2, java.util.Locale l);
	} // IMessageFormatter

} // com.soldetro.common
