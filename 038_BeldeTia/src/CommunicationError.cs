/*
 * Outcome of a failed service call: cancellation, message, flags and optional HTTP status.
 */
using System.Net;

namespace BeldeTia
{
	public class CommunicationError
	{
		public bool HasBeenCanceled { get; set; }
		public string ErrMsg { get; set; }
		public bool IsFormatted { get; set; }
		public bool TokenViolated { get; set; }
		public System.Net.HttpStatusCode? HttpStatusCode { get; internal set; }
	}
}
