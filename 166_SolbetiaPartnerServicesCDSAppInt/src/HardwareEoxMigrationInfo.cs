/*
 * Groups eleven unchecked string fields behind IHardwareEoxMigrationInfo. Several of them are URLs
 * stored as plain strings rather than Uri, so callers must parse them. HardwareInfo lists these
 * objects through its MigrationPId property.
 */
namespace Solbetia.PartnerServices.CDS.AppInterface
{
    public class HardwareEoxMigrationInfo : DTO.IHardwareEoxMigrationInfo
    {
    public string  PAICode                   { get; set; }
    public string  PAIDesc                   { get; set; }
    public string  PAIText                   { get; set; }
    public string  PID                       { get; set; }
    public string  ProductDataUrl            { get; set; }
    public string  ProductModel              { get; set; }
    public string  ProductPageUrl            { get; set; }
    public string  ProductPaperUrl           { get; set; }
    public string  ProductSeries             { get; set; }
    public string  PromotionText             { get; set; }
    public string  PromotionUrl              { get; set; }
    }
}
