// Stands in for the native host's ElterixFailureActionCode: what the rules engine does when a rule
// fails. The first values match NreAPI.NreApiFailureActionCode, the ELTERIX_RULE_* ones
// NreAPI.RuleFailureActionCode, since the wrappers cast between them.
public enum ElterixFailureActionCode
{
    UNKNOWN_CODE = 0,
    WARNING_CODE = 1,
    EXPAND_CODE = 2,
    SUGGEST_CODE = 3,
    FAIL_CODE = 4,
    INFO_CODE = 5,
    UNCONFIGURE_ATTRIBUTE_CODE = 6,
    ELTERIX_RULE_QTY_BOUNDARY_FAILURE = 7,
    ELTERIX_RULE_ABORT_CURRENT_RULE = 8,
    ELTERIX_RULE_SKIP_SUCCESSFUL_RULES = 9,
    ELTERIX_RULE_UNKNOWN_FAILURE_ACTION_CODE = UNKNOWN_CODE,
    ELTERIX_RULE_WARNING_FAILURE = WARNING_CODE,
    ELTERIX_RULE_INVALIDITY_FAILURE = FAIL_CODE
}
