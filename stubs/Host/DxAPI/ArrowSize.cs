// Stands in for the host's ArrowSize, the size of a line's arrow heads (same order as DxAPIArrowSize).
public enum ArrowSize
{
    VerySmall,
    Small,
    Medium,
    Large,
    ExtraLarge
}
