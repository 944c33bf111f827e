/*
 * Static access to upload registration parameters and login state, mostly passed straight to
 * native functions.
 */
using System;
using BOOL = System.Boolean;
using NExpose;
using static global::Module1;

namespace DxAPI
{
    public partial class UploadServices
    {
        /// <summary>
        /// Uses the order logon data type; other types need the longer overload.
        /// </summary>
        public static bool GetRegisterParameters(ref string Url, ref string WebServiceUrl, ref string Username, ref string Password, ref int nTimeout, ref bool bUseCCOErrorCorrection)
        {
            return GetRegisterParameters(ref Url, ref WebServiceUrl, ref Username, ref Password, ref nTimeout, ref bUseCCOErrorCorrection, LogonDataType.DXAPI_CCO_ORDER);
        }

        public static bool IsLoggedIn()
        {
            bool bConnected = UploadServices_IsLoggedIn();
            return bConnected;
        }

        /// <summary>
        /// Returns nothing, so the caller gets no sign of success.
        /// </summary>
        public static void ForceNonePLResetAfterLogin()
        {
            UploadServices_ForceNonePLResetAfterLogin();
        }
    }
}
