/*
 * Base token holding a single key string that many tokens inherit.
 */
namespace Solbetia.Online.Central.Public.Tokens
{
	public class KeyToken 
	{
		public string MetaKey { get; set; }

		
	}	
}
