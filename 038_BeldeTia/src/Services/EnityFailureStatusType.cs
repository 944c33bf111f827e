/*
 * Failure codes with fixed numbers 0 to 2; Unknown, at zero, is the default.
 */
using System.Web;
using System.Data.SqlClient;

namespace BeldeTia.Services
{
    public enum EnityFailureStatusType
    {
        Unknown = 0,
        EntityMissingError = 1,
        EntityNonAccessibleError = 2
    }
}
