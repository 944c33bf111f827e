using com.soldetro.common;

namespace com.soldetro.common
{
	/// <summary>
	/// Simple interface for an object that provides a text.
	/// </summary>
	public interface ITextProvider
	{
		/// <summary>
		/// Returns the text.
		/// </summary>
		string GetText();
	} // ITextProvider
} // com.soldetro.common
