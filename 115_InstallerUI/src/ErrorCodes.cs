namespace InstallerUI
{
    /// <summary>
    /// Values given to SetExitCode; zero means success, anything else is a failure.
    /// </summary>
    public enum ErrorCodes
    {
        None = 0,                  // A 0 is a success!
        GeneralError = 1,
        NotAdmin = 2,
        AnotherCdInstalled = 3,
        NoSupportedOs = 4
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
