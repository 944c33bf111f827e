/*
 * Asset kinds stored in one byte; the nonzero values are distinct powers of two.
 */
using System.IO.Compression;

namespace Solbetia.Online.Central.Public.Tokens
{
	public enum AssetType : byte
	{
		Unknown = 0,
		PackageFile = 1,
		ProjectFile = 2,
		DrawingImage  = 4,
		BillOfMaterialFile = 8,
		CatalogPricesFile = 16
	}
}
