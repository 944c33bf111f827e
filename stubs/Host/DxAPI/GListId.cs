// Stands in for the host's GListId: which list (layer) of a drawing's graphical objects.
public enum GListId
{
    LIST_BACKGROUND = 0,
    LIST_FOREGROUND = 1,
    LIST_ROOT = 2
}
