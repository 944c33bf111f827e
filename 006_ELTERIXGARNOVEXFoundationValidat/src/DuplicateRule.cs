/*
 * Takes two parameters, an amount and a category, and adds copies of a device until the counted
 * weight of that category reaches the amount. During the walk, every device of the category adds
 * its full weight to a running total, and the last such device is remembered. ExpandDevices does
 * nothing when nothing was counted or the total already equals the amount. A device on the
 * "PIGGYBACK" platform has its quantity set directly. Otherwise, when the total is short, more
 * copies of the remembered device are attached to the ruled device.
 */
using System;
using System.Linq;
using ELTERIX.GARNOVEX.Foundation.ValidationRules;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class DuplicateRule : BaseRule, IExpandRule
    {
        //{Amount,Category}
        public DuplicateRule()
        {
            MinParameters = 2;
            MaxParameters = 2;
        }

        #region Constants

        private const Int32 AmountIndex = 0;
        private const Int32 CategoryIndex = 1;

        #endregion

        #region Properties

        private String Category { get; set; }

        private Double RequestedAmount { get; set; }

        private ValidateableSKU Descendant { get; set; }

        private Double CountedChildren { get; set; }

        private ValidateableSKU RuledDevice { get; set; }

        #endregion

        #region - Protected Methods -

        protected sealed override Boolean SetAndValidateParamters(ValidationInputData input)
        {
            if (!base.SetAndValidateParamters(input))
            {
                return false;
            }
            RuledDevice = input.RuledDevice;
            Double tempAmount;           //will false if not a number
            // A non-numeric amount makes initialization fail.
            if (!Double.TryParse(input.Parameters[AmountIndex], out tempAmount))
            {
                return false;
            }
            RequestedAmount = tempAmount;

            Category = input.Parameters[CategoryIndex];
            if (String.IsNullOrWhiteSpace(Category.Trim()))
            {
                return false;
            }

            return true;
        }

        public sealed override Boolean InitializeRuleInstance(ValidationInputData input)
        {
            if (!base.InitializeRuleInstance(input))
            {
                return false;
            }
            // The total is reset on each initialization, so counts do not accumulate across runs.
            CountedChildren = 0;

            return true;
        }

        protected sealed override void SatisfyRuleInternal(ValidateableSKU device, Int32 level)
        {
            if (!device.HasCategory(Category))
            {
                return;
            }
            // Counting uses GetFullWeight, while ExpandDevices divides by GetWeight.
            Double weight = device.GetFullWeight(Category);
            // Overwritten for each matching device, so the last one visited is the one that gets
            // copied or resized.
            Descendant = device;
            CountedChildren += weight;
        }

        #endregion

        #region Public Methods

        public Boolean ExpandDevices()
        {
            // Descendant is only assigned when something was counted, so with a total of zero
            // there is no device to work from.
            if (CountedChildren == 0)
            {
                //As this option is for duplicate, if there is 'Dup. Ch.'(normally hard drives), 
                //it has to go through the logic to make sure
                //it doesn't exceed allowance.
                return false;
            }
            if (CountedChildren == RequestedAmount)
            {
                //already ready
                return false;
            }

            if (Descendant.TheDevice.PlatformType == "PIGGYBACK")
            {
                // This runs before the over-amount check, so it can also lower the quantity.
                // Example: an amount of 6 with weight 4 gives Ceiling(1.5) = 2.
                Descendant.Quantity = (Int32)Math.Ceiling(RequestedAmount / Descendant.GetWeight(Category));
                return true;
            }

            if (CountedChildren > RequestedAmount)
            {
                //can't remove components
                return false;
            }

            // Here 0 < CountedChildren < RequestedAmount, so the modulo leaves CountedChildren
            // unchanged. Example: amount 4, counted 1, weight 2 gives Ceiling(3 / 2) = 2 copies.
            var count = Math.Ceiling((RequestedAmount - CountedChildren % RequestedAmount) / Descendant.GetWeight(Category));

            var devices = RuledDevice.Attach(Descendant.Name, (Int32)count);

            // A change is reported only when Attach returned at least one device.
            return devices != null && devices.Count() > 0;

        }

        #endregion
    }
}
