/*
 * Lists the ways a device can be reached: Ping, SNMP, CLI and HTTP, numbered 0 to 3.
 */
namespace NDEngine.General
{
    public enum ConnectionType
    {
        Ping,
        SNMP,
        CLI,
        HTTP
    }
}
