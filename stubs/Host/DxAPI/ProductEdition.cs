// Stands in for the host's ProductEdition (the values of DxAPI.DXEdition).
public enum ProductEdition
{
    UndefinedEdition = -1,
    DiscoveryEdition = 0,
    UCSEdition = 1,
    ChannelEdition = 2,
    GoldEdition = 3,
    PlatinumEdition = 4,
    SilverEdition = 5,
    EssentialEdition = 6,
    UAEdition = 7
}
