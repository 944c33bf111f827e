// Stands in for MFC's CWnd as the host hands out its windows. A pointer to it names a Host.HostWindow;
// its handle (m_hWnd) sits at byte 32.
public struct CWnd
{
}
