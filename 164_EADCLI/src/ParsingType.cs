/*
 * Names the parsing modes; the first six members take implicit values 0 through 5.
 */
namespace EADCLI
{
    public enum ParsingType
    {
        INDENT_SLOTS,
        NO_INDENT_SLOTS,
        NO_SLOTS,
        INDENT_SLOTS_TREE,
        INDENT_TREE,
        MULTI_INDENT,
        /// <summary>
        /// At -1, UNKNOWN is never the enum's zero default, which is INDENT_SLOTS.
        /// </summary>
        UNKNOWN = -1
    }
}
