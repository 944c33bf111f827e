namespace NreAPI
{
	/// <summary>
	/// What the engine does when a rule fails; the values match the host's codes, which Rule casts
	/// to and from.
	/// </summary>
	public enum NreApiFailureActionCode
	{
		UNKNOWN_FAILURE_ACTION_CODE = 0,
		WARNING_CODE = 1,
		EXPAND_CODE = 2,
		SUGGEST_CODE = 3,
		FAIL_CODE = 4,
		INFO_CODE = 5,
		UnconfigureAttribute = 6
	}

	/// <summary>
	/// Failure action of a rule definition; ExternalRule casts it to the host's ELTERIX_RULE_* codes.
	/// </summary>
	public enum RuleFailureActionCode
	{
		RULE_UNKNOWN_FAILURE_ACTION_CODE = 0,
		RULE_WARNING_FAILURE = 1,
		RULE_INVALIDITY_FAILURE = 4,
		RULE_QTY_BOUNDARY_FAILURE = 7,
		RULE_ABORT_CURRENT_RULE = 8,
		RULE_SKIP_SUCCESSFUL_RULES = 9
	}

	/// <summary>
	/// Whether an added rule runs before or after the device's own rules.
	/// </summary>
	public enum RuleOrderMode
	{
		roBefore = 0,
		roAfter = 1
	}

	/// <summary>
	/// Which changed children GetChangedChildren returns.
	/// </summary>
	public enum DeviceModifyMode
	{
		Any = 0,
		Added = 1,
		Removed = 2,
		Modified = 3
	}

	/// <summary>
	/// Which devices a bound entity follows: the device's physical children or its site content.
	/// </summary>
	public enum BoundEntityType
	{
		BoundEntityTypePhysicalChildren = 0,
		BoundEntityTypeSiteContent = 1
	}

	/// <summary>
	/// Value type of an attribute as the managed API names it (the host's ATTR_TYPE).
	/// </summary>
	public enum NreAttributeType
	{
		STRING = 0,
		INT = 1,
		FLOAT = 2,
		BOOL = 3
	}
}
