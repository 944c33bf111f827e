using com.soldetro.common;

namespace com.soldetro.common
{
	/// <summary>
	/// Interface to pair a date with a boolean status. </summary>
	public interface ITimestamped
	{
		/// <summary>
		/// Accessor to get the date associated with the status. </summary>
		/// <returns> the date associated with the status </returns>
		java.util.Date GetTimestamp();

		/// <summary>
		/// Accessor to get the status. </summary>
		/// <returns> the status </returns>
		bool IsExpired();
	} // ITimestamped
} // com.soldetro.common
