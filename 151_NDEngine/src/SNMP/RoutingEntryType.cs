namespace NDEngine.SNMP
{
    /// <summary>
    /// ipRouteType of the MIB-II route table (RFC 1213, 1.3.6.1.2.1.4.21.1.8): only indirect routes name a next hop
    /// to expand the discovery to.
    /// </summary>
    public enum RoutingEntryType
    {
        Other = 1,
        Invalid = 2,
        Direct = 3,
        Indirect = 4
    }
}
