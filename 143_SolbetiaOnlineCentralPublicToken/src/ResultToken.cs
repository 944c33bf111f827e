/*
 * Outcome reply: a key, a done flag and a message.
 */
namespace Solbetia.Online.Central.Public.Tokens
{
	public class ResultToken : KeyToken
	{
		public bool Done { get; set; }
		public string Message { get; set; }
		
	}
}
