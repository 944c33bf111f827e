/*
 * Joins query conditions: AND has value 0, OR has 1.
 */
namespace MitaVel
{
    public enum QueryLogicalOperator
    {
        AND, OR
    }
}
