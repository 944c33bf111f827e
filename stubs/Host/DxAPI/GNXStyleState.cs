// Stands in for the host's GNXStyleState: the state a graphic style is kept in (5: reset to the document's).
public struct GNXStyleState
{
    public enum State
    {
        Normal = 0,
        Reset = 5
    }
}
