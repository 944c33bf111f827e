/*
 * Names two device collection kinds, physical children and site content, numbered from one.
 */
namespace Solbetia.CompositionHost
{
    public enum DeviceCollectionType
    {
        PhysicalChildren = 1,
        SiteContent = 2,
    }
}
