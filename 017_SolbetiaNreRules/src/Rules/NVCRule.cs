/*
 * Forbids the condition and affected groups from holding items together. Evaluate passes when
 * either group is empty; otherwise it queues every device of both groups for full removal and
 * fails. Missing locators make it fail, unlike the other rules here. CheckOptions rejects affected
 * options once the condition group has items, and also condition options once the affected group
 * has quantity.
 */
using System.Linq;
using Solbetia.NreRules.Locators;
using NreAPI;

namespace Solbetia.NreRules.Rules
{
    public class NVCRule : RuleBase
    {
        public NVCRule(Context.RuleContext ruleContext)
            : base(ruleContext)
        {

        }

        public IComponentLocator ConditionLocator { get; set; }
        public IComponentLocator AffectedLocator { get; set; }
        public override int Evaluate()
        {
            if (ConditionLocator == null || AffectedLocator == null)
            {
                // Missing locators fail the rule outright, with no message or removals.
                return -1;
            }
            var condItems = new System.Collections.Generic.List<Device>();
            // A group counts as empty only when its quantity info is null or empty and no devices
            // were collected.
            if (Utils.IsNullOrEmpty(ConditionLocator.GetQtyInfo(ThisDevice, condItems)) && condItems.Count == 0)
            {
                return 1;
            }
            var affectItems = new System.Collections.Generic.List<Device>();
            if (Utils.IsNullOrEmpty(AffectedLocator.GetQtyInfo(ThisDevice, affectItems)) && affectItems.Count == 0)
            {
                return 1;
            }
            //fail the rule and remove it all
            foreach (var device in condItems)
            {
                // Each device is queued for its whole quantity, in both groups.
                AppendToRemoveList(device, device.Int32Quantity, true);
            }
            foreach (var device in affectItems)
            {
                AppendToRemoveList(device, device.Int32Quantity, true);
            }
            string errorMsg = Utils.GetNVCErrorMessage(ConditionLocator.GroupName, AffectedLocator.GroupName);
            SetErrorMsg(errorMsg);
            SetRuleTitle(errorMsg);
            return -1;
        }

        public override bool CheckOptions(System.Collections.Generic.List<Option> options)
        {
            if (ConditionLocator == null || AffectedLocator == null || options == null)
            {
                return true;
            }
            var conItems = new System.Collections.Generic.List<Device>();
            if (Utils.IsNullOrEmpty(ConditionLocator.GetQtyInfo(ThisDevice, conItems)) && conItems.Count == 0)
            {
                return true;
            }
            // The affected side uses a summed total, so devices whose quantities sum to zero do
            // not block condition options.
            int affQty = Utils.GetQtyInfoTotal(AffectedLocator, ThisDevice, new System.Collections.Generic.List<Device>()).Int32Qty;

            foreach (var option in options)
            {
                // Any affected option is rejected once the condition group has items, whatever
                // their quantity.
                if (AffectedLocator.IsMatch(option))
                {
                    option.AddFailedRuleDescriptor(this.GetType().Name);
                    option.IsValid = false;
                    // Both branches use the same message, naming the option's device and the
                    // affected group.
                    option.ErrorMessages = new string[] { Utils.GetOptionNVCErrorMessage(option.OptionalDevice.Name, AffectedLocator.GroupName) }.ToList();
                }
                else if (affQty > 0 && ConditionLocator.IsMatch(option))
                {
                    option.AddFailedRuleDescriptor(this.GetType().Name);
                    option.IsValid = false;
                    option.ErrorMessages = new string[] { Utils.GetOptionNVCErrorMessage(option.OptionalDevice.Name, AffectedLocator.GroupName) }.ToList();
                }
            }
            return true;
        }
    }
}
