/*
 * Lists fourteen condition operators; values follow declaration order starting at 0.
 */
namespace MitaVel
{
    public enum QueryFindOperator
    {
        BEGINS_WITH, BIGGER, BIGGER_EQUAL, IS_BLANK, CONTAINS, EQUAL, IN,
        NOT_BEGINS_WITH, NOT_BLANK, NOT_CONTAINS, NOT_EQUAL, SHOW_ATTRIBUTE_ONLY,
        SMALLER, SMALLER_EQUAL

    }
}
