/*
 * Builds the rule set for the current device and hands it to RuleCompound.GenerateCompound from
 * Evaluate. Root, under-scope or sales-bundle devices get a parent-avoidance rule, min, max and
 * single-product rules for each group of found options that share a path, and rules parsed from
 * "ElterixAggr*" and "ElterixDep*" catalogue properties. Every device gets rules from
 * "ElterixRestrictedQuantity". Each rule is added as a factory lambda, and all rules built by one
 * GenerateCompound call share one RuleContext. Locators are cloned inside each factory, so every
 * rule instance gets its own copy.
 */
using NreAPI;
using Solbetia.NreRules.Context;
using Solbetia.NreRules.Locators;
using Solbetia.NreRules.Rules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.NreRules
{
    public class RulesGenerator : Rule
    {
        /// <summary>
        /// Passes GenerateCompound as a delegate rather than its result, so
        /// RuleCompound.GenerateCompound decides when the compound is built; the method itself
        /// always returns 1.
        /// </summary>
        public override int Evaluate()
        {
            RuleCompound.GenerateCompound(ThisDevice, () => GenerateCompound());
            return 1;
        }
        /// <summary>
        /// Order matters: the option-group rules fill ruleContext.minQtyProductID before the
        /// property-based rules are added. The same ruleContext instance is captured by every rule
        /// factory below.
        /// </summary>
        private RuleCompound GenerateCompound()
        {
            RuleCompound ret = new RuleCompound();
            // Decides both whether the option-group rules are made and which catalogue properties
            // GeneratePropertyBasedRule asks for.
            var bIsRoot = ThisDevice.AmRootOrUnderScopeOrSalesBundle();
            var ruleContext = new RuleContext();
            // Search results are only used in the root branch, but they are fetched for every
            // device.
            var nodes = SearchComponentHelper.SearchOptionsByCriteria(ThisDevice, null, false);

            if (bIsRoot)
            {
                ret.AddRuleDefenition(() => new AvoidParentByQuantityAndOptionClassSecondLevelViolated(ruleContext), NreApiFailureActionCode.UnconfigureAttribute, 1, 1);
                GenereteOCMinAnMaxRules(ruleContext, ret, nodes);
            }

            GeneratePropertyBasedRule(ruleContext, ret, bIsRoot);

            return ret;
        }

        /// <summary>
        /// Resolves each component id to a locator and keeps the last one whose Description is
        /// "Condition" and the last whose Description is "Affected". Ids with any other Description
        /// are ignored. Without both, no rule is added. Min and max of 0 give an NVCRule, a
        /// negative max gives nothing, and any other pair gives a DependencyRule.
        /// </summary>
        private void CreateDependencyRuleFromOC(RuleContext ruleContext, RuleCompound ret, IEnumerable<int> components, int minValue, int maxValue, int factorValue)
        {
            IComponentLocator conditionLocator = null;
            IComponentLocator affectedLocator = null;
            
            foreach(var objectId in components)
            {
                string type;
                var componentLocator = CreateComponentLocator(objectId, out type);
                if (type == "Condition")
                {
                    conditionLocator = componentLocator;
                }
                else if (type == "Affected")
                {
                    affectedLocator = componentLocator;
                }
            }

            if (conditionLocator == null || affectedLocator == null)
            {
                return;
            }

            // Both bounds at zero select NVCRule; the check comes before the negative test, so 0/0
            // never reaches DependencyRule.
            if (minValue == 0 && maxValue == 0)
            {
                ret.AddRuleDefenition(() => new NVCRule(ruleContext) { ConditionLocator = conditionLocator.Clone() as IComponentLocator, AffectedLocator = affectedLocator.Clone() as IComponentLocator }, NreApiFailureActionCode.UnconfigureAttribute, 3, 1);
                return;
            }

            if (maxValue < 0)
            {
                return;
            }

            ret.AddRuleDefenition(() => new DependencyRule(ruleContext)
            {
                Minimum = minValue,
                ConditionComponentLocator = conditionLocator.Clone() as IComponentLocator,
                Maximum = maxValue,
                AfftectedComponentLocator = affectedLocator.Clone() as IComponentLocator,
                Factor = factorValue
            },
                NreApiFailureActionCode.UnconfigureAttribute, 3, 1);
        }

        /// <summary>
        /// Turns a set of component ids into one MinRule and one MaxRule over a shared compound
        /// locator. Ids whose catalogue entry has no Description give a null locator and are
        /// skipped.
        /// </summary>
        private void CreateAgregateRuleFromOC(RuleContext ruleContext, RuleCompound ret, IEnumerable<int> components, int minValue, int maxValue)
        {
            List<IComponentLocator> locatorList = new List<IComponentLocator>();
            foreach(var objectId in components)
             {
                string type;
                var componentLocator = CreateComponentLocator(objectId, out type);

                if (componentLocator != null)
                {
                    locatorList.Add(componentLocator);
                }
             }

           // MinRule is added only for 0 < min <= max; for example, min 2 and max 1 adds no
           // MinRule. MaxRule below is added for any max, including 0 or negative.
           if (minValue > 0 && minValue <= maxValue)
            {
                ret.AddRuleDefenition(() => new MinRule(ruleContext, new CompoundComponentLocator(locatorList.Select((cur) => cur.Clone() as IComponentLocator))) { Qty = minValue }, NreApiFailureActionCode.UnconfigureAttribute, 3, 1);
            }

            ret.AddRuleDefenition(() => new MaxRule(ruleContext, new CompoundComponentLocator(locatorList.Select((cur) => cur.Clone() as IComponentLocator))) { Qty = maxValue }, NreApiFailureActionCode.UnconfigureAttribute, 3, 1);
        }

        /// <summary>
        /// Reads the product's catalogue properties and returns null when "Description" is absent;
        /// otherwise description is set to that text. Keyword properties that are missing leave the
        /// locator fields null.
        /// </summary>
        private IComponentLocator CreateComponentLocator(int id, out string description)
        {
            Dictionary<string, string> properties = Device.GetPropertiesForProductID(new List<string>() { "Name", "Description", "ElterixKeyword", "ElterixProductKeyValue", "ElterixOCKeyValue" }, id);
            string propertyValue = null;
            string propertyName = null;
            string ocPropName = null;
            string ocPropValue = null;
            string prodPropValue = null;
            if (!properties.TryGetValue("Description", out description))
            {
                return null;
            }
            if (properties.TryGetValue("ElterixKeyword", out propertyValue))
            {
                propertyName = propertyValue;
            }
            if (properties.TryGetValue("ElterixOCKeyword", out propertyValue))
            {
                ocPropName = propertyValue;
            }
            if (properties.TryGetValue("ElterixProductKeyValue", out propertyValue))
            {
                ocPropValue = propertyValue;
            }
            if (properties.TryGetValue("ElterixOCKeyValue", out propertyValue))
            {
                prodPropValue = propertyValue;
            }
            // The net mapping is OC_PropertyValue from "ElterixOCKeyValue" and
            // Product_PropertyValue from "ElterixProductKeyValue".
            return new OCProductComponentLocator() { PropertyName = propertyName, OC_PropertyName = ocPropName, OC_PropertyValue = prodPropValue, Product_PropertyValue = ocPropValue, ThisDevice = ThisDevice };
        }

        /// <summary>
        /// Catalogue properties on this product become rules. The Elterix rules are collected first and
        /// generated afterwards, in order of their numeric key suffix.
        /// </summary>
        private void GeneratePropertyBasedRule(RuleContext ruleContext, RuleCompound ret, bool bIsRoot)
        {
            var device = ThisDevice;
            var productID = device.ProductID;

            // Non-root devices ask only for "ElterixRestrictedQuantity", so they never produce
            // aggregate or dependency rules.
            var ret1 = Device.GetPropertiesForProductID(bIsRoot ? new List<string>() { "Prefix:ElterixAggr", "Prefix:ElterixDep", "ElterixRestrictedQuantity" } : new List<string>() { "ElterixRestrictedQuantity" }, productID);
            if (ret1 == null)
            {
                return;
            }

            // Keyed by the number after the keyword, so "ElterixDep2" is generated before "ElterixAggr10".
            // Keys with no numeric suffix share index 0.
            SortedDictionary<int, List<KeyValuePair<string, string>>> delayedMap = new SortedDictionary<int, List<KeyValuePair<string, string>>>();

            foreach (var item in ret1)
            {
                // A key matches only when the keyword is at position 0. Entries with a null value
                // are skipped here and never reach the delayed map.
                if ((item.Key.IndexOf("ElterixAggr") == 0) && (item.Value != null))
                {
                    // Delayed
                    UpdateDelayedMap(delayedMap, item, "ElterixAggr");
                }
                else if (item.Key.IndexOf("ElterixDep") == 0 && (item.Value != null))
                {
                    UpdateDelayedMap(delayedMap, item, "ElterixDep");
                }
                else if (item.Key.Equals("ElterixRestrictedQuantity", StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(item.Value))
                {
                    try
                    {
                        // Non-integer parts are dropped, so "1,2,x,4" yields 1, 2 and 4. The query
                        // is deferred LINQ, so the split and parse run whenever RestrictedQtyRule
                        // enumerates it, not inside this try block.
                        var qtys = item.Value.Split(',').Select(cur =>
                        {
                            int count = 0;
                            return new { bStatus = int.TryParse(cur, out count), tmp = count };
                        }).Where(cur => cur.bStatus).Select(cur => cur.tmp);
                        ret.AddRuleDefenition(() => new RestrictedQtyRule(qtys), NreApiFailureActionCode.UnconfigureAttribute, 4, 3);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // SortedDictionary enumerates in ascending key order, so index 0 entries come first,
            // then 1, 2 and so on.
            foreach (var delayedItem in delayedMap)
            {
                foreach (var item in delayedItem.Value)
                {
                    if ((item.Key.IndexOf("ElterixAggr") == 0) && (item.Value != null))
                    {
                        // Delayed
                        GenerateRules(ret, device, item, (cur1, cur2, cur3, cur4, cur5) => GenerateAggrigateRule(ruleContext, cur1, cur2, cur3, cur4, cur5));
                    }
                    else if (item.Key.IndexOf("ElterixDep") == 0 && (item.Value != null))
                    {
                        GenerateRules(ret, device, item, (cur1, cur2, cur3, cur4, cur5) => GenerateDependRule(ruleContext, cur1, cur2, cur3, cur4, cur5));
                    }
                }
            }
        }

        /// <summary>
        /// Files an entry under the integer after the keyword. "ElterixAggr12" goes to 12, while
        /// "ElterixAggr" and "ElterixAggrX" go to 0. Entries with the same index keep their arrival order.
        /// </summary>
        private static void UpdateDelayedMap(SortedDictionary<int, List<KeyValuePair<string, string>>> delayedMap, KeyValuePair<string, string> item, string keyword)
        {
            // Index stays 0 when the key equals the keyword exactly, since there is no suffix to
            // parse.
            int index = 0;
            if (item.Key.Length > keyword.Length)
            {
                // The suffix must be a whole int; "ElterixDep2a" fails to parse and lands on 0.
                if (!int.TryParse(item.Key.Substring(keyword.Length), out index))
                {
                    index = 0;
                }
            }

            List<KeyValuePair<string, string>> list = null;
            if (!delayedMap.TryGetValue(index, out list))
            {
                list = new List<KeyValuePair<string, string>>();
                delayedMap.Add(index, list);
            }

            list.Add(item);
        }

        /// <summary>
        /// Splits the value on ';'. The first segment and second segment are name strings, and each
        /// later segment is split on ',' and passed to the callback with them. For example,
        /// "P;Q;1,2,a,b;3,4,c,d" makes two callback calls, with ["1","2","a","b"] and then
        /// ["3","4","c","d"]. A value with fewer than three segments makes no call.
        /// </summary>
        private static void GenerateRules(RuleCompound ret, Device device, KeyValuePair<string, string> item, Action<Device, RuleCompound, string, string, string[]> method)
        {
            var splittedVal = item.Value.Split(';').ToArray();

            string ocPropName = null;
            string propName = null;
            int index = 0;
            foreach (var curCategory in splittedVal)
            {
                index++;
                if (index == 1)
                {
                    propName = curCategory;
                }
                else if (index == 2)
                {
                    ocPropName = curCategory;
                }
                else
                {
                    var splittedItem = curCategory.Split(',');
                    method(device, ret, propName, ocPropName, splittedItem);
                }
            }
        }

        /// <summary>
        /// Expects at least seven values: min, max, factor, then two condition locator values and
        /// two affected locator values. Extra values are ignored. An empty min, max or factor
        /// counts as 0, while any non-integer text drops the whole entry.
        /// </summary>
        private static void GenerateDependRule(RuleContext ruleContext, Device device, RuleCompound ret, string ocPropName, string propName, string[] values)
        {
            int min = 0;
            int totalCount = values.Count();
            if (values.Count() < 7)
            {
                return;
            }

            if (!string.IsNullOrEmpty(values[0]) && !int.TryParse(values[0], out min))
            {
                // Failed parse
                return;
            }

            int max = 0;
            if (!string.IsNullOrEmpty(values[1]) && !int.TryParse(values[1], out max))
            {
                // Failed parse
                return;
            }

            int factor = 0;
            if (!string.IsNullOrEmpty(values[2]) && !int.TryParse(values[2], out factor))
            {
                // Failed parse
                return;
            }

            OCProductComponentLocator conditionLocator = new OCProductComponentLocator() { OC_PropertyValue = values[3], Product_PropertyValue = values[4], PropertyName = propName, OC_PropertyName = ocPropName, ThisDevice = device };
            OCProductComponentLocator affectedLocator = new OCProductComponentLocator() { OC_PropertyValue = values[5], Product_PropertyValue = values[6], PropertyName = propName, OC_PropertyName = ocPropName, ThisDevice = device };
            // This test uses the raw strings, so ",,0,..." leaves min and max at 0 but skips
            // NVCRule. That entry becomes a DependencyRule with Maximum 0.
            if (values[0] == "0" && values[1] == "0")
            {
                ret.AddRuleDefenition(() => new NVCRule(ruleContext) { ConditionLocator = conditionLocator.Clone() as IComponentLocator, AffectedLocator = affectedLocator.Clone() as IComponentLocator }, NreApiFailureActionCode.UnconfigureAttribute, 5, 1);
                return;
            }
            else if (max < 0)
            {
                return;
            }

            ret.AddRuleDefenition(() => new DependencyRule(ruleContext) { Minimum = min, ConditionComponentLocator = conditionLocator.Clone() as IComponentLocator, Maximum = max, AfftectedComponentLocator = affectedLocator.Clone() as IComponentLocator, Factor = factor }, NreApiFailureActionCode.UnconfigureAttribute, 5, 1);
        }

        /// <summary>
        /// Expects min, max, then pairs of locator values, each pair giving one locator. A trailing
        /// unpaired value is ignored. Entries with max &lt;= 0 or an unparsable min or max add no
        /// rules. Example: "1,3,A,a,B,b" gives two locators, a MinRule with Qty 1 and a MaxRule
        /// with Qty 3.
        /// </summary>
        private static void GenerateAggrigateRule(RuleContext ruleContext, Device device, RuleCompound ret, string ocPropName, string propName, string[] values)
        {
            int min = 0;
            int count = values.Count();
            if (count < 3)
            {
                return;
            }

            if (!string.IsNullOrEmpty(values[0]) && !int.TryParse(values[0], out min))
            {
                // Failed parse
                return;
            }

            int max = 0;
            if (!string.IsNullOrEmpty(values[1]) && !int.TryParse(values[1], out max))
            {
                // Failed parse
                return;
            }

            if (max <= 0)
            {
                return;
            }

            List<IComponentLocator> locatorList = new List<IComponentLocator>();
            // Pairs start at index 2 and step by 2. With exactly three values the loop never runs,
            // and the rules below are built over an empty compound locator.
            for (int index = 2; index + 1 < count; index = index + 2)
            {
                if (index+1 >= count)
                {
                    break;
                }

                OCProductComponentLocator locator = new OCProductComponentLocator() { PropertyName = propName, OC_PropertyName = ocPropName, OC_PropertyValue = values[index], Product_PropertyValue = values[index + 1], ThisDevice = device };
                locatorList.Add(locator);
            }

            // Unlike the max guard above, min may be 0 or empty; MinRule then is skipped while
            // MaxRule is still added.
            if (min > 0 && min <= max)
            {
                ret.AddRuleDefenition(() => new MinRule(ruleContext, new CompoundComponentLocator(locatorList.Select((cur) => cur.Clone() as IComponentLocator))) { Qty = min }, NreApiFailureActionCode.UnconfigureAttribute, 3, 2);
            }

            ret.AddRuleDefenition(() => new MaxRule(ruleContext, new CompoundComponentLocator(locatorList.Select((cur) => cur.Clone() as IComponentLocator))) { Qty = max }, NreApiFailureActionCode.UnconfigureAttribute, 3, 3);
        }

        /// <summary>
        /// Groups the found option nodes by their full path, joined with ':'. Path [10, 20] gives
        /// key "10:20" and reads limits from product 20, the last id. Nodes with a null or empty
        /// path are left out. Each group's node ids become the components of any MinRule, MaxRule
        /// or SingleProductRule made from that product's properties.
        /// </summary>
        private void GenereteOCMinAnMaxRules(RuleContext ruleContext, RuleCompound ret, IEnumerable<SearchComponentNode> nodes)
        {
            foreach (var curGroup in nodes.Where((cur) => cur.Path != null && cur.Path.Any()).GroupBy((cur) => string.Join(":", cur.Path.Select((cur1) => cur1.ToString()))))
            {
                // All nodes in a group have the same joined path, so the first node's path stands
                // for the group.
                IEnumerable<int> path = curGroup.FirstOrDefault().Path;
                List<int> components = curGroup.Select((cur) => cur.ID).ToList();

                int productID = path.LastOrDefault();
                
                // A last path id of 0 skips the group entirely.
                if (productID != 0)
                {
                    Dictionary<string, string> ocProperties = Device.GetPropertiesForProductID(new List<string>() { "Name", "Description", "ElterixMinQtyValue", "ElterixMaxQtyValue", "ElterixIsSingleProductOC" }, productID);
                    string value = null;
                    string descriptionLocal = null;
                    int minValue = 0;
                    int maxValue = 0;
                    int isSingleOC = 0;

                    if (ocProperties != null)
                    {
                        ocProperties.TryGetValue("Name", out value);
                    }

                    if (ocProperties != null && ocProperties.TryGetValue("Description", out value))
                    {
                        descriptionLocal = value;
                    }
                    if (ocProperties != null && ocProperties.TryGetValue("ElterixMinQtyValue", out value))
                    {
                        // TryParse sets the out value to 0 on failure, so a missing or malformed
                        // limit counts as 0 and adds no rule.
                        int.TryParse(value, out minValue);
                    }

                    if (ocProperties != null && ocProperties.TryGetValue("ElterixMaxQtyValue", out value))
                    {
                        int.TryParse(value, out maxValue);
                    }

                    if (ocProperties != null && ocProperties.TryGetValue("ElterixIsSingleProductOC", out value))
                    {
                        int.TryParse(value, out isSingleOC);
                    }

                    if (minValue > 0)
                    {
                        // Records each component id once in the shared context's minQtyProductID,
                        // so the ids stay unique across groups as well as within one.
                        if (components != null && ruleContext != null)
                        {
                            foreach(var productId in components)
                            {
                                if(!ruleContext.minQtyProductID.Contains(productId))
                                    ruleContext.minQtyProductID.Add(productId);
                            }
                        }

                        ret.AddRuleDefenition(() => new MinRule(ruleContext, new OCComponentLocator() { ComponentProductIds = components, ItemPath = path, GroupName = descriptionLocal }) { Qty = minValue }, NreApiFailureActionCode.UnconfigureAttribute, 3, 1);
                    }

                    if (maxValue > 0)
                    {
                        ret.AddRuleDefenition(() => new MaxRule(ruleContext, new OCComponentLocator() { ComponentProductIds = components, ItemPath = path, GroupName = descriptionLocal }) { Qty = maxValue }, NreApiFailureActionCode.UnconfigureAttribute, 3, 1);
                    }

                    // Any positive integer turns the single-product rule on; "1" and "5" act the
                    // same.
                    if (isSingleOC > 0)
                    {
                        ret.AddRuleDefenition(() => new SingleProductRule(ruleContext, new OCComponentLocator() { ComponentProductIds = components, ItemPath = path, GroupName = descriptionLocal }), NreApiFailureActionCode.UnconfigureAttribute, 3, 1);
                    }
                }
            }
        }
    }
}
