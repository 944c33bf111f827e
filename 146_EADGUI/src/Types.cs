/*
 * Declares shared types: an exit callback delegate carrying a boolean status, the SNMP version
 * choices, and numbered module status codes.
 */
namespace EADGUI
{
    internal delegate void ExitEventHandler(object sender, bool status);

    //SNMP version
    public enum SNMPVerType
    {
        v1,
        v2,
        v3,
    }

    //Module status
    public enum STATUS
    {
        READY = 0,
        WAIT_FOR_CONNECT = 1,
        RUN = 2,
        FAILED = 3,
        SUCCESS = 4,
        STOP = 5
    }
}
