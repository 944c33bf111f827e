/*
 * Picks one of two result windows, valued 0 and 1.
 */
namespace MitaVel
{
    public enum FindResultWnd
    {
        FindResultWindow_1,
        FindResultWindow_2
    }
}
