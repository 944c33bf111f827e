/*
 * Names the rule kinds that a device property can declare; ValidationRulesManager parses rule text
 * into these values.
 */
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    /// <summary>
    /// Enum ValidationRuleType
    /// </summary>
    public enum ValidationRuleType
    {
        Unknown,
        Minimum,
        Maximum,
        Dependency,
        MaxDependency,
        Multi,
        NonValidCombination,
        NVC,
        SKU,
        Informational,
        ComponentsInfo,
        CoupleComponentsInfo,
        Group,
        SingleQuantity,
        AutoExclude,
        /// <summary>
        /// From here on the values run from 100 to 106, and the manager treats each of them as an
        /// expand rule.
        /// </summary>
        Expand = 100,
        Result,
        SiblingHas,
        Duplicate,
        ResultEX,
        SiblingAmount,
        AsChassis,
    }
}
