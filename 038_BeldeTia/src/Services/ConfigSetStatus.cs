
/*
 * Four status values; UNKNOWN comes first, so it is zero and the default.
 */
namespace BeldeTia.Services
{
    public enum ConfigSetStatus
    {
        UNKNOWN,
        VALID,
        INVALID,
        UNVERIFIED
    }
}
