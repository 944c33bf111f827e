/*
 * Rule that reports products which SearchComponentHelper marks as ignored and queues them for
 * removal. Evaluate checks the root device first, then walks its physical subtree to collect the
 * ignored devices. CheckOptions marks ignored optional devices as invalid rather than rejecting
 * the whole list.
 */
using Solbetia.NreRules.Context;
using ElterixAPI;
using NreAPI;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.NreRules.Rules
{
    public class AvoidNonOrderableRule : RuleBase
    {
        public AvoidNonOrderableRule(RuleContext ruleContext)
            : base(ruleContext)
        {

        }
        
        public override int Evaluate()
        {
            // When the root device itself is ignored, the rule fails at once, without walking its
            // children or filling the remove list.
            if (SearchComponentHelper.ShouldBeIgnored(ThisDevice))
            {
                string msgT = string.Format("Product {0} is not available and could not be valid.", ThisDevice);
                SetErrorMsg(msgT);
                SetRuleTitle(msgT);
                return -1;
            }
            var toDrop = new List<NreAPI.Device>();
            CollectIgnored(ThisDevice, toDrop);
            if (toDrop.Any())
            {
                string msg = "Configuration contains non available products.";
                SetErrorMsg(msg);
                SetRuleTitle(msg);
                foreach (var d in toDrop)
                {
                    // Each collected device is queued for removal at its full quantity.
                    AppendToRemoveList(d, d.Int32Quantity);
                }
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Depth-first walk. Once a son is ignored it is collected and its own descendants are not
        /// visited, so only the topmost ignored device of each branch is queued.
        /// </summary>
        private void CollectIgnored(Device dev, List<Device> toDrop)
        {
            var physSons = dev.GetPhysicalSons(true);
            foreach (Device physSon in physSons)
            {
                if (SearchComponentHelper.ShouldBeIgnored(physSon))
                {
                    toDrop.Add(physSon);
                }
                else
                {
                    CollectIgnored(physSon, toDrop);
                }
            }

        }

        /// <summary>
        /// Always returns true. Rejection is reported through each option's IsValid flag, and any
        /// ErrorMessages already on a failed option are replaced.
        /// </summary>
        public override bool CheckOptions(List<Option> options)
        {
            foreach (var opt in options)
            {
                if (opt.OptionalDevice != null && SearchComponentHelper.ShouldBeIgnored(opt.OptionalDevice.ProductID))
                {
                    opt.AddFailedRuleDescriptor(this.GetType().Name);
                    opt.IsValid = false;
                    opt.ErrorMessages = new List<string> { "Product " + opt.OptionalDevice.Name + " is not available and should be removed." };
                }
            }
            return true;
        }
    }
}
