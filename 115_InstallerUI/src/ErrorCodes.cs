namespace InstallerUI
{
    /// <summary>
    /// Values given to SetExitCode; zero means success, anything else is a failure.
    /// </summary>
    public enum ErrorCodes
    {
        Success = 0,               // A 0 is a success!
        GeneralError = 1,
        NotAdmin = 2,
        AnotherCdInstalled = 3,
        NoSupportedOs = 4,
        WixErr = 5,                // the engine reported a Windows Installer error before apply
        WixException = 6           // the engine reported any other error before apply
    }

    public enum InstallationState
    {
        Initializing,
        DetectedAbsent,
        DetectedPresent,
        DetectedNewer,
        Applying,
        Applied,
        Failed
    }
}
