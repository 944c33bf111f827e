namespace Alvavik.Ab.Util
{
    /// <summary>
    /// The flags of user32's mouse_event: which button goes down or up (MOUSEEVENTF_*).
    /// </summary>
    public enum MouseEventFlag : uint
    {
        LeftDown = 0x0002,
        LeftUp = 0x0004
    }
}
