/*
 * Callback taking a SKU string and a status flag that defaults to true.
 */
namespace Solbetia.WpfControls.Utils
{
    public delegate void ReplaceAlternate(string sku, bool bStatus = true);
}
