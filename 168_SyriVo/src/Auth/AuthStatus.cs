/*
 * Sign-in outcomes set by GetTokenInfo; the failure values name the step where sign-in stopped.
 */
namespace SyriVo.Auth
{
    public enum AuthStatus
    {
        None,
        Connecting,
        UserNameAsEmailNotValid,
        CridentialMissing,
        CredentialIncorrect,
        AuthConnectivityIssue,
        LicenseConnectivityIssue,
        LicenseMissing,
        LicenseExpired,
        Connected
    }
}
