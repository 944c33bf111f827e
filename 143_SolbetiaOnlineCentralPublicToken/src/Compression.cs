/*
 * Compression choice stored in one byte: either none or zip.
 */
using System.IO.Compression;

namespace Solbetia.Online.Central.Public.Tokens
{
	public enum Compression : byte
	{
		None = 0,
		Zip = 1,
		
	}
}
