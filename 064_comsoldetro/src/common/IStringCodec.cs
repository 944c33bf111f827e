using com.soldetro.common;

namespace com.soldetro.common
{
	/// <summary>
	/// Converts strings both ways. DecodeString is meant to reverse EncodeString under the charset
	/// from GetCharset.
	/// </summary>
	public interface IStringCodec
	{
		/// <summary>
		/// Encodes a string.
		/// </summary>
		/// <param name="str"> The string to be encoded. </param>
		/// <returns> The encoded string. </returns>
		/// <exception cref="java.io.IOException"> if the content is not valid. </exception>
		string EncodeString(string str);

		/// <summary>
		/// Decodes a string.
		/// </summary>
		/// <param name="str"> The string to be decoded. </param>
		/// <returns> The decoded string. </returns>
		/// <exception cref="java.io.IOException"> if the content is not valid. </exception>
		string DecodeString(string str);

		/// <summary>
		/// Retrieves the charset.
		/// </summary>
		/// <returns> a charset object for the current encoding </returns>
		java.nio.charset.Charset GetCharset();
	} // IStringCodec

} // com.soldetro.common
