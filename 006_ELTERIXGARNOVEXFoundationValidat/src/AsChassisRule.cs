/*
 * Applies a rule with exactly three parameters: a trigger category, a component category and a
 * dash-separated list of property names. InitializeRuleInstance resets the collected components
 * and parses the parameters. SatisfyRule then calls SatisfyRuleInternal for each device in the
 * tree. That step collects every component-category device and records the listed property values
 * of the level-1 trigger device. ExpandDevices runs last, for each collected component. It removes
 * the component's trigger-category children whose recorded properties differ. When anything other
 * than exactly one such child remains, it attaches every optional trigger-category component whose
 * properties all match the recorded values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    /// <summary>
    /// Holds state between the tree walk and ExpandDevices. The property values recorded while
    /// walking are the reference that ExpandDevices compares against.
    /// </summary>
    public class AsChassisRule : BaseRule, IExpandRule
    {
        private const Int32 TriggerCategoryIndex = 0;
        private const Int32 ComponentCategoryIndex = 1;
        private const Int32 ListPropertyIndex = 2;

        private String TriggerCategory { get; set; }
        /// <summary>
        /// Keys are the property names from the third parameter. Values are the ones recorded from
        /// the trigger device, or an empty string until a value is found.
        /// </summary>
        private Dictionary<string, string> ListProperty { get; set; }

        private String ComponentCategory { get; set; }

        /// <summary>
        /// Filled during the walk and read by ExpandDevices. It is recreated on each
        /// InitializeRuleInstance call, so results from earlier runs are not carried over.
        /// </summary>
        private List<ValidateableSKU> ComponentsNeedService { get; set; }



        public AsChassisRule()
        {
            MinParameters = 3;
            MaxParameters = 3;
        }

        protected override Boolean SetAndValidateParamters(ValidationInputData input)
        {
            if (!base.SetAndValidateParamters(input))
            {
                return false;
            }
            TriggerCategory = input.Parameters[TriggerCategoryIndex];
            // Each of the three parameters must be non-blank, otherwise initialization fails.
            if (String.IsNullOrWhiteSpace(TriggerCategory.Trim()))
            {
                return false;
            }
            ComponentCategory = input.Parameters[ComponentCategoryIndex];
            if (String.IsNullOrWhiteSpace(ComponentCategory.Trim()))
            {
                return false;
            }
            String listPropertyString = input.Parameters[ListPropertyIndex];
            if (String.IsNullOrWhiteSpace(listPropertyString.Trim()))
            {
                return false;
            }
            const String ValuesSeparator = "-";
            // For example, "Speed-Size" gives the keys "Speed" and "Size". A repeated name such as
            // "A-A" makes Dictionary.Add throw.
            String[] propertyStrings = listPropertyString.Split(ValuesSeparator.ToCharArray());
            ListProperty = new Dictionary<string, string>();
            foreach (String s in propertyStrings)
            {
                // The empty string is the starting value. If the trigger device lacks a property,
                // any component that has a value for it counts as different.
                ListProperty.Add(s, String.Empty);
            }
            return true;
        }

        public override Boolean InitializeRuleInstance(ValidationInputData input)
        {
            // The list is created before the base call, so it exists even when parameter
            // validation fails.
            ComponentsNeedService = new List<ValidateableSKU>();
            if (!base.InitializeRuleInstance(input))
            {
                return false;
            }
            return true;
        }

        protected sealed override void SatisfyRuleInternal(ValidateableSKU device, int level)
        {
            // Collection happens at any level the walk reaches, not only at level 1.
            if (device.HasCategory(ComponentCategory))
            {
                ComponentsNeedService.Add(device);
            }
            // Only a level-1 trigger device supplies reference values. If several are visited, the
            // later one overwrites each property it has.
            if (level == 1 && device.HasCategory(TriggerCategory))
            {
                String value;
                // The keys are copied with ToList, so entries are written without changing the
                // dictionary while its own key collection is being enumerated.
                foreach (string s in ListProperty.Keys.ToList())
                {
                    if (device.TryGetPropertyValue(s, out value))
                    {
                        ListProperty[s] = value;
                    }
                }
            }
        }

        public Boolean ExpandDevices()
        {
            Boolean changed = false;
            foreach (ValidateableSKU componentNeedService in ComponentsNeedService)
            {
                List<ValidateableSKU> componentTobeRemoved = new List<ValidateableSKU>();
                // Every mismatching component is collected, and all of them are removed after the
                // loop.
                foreach (ValidateableSKU component in componentNeedService.GetComponentsWithCategory(TriggerCategory))
                {
                    {
                        String value;
                        // Keys and values of a Dictionary enumerate in matching order, so
                        // ElementAt(index) on each gives one name-value pair. A property the
                        // component lacks does not count as a mismatch here.
                        for (var index = 0; index < ListProperty.Count; index++)
                        {
                            string s = ListProperty.Keys.ElementAt(index);
                            string t = ListProperty.Values.ElementAt(index);
                            if (component.TryGetPropertyValue(s, out value))
                            {
                                if (value != t)
                                {
                                    componentTobeRemoved.Add(component);
                                    break;
                                }
                            }
                        }
                    }
                }
                if (componentTobeRemoved.Count != 0)
                {
                    foreach (ValidateableSKU sku in componentTobeRemoved)
                    {
                        // Removal runs only after enumeration has finished, so
                        // GetComponentsWithCategory is not changed while it is being iterated.
                        sku.TheDevice.Remove();
                    }
                }
                // The query runs again after removal. Exactly one remaining trigger component
                // counts as a change, even when nothing was removed.
                if (componentNeedService.GetComponentsWithCategory(TriggerCategory).Count() == 1)
                {
                    changed = true;
                }
                else
                {
                    foreach (ValidateableSKU component in componentNeedService.GetOptionalComponentsWithCategory(TriggerCategory))
                    {
                        String value;
                        Boolean canAttach = true;
                        // Unlike the removal check, a missing property blocks attaching. The loop
                        // stops at the first property that is missing or different. Example: the
                        // recorded values {Speed:"10", Size:"2"} against an option with Speed 10
                        // and no Size give canAttach false.
                        for (var index = 0; index < ListProperty.Count; index++)
                        {
                            string s = ListProperty.Keys.ElementAt(index);
                            string t = ListProperty.Values.ElementAt(index);
                            if (component.TryGetPropertyValue(s, out value))
                            {
                                if (value == t)
                                {
                                    continue;
                                }
                                canAttach = false;
                            }
                            else
                            {
                                canAttach = false;
                            }
                            break;
                        }
                        if (canAttach)
                        {
                            // Every matching option is attached, not only the first one. A change
                            // is reported when Attach returns a non-null result.
                            if (componentNeedService.Attach(component) != null)
                            {
                                changed = true;
                            }
                        }
                    }
                }
            }
            return changed;
        }
    }
}
