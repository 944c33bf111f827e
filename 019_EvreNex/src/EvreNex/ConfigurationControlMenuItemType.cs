namespace ElterixAPI
{
    /// <summary>
    /// The default items of a configuration control's context menu that a device may turn off
    /// (IDevice.IsClrDefaultMenuItemEnabled).
    /// </summary>
    public enum ConfigurationControlMenuItemType
    {
        CCMT_COPY = 0,
        CCMT_CLONE = 1
    }
}
