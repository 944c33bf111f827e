// Stands in for the host's GLabel, a text label on a drawing; a label may be a clone of another
// (shown again elsewhere). The stand-in's drawings hold no labels of their own.
public unsafe struct GLabel
{
    public int IsCloned()
    {
        return 0;
    }

    public GObj* GetClonedFrom()
    {
        fixed (GLabel* self = &this) return (GObj*)self;
    }
}
