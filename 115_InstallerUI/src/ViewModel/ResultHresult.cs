namespace InstallerUI.ViewModel
{
    /// <summary>
    /// The HRESULT the engine reports for an executed package; S_OK is success.
    /// </summary>
    public enum ResultHresult
    {
        Success = 0
    }
}
