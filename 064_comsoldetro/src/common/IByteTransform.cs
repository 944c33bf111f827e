using com.soldetro.common;

namespace com.soldetro.common
{
	/// <summary>
	/// Interface for a reversible byte transformation.
	/// </summary>
	public interface IByteTransform
	{
		/// <summary>
		/// Encodes the given bytes.
		/// </summary>
		/// <param name="barr">The byte array of data to be encoded</param>
		/// <returns>the encoded byte array</returns>
		/// <exception cref="java.io.IOException"></exception>
		byte[] EncodeBytes(byte[] barr);

		/// <summary>
		/// Decodes the given bytes.
		/// </summary>
		/// <param name="barr">the encoded byte array</param>
		/// <returns>The decoded byte array</returns>
		/// <exception cref="java.io.IOException"></exception>
		byte[] DecodeBytes(byte[] barr);
	} // IByteTransform

} // com.soldetro.common
