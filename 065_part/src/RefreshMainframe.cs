/// <summary>
/// Redraws the host's main frame, named by its window handle, after a display option changed (the
/// PromotionXpert marks on its drawings), so the drawings are painted again with the option as now set.
/// </summary>
internal class RefreshMainframe
{
    private readonly int m_hWnd;

    /// <param name="hWnd">The main frame's window handle; 0 when the host has no main window.</param>
    public RefreshMainframe(int hWnd)
    {
        m_hWnd = hWnd;
    }

    /// <summary>Invalidates the whole main frame (erasing its background); nothing without a window.</summary>
    public void Refresh(bool bEnable)
    {
        if (m_hWnd != 0)
        {
            Module1.InvalidateRect(m_hWnd, 0, 1);
        }
    }
}
