/*
 * Extension methods turn query operator enum values into display strings. Find operators are
 * looked up in the Resource class, while logical operators map to the fixed AND/OR constants
 * declared below. Any enum value without a matching case returns an empty string instead of
 * throwing, so callers should be ready for empty output.
 */
namespace MitaVel
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Get operators in string format
        /// </summary>
        /// <param name="theEnum"></param>
        /// <returns></returns>
        public static string GetStringValue(this QueryFindOperator theEnum)
        {
            // Starting from string.Empty means an operator with no case below, such as an integer
            // cast to the enum, falls through the default branch and returns an empty string.
            string result = string.Empty;
            switch (theEnum)
            {
                case QueryFindOperator.BEGINS_WITH:
                    result = Resource.IDS_FIND_OPERATOR_BEGINS_WITH;
                    break;
                case QueryFindOperator.BIGGER:
                    result = Resource.IDS_FIND_OPERATOR_BIGGER;
                    break;
                case QueryFindOperator.BIGGER_EQUAL:
                    result = Resource.IDS_FIND_OPERATOR_BIGGER_EQUAL;
                    break;
                // Resource names do not all mirror the enum names: IS_BLANK reads the _BLANK entry
                // and SHOW_ATTRIBUTE_ONLY reads the _SHOW_ONLY entry.
                case QueryFindOperator.IS_BLANK:
                    result = Resource.IDS_FIND_OPERATOR_BLANK;
                    break;
                case QueryFindOperator.CONTAINS:
                    result = Resource.IDS_FIND_OPERATOR_CONTAINS;
                    break;
                case QueryFindOperator.EQUAL:
                    result = Resource.IDS_FIND_OPERATOR_EQUAL;
                    break;
                case QueryFindOperator.IN:
                    result = Resource.IDS_FIND_OPERATOR_IN;
                    break;
                case QueryFindOperator.NOT_BEGINS_WITH:
                    result = Resource.IDS_FIND_OPERATOR_NOT_BEGINS_WITH;
                    break;
                case QueryFindOperator.NOT_BLANK:
                    result = Resource.IDS_FIND_OPERATOR_NOT_BLANK;
                    break;
                case QueryFindOperator.NOT_CONTAINS:
                    result = Resource.IDS_FIND_OPERATOR_NOT_CONTAINS;
                    break;
                case QueryFindOperator.NOT_EQUAL:
                    result = Resource.IDS_FIND_OPERATOR_NOT_EQUAL;
                    break;
                case QueryFindOperator.SHOW_ATTRIBUTE_ONLY:
                    result = Resource.IDS_FIND_OPERATOR_SHOW_ONLY;
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Get logical operator in string format
        /// </summary>
        /// <param name="theEnum"></param>
        /// <returns></returns>
        public static string GetStringValue(this QueryLogicalOperator theEnum)
        {
            // As in the find-operator overload, any value other than AND or OR leaves the result
            // empty.
            string result = string.Empty;
            switch (theEnum)
            {
                case QueryLogicalOperator.AND:
                    // Logical operators come from fixed constants rather than Resource, so the
                    // result is always the literal text AND or OR.
                    result = Constants.LogicalOperator.AND;
                    break;
                case QueryLogicalOperator.OR:
                    result = Constants.LogicalOperator.OR;
                    break;
                default:
                    break;
            }
            return result;
        }
    }

    /// <summary>
    /// Constant values
    /// </summary>
    internal class Constants
    {
        /// <summary>
        /// Holds the literal keyword text that GetStringValue returns for QueryLogicalOperator
        /// values.
        /// </summary>
        public class LogicalOperator
        {
            public const string AND = "AND";
            public const string OR = "OR";
        }
    }
}
