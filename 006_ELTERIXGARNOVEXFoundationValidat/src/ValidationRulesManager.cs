/*
 * Turns rule definitions stored as numbered properties on a device tree into rule objects, runs
 * them over the tree, then reports errors or applies expansions. BuildRulesInstances reads keys
 * such as VrRule3 and VrParameters3 from each device, parses the rule type, and adds the rules
 * that initialize to one of two lists: validation rules or expand rules. SatisfyRules then walks
 * the tree depth-first and hands each device to the matching rules. ValidateDevice follows this
 * with error collection and, only when no error is found, expansion. CheckOptions follows it with
 * option evaluation. Both lists belong to the instance and must be filled before they are read, so
 * building always precedes satisfying.
 */
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using NreAPI;

    #endregion

    /// <summary>
    /// Class ValidationRulesManager
    /// </summary>
    public class ValidationRulesManager : IValidationRulesManager
    {
        /// <summary>
        /// The rule definition
        /// </summary>
        private const string RuleDefinition = "VrRule";
        /// <summary>
        /// The rule parameters
        /// </summary>
        private const string RuleParameters = "VrParameters";
        /// <summary>
        /// The rule wording
        /// </summary>
        private const string RuleWording = "VrWording";
        /// <summary>
        /// The chassis
        /// </summary>
        private const string Chassis = "VrChassis";
        /// <summary>
        /// The one level descendants
        /// </summary>
        private const string OneLevelDescendants = "VrOneLevelDescendants";

        /// <summary>
        /// Gets or sets the validation rules.
        /// </summary>
        /// <value>The validation rules.</value>
        private List<IValidationRule> ValidationRules { get; set; }

        /// <summary>
        /// Gets or sets the expand rules.
        /// </summary>
        /// <value>The expand rules.</value>
        private List<IExpandRule> ExpandRules { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationRulesManager" /> class.
        /// </summary>
        public ValidationRulesManager()
        {
            // Both lists are created once here and this class only ever adds to them; no method in
            // it clears them, so rules built by earlier calls on the same instance stay in place.
            ValidationRules = new List<IValidationRule>();
            ExpandRules = new List<IExpandRule>();
        }

        /// <summary>
        /// Validates the device by the rules.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="multiRulesInstances"> </param>
        /// <param name="handledIndex">Index of the handled.</param>
        /// <returns>List&lt;ValidationRuleData&gt;.</returns>
        public List<ValidationRuleErrorData> ValidateDevice(ValidateableSKU device, bool multiRulesInstances, int handledIndex)
		{
            // A null device yields null, the same value that is returned when validation finds no
            // error.
            if (device == null) { return null; }
            // With errorPrevention false, multiRulesInstances also picks the rule kind. True keeps
            // only expand types and scans indexes from handledIndex to 100 across the whole tree.
            // False keeps only non-expand types, at the single index handledIndex on this device
            // alone.
            BuildRulesInstances(device, null, multiRulesInstances, handledIndex, false);
            // Rules must already be built before this runs; the walk starts at this device with
            // level 0.
            SatisfyRules(device);
            if (ValidationRules != null && ValidationRules.Count > 0)
            {
                // An empty list means rules exist but none reported an error; it is treated like
                // null and falls through to expansion.
                List<ValidationRuleErrorData> errorDatas = GetErrorData();
                if (errorDatas != null && errorDatas.Count > 0)
                {
                    return errorDatas;
                }
            }
            // Expansion runs only when no error data came back, so a device with errors is not
            // expanded by this method.
            ExpandDevices();
            // Null means validation passed; a list is returned only above, and only when it has
            // entries.
            return null;
        }

		/// <summary>
		/// Builds rules of both kinds from index 1 upward, limits the tree scan to the branch that
		/// holds context, satisfies the rules and offers each option to each validation rule.
		/// </summary>
		public bool CheckOptions(ValidateableSKU device, ValidateableSKU context, List<Option> options)
		{
			// A null device returns false, the same result as when no validation rule was built.
			if (device == null) { return false; }

            // TickCount counts milliseconds, so the difference below is the build time in
            // milliseconds that is written to the trace.
            var totalTime1 = System.Environment.TickCount;

            // errorPrevention true bypasses the kind filter, so validation and expand rules are
            // both built; multiRulesInstances true with index 1 scans VrRule1 through VrRule100.
            BuildRulesInstances(device, context, true, 1, true);

            var totalTime2 = System.Environment.TickCount - totalTime1;
            Trace.WriteLine("BuildRulesInstances() " + totalTime2 + " ms");

            SatisfyRules(device);
		    
            // The result only tells whether any validation rule was built; the answers from the
            // individual rules are not combined into it.
            return EvaluateOptions(options);
		}

        /// <summary>
        /// Builds the rules instances.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="context"></param>
        /// <param name="multiRulesInstances"> </param>
        /// <param name="handledIndex"> </param>
        /// <param name="errorPrevention"> </param>
        private void BuildRulesInstances(ValidateableSKU device, ValidateableSKU context, bool multiRulesInstances, int handledIndex, bool errorPrevention)
        {
            // With multiRulesInstances false the body runs once, for handledIndex only. Otherwise
            // the post-increment test covers every index from handledIndex to 100 inclusive:
            // starting at 1, the body runs at 1, and the test 100 < 100 fails only after the body
            // has run at 100.
            int index = handledIndex;
            do
            {
                // Each key is the prefix followed by the decimal index. For example, index 7 reads
                // VrRule7, VrChassis7, VrParameters7, VrWording7 and VrOneLevelDescendants7, all
                // from the same device.
                string ruleDefinitionKey = RuleDefinition + index.ToString();
                string ruleDefinition;
                if (device.TryGetPropertyValue(ruleDefinitionKey, out ruleDefinition))
                {
                    ValidationRuleType validationRuleType;
                    // Parsing ignores case and also accepts numeric text, so "maximum" and "2"
                    // both give Maximum. Text that matches no name makes Enum.Parse throw, and
                    // that index is skipped. Inside a do-while, continue jumps to the while test,
                    // so the index still advances.
                    try { validationRuleType = (ValidationRuleType)Enum.Parse(typeof(ValidationRuleType), ruleDefinition, true); }
                    catch { continue; }

                    // Any type at or above Expand (100) counts as an expand rule.
                    bool isExpandRuleType = IsExpandRuleType(validationRuleType);
                    // Unless errorPrevention is set, the flag lets exactly one kind through. Multi
                    // mode keeps expand rules and single mode keeps validation rules; for example,
                    // a Minimum rule met while multiRulesInstances is true is skipped.
                    if (!errorPrevention && (multiRulesInstances && !isExpandRuleType || !multiRulesInstances && isExpandRuleType))
                    {
                        continue;
                    }

                    string chassisKey = Chassis + index.ToString();
                    string chassis;
                    // A chassis key limits the rule to devices whose Chassis catalog number
                    // appears in the key's list; without the key, the rule applies on any chassis.
                    if (device.TryGetPropertyValue(chassisKey, out chassis))
                    {
                        ValidateableSKU deviceChassis = device.Chassis;
                        // If the rule has a chassis restriction but the device has no chassis, the
                        // rule is dropped for this index.
                        if (deviceChassis == null) { continue; }

                        // Entries are split on ';' and compared exactly, with no trimming and no
                        // case folding. For example, "A1;B2" matches the catalog number "B2" but
                        // not " B2" or "b2".
                        string[] chassisCatalog = chassis.Split(';');

                        bool isMyChassisRule = false;
                        foreach (string chassiscatalog in chassisCatalog)
                        {
                            if (deviceChassis.CatalogNumber == chassiscatalog)
                            {
                                isMyChassisRule = true;
                                break;
                            }
                        }
                        if (!isMyChassisRule) { continue; }
                    }

                    string ruleParamsKey = RuleParameters + index.ToString();
                    string ruleParamsValue;
                    // A missing parameters key or wording key gives an empty string rather than
                    // null.
                    if (!device.TryGetPropertyValue(ruleParamsKey, out ruleParamsValue))
                    {
                        ruleParamsValue = string.Empty;
                    }

                    string ruleWordingKey = RuleWording + index.ToString();
                    string ruleWordingValue;
                    if (!device.TryGetPropertyValue(ruleWordingKey, out ruleWordingValue))
                    {
                        ruleWordingValue = string.Empty;
                    }

                    bool oneLevelDescendants = false;
                    string oneLevelDescendantsKey = OneLevelDescendants + index.ToString();
                    string oneLevelDescendantsValue;
                    // Only the value YES, in any letter case, turns this flag on; any other value,
                    // or a missing key, leaves it false.
                    if (device.TryGetPropertyValue(oneLevelDescendantsKey, out oneLevelDescendantsValue) && 
                        oneLevelDescendantsValue.ToUpper() == "YES")
                    {
                        oneLevelDescendants = true;
                    }

                    // One input object per index carries the device, wording, parameters and flag
                    // into the rule's InitializeRuleInstance.
                    var input = new ValidationInputData(device, ruleWordingValue, ruleParamsValue, oneLevelDescendants);
                    IValidationRule validationRule = null;
                    IExpandRule expandRule = null;

                    // Each case adds its rule only if InitializeRuleInstance returns true; a rule
                    // that fails to initialize is dropped. Unknown and Expand parse successfully
                    // but match no case, so no rule is built for them.
                    switch (validationRuleType)
                    {
                        case ValidationRuleType.Minimum:
                            {
                                validationRule = new MinimumRule();
                                if (validationRule.InitializeRuleInstance(input))
                                {
                                    ValidationRules.Add(validationRule);
                                }
                            }
                            break;
                        case ValidationRuleType.Maximum:
                            {
                                validationRule = new MaximumRule();
                                if (validationRule.InitializeRuleInstance(input))
                                {
                                    ValidationRules.Add(validationRule);
                                }
                            }
                            break;
                        case ValidationRuleType.Dependency:
                            {
                                validationRule = new DependencyRule();
                                if (validationRule.InitializeRuleInstance(input))
                                {
                                    ValidationRules.Add(validationRule);
                                }
                            }
                            break;
                        case ValidationRuleType.MaxDependency:
                            {
                                validationRule = new MaxDependencyRule();
                                if (validationRule.InitializeRuleInstance(input))
                                {
                                    ValidationRules.Add(validationRule);
                                }
                            }
                            break;
                        case ValidationRuleType.Multi:
                            {
                                validationRule = new MultiRule();
                                if (validationRule.InitializeRuleInstance(input))
                                {
                                    ValidationRules.Add(validationRule);
                                }
                            }
                            break;
                        // Both spellings build the same NonValidCombinationRule.
                        case ValidationRuleType.NonValidCombination:
                        case ValidationRuleType.NVC:
                            {
                                validationRule = new NonValidCombinationRule();
                                if (validationRule.InitializeRuleInstance(input))
                                {
                                    ValidationRules.Add(validationRule);
                                }
                            }
                            break;
                        case ValidationRuleType.SKU:
                            {
                                validationRule = new SameSKURule();
                                if (validationRule.InitializeRuleInstance(input))
                                {
                                    ValidationRules.Add(validationRule);
                                }
                            }
                            break;
                        case ValidationRuleType.Informational:
                            {
                                validationRule = new ConstantNotificationRule();
                                if (validationRule.InitializeRuleInstance(input))
                                {
                                    ValidationRules.Add(validationRule);
                                }
                            }
                            break;
                        case ValidationRuleType.ComponentsInfo:
                            {
                                // ComponentsInfo reuses MaximumRule, with "0" put in front of the
                                // given parameters; for example, parameters [X, Y] become [0, X,
                                // Y] before initialization.
                                string[] newParameters = new string[input.Parameters.Length + 1];
                                newParameters[0] = "0";
                                for (int i = 0; i < input.Parameters.Length; i++)
                                {
                                    newParameters[i + 1] = input.Parameters[i];
                                }
                                input.Parameters = newParameters;

                                validationRule = new MaximumRule();
                                if (validationRule.InitializeRuleInstance(input))
                                {
                                    ValidationRules.Add(validationRule);
                                }
                            }
                            break;
                        case ValidationRuleType.Group:
                            {
                                validationRule = new GroupRule();
                                if (validationRule.InitializeRuleInstance(input))
                                {
                                    ValidationRules.Add(validationRule);
                                }
                            }
                            break;
                        case ValidationRuleType.SingleQuantity:
                            {
                                validationRule = new SingleQuantityRule();
                                if (validationRule.InitializeRuleInstance(input))
                                {
                                    ValidationRules.Add(validationRule);
                                }
                            }
                            break;
                        case ValidationRuleType.AutoExclude:
                            {
                                validationRule = new AutoExcludeRule();
                                if (validationRule.InitializeRuleInstance(input))
                                {
                                    ValidationRules.Add(validationRule);
                                }
                            }
                            break;
                        // Result, SiblingHas, Duplicate, ResultEX, SiblingAmount and AsChassis go
                        // to ExpandRules rather than ValidationRules.
                        case ValidationRuleType.Result:
                            {
                                expandRule = new ResultRule();
                                if (expandRule.InitializeRuleInstance(input))
                                {
                                    ExpandRules.Add(expandRule);
                                }
                            }
                            break;
                        case ValidationRuleType.SiblingHas:
                            {
                                expandRule = new SiblingHasRule();
                                if (expandRule.InitializeRuleInstance(input))
                                {
                                    ExpandRules.Add(expandRule);
                                }
                            }
                            break;
                        case ValidationRuleType.Duplicate:
                            {
                                expandRule = new DuplicateRule();
                                if (expandRule.InitializeRuleInstance(input))
                                {
                                    ExpandRules.Add(expandRule);
                                }
                            }
                            break;
                        case ValidationRuleType.ResultEX:
                            {
                                expandRule = new ResultRuleEX();
                                if (expandRule.InitializeRuleInstance(input))
                                {
                                    ExpandRules.Add(expandRule);
                                }
                            }
                            break;
                        case ValidationRuleType.CoupleComponentsInfo:
                            {
                                validationRule = new NonValidCombinationRule();
                                // The flag is set before InitializeRuleInstance, so the rule can
                                // read it while it initializes. Apart from this flag, the case
                                // builds the same rule as NonValidCombination.
                                input.IsInformation = true;
                                if (validationRule.InitializeRuleInstance(input))
                                {
                                    ValidationRules.Add(validationRule);
                                }
                            }
                            break;
                        case ValidationRuleType.SiblingAmount:
                            {
                                expandRule = new SiblingAmountRule();
                                if (expandRule.InitializeRuleInstance(input))
                                {
                                    ExpandRules.Add(expandRule);
                                }
                            }
                            break;
                        case ValidationRuleType.AsChassis:
                            {
                                expandRule = new AsChassisRule();
                                if (expandRule.InitializeRuleInstance(input))
                                {
                                    ExpandRules.Add(expandRule);
                                }
                            }
                            break;
                    }
                }
            } while (multiRulesInstances && index++ < 100);

            // When the scan reaches the context device, context is cleared, so from there down
            // every component is scanned without the context filter.
            if (device.Equals(context)) { context = null; }

            // Only multi mode recurses into components; single mode reads just the given device.
            if (multiRulesInstances)
            {
                foreach (ValidateableSKU component in device.AllComponents)
                {
                    // With a context set, only components that equal it or pass
                    // context.IsAncestor(component) are visited, and other branches are skipped.
                    // Each child starts again at the original handledIndex, not at the advanced
                    // index.
                    if (context == null || component.Equals(context) || context.IsAncestor(component))
                    {
                        BuildRulesInstances(component, context, multiRulesInstances, handledIndex, errorPrevention);
                    }
                }
            }
        }

        /// <summary>
        /// Satisfies the rules for the device
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="level">The level.</param>
        private void SatisfyRules(ValidateableSKU device, int level = 0)
        {
            // A validation rule is handed a device only if that device is its RuledDevice or
            // satisfies device.IsAncestor(RuledDevice).
            if (ValidationRules != null && ValidationRules.Count > 0)
            {
                foreach (IValidationRule validationRule in ValidationRules)
                {
                    if (device.Equals(validationRule.RuledDevice) || device.IsAncestor(validationRule.RuledDevice))
                    {
                        validationRule.SatisfyRule(device, level);
                    }
                }
            }
            // Expand rules have no device filter: each expand rule is handed every device in the
            // tree.
            if (ExpandRules != null && ExpandRules.Count > 0)
            {
                foreach (IExpandRule expandRule in ExpandRules)
                {
                    expandRule.SatisfyRule(device, level);
                }
            }
            // level is a parameter copy, so all components of one device get the same depth: the
            // root is 0, its components 1 and theirs 2.
            level++;
            foreach (ValidateableSKU component in device.AllComponents)
            {
                SatisfyRules(component, level);
            }
        }

        /// <summary>
        /// Gets the error data.
        /// </summary>
        /// <returns>List&lt;ValidationRuleErrorData&gt;.</returns>
        private List<ValidationRuleErrorData> GetErrorData()
        {
            if (ValidationRules == null || ValidationRules.Count == 0) { return null; }

            // The capacity matches the rule count because each rule contributes at most one entry.
            // Rules that return null are left out, so the list can be empty.
            var outputData = new List<ValidationRuleErrorData>(ValidationRules.Count);

            foreach (IValidationRule validationRule in ValidationRules)
            {
                ValidationRuleErrorData errorData = validationRule.GetErrorData();
                if (errorData != null)
                {
                    outputData.Add(errorData);
                }
            }
            return outputData;
        }

		private bool EvaluateOptions(List<Option> options)
		{            
            // Returns false only when no validation rule was built; otherwise the method returns
            // true whatever the rules answered.
            if (ValidationRules == null || ValidationRules.Count == 0){ return false; }

            foreach (Option option in options)
            {
                foreach (IValidationRule validationRule in ValidationRules)
                {
                    // Every option is offered to every validation rule; the bool that comes back
                    // is not used here.
                    validationRule.EvaluateOption(option);
                }
            }
		    return true;
		}

        /// <summary>
        /// Determines whether [is expand rule type] [the specified validation rule type].
        /// </summary>
        /// <param name="validationRuleType">Type of the validation rule.</param>
        /// <returns><c>true</c> if [is expand rule type] [the specified validation rule type]; otherwise, <c>false</c>.</returns>
        private bool IsExpandRuleType(ValidationRuleType validationRuleType)
        {
            // Relies on Expand being 100 and on every expand type coming after it; for example,
            // Result is 101 and AsChassis is 106.
            return validationRuleType >= ValidationRuleType.Expand;
        }

        /// <summary>
        /// Expand all the new result devices
        /// </summary>
        private void ExpandDevices()
        {
            // Expand rules run in the order they were built, and the bool each one returns is
            // ignored.
            foreach (IExpandRule expandRule in ExpandRules)
            {
                expandRule.ExpandDevices();
            }
        }
    }
}
