/*
 * Limits a category's weight to an amount per triggering device. The parameters are trigger
 * categories joined by Constants.Seperator, the per-device amount, the limited category and an
 * optional EXIST flag. The base classes count the limited category, and SatisfyRuleInternal also
 * counts trigger weight. IsRuleSatisfied recomputes RequestedAmount from the smallest trigger
 * count before MaximumRule's comparison and removal quantity use it.
 */
using System;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    internal class MaxDependencyRule : MaximumRule
    {
        private const int TriggerCategoryIndex = 0;
        private const int ExistIndex = 3;

        private Trigger[] TriggerCategories { get; set; }
        private double RequestedAmountPerDevice { get; set; }
        private bool IsExist { get; set; }
        
        public MaxDependencyRule()
        {
            AmountIndex = 1;
            CategoryIndex = 2;

            MinParameters = CategoryIndex + 1;
            MaxParameters = 4; //+ ExistIndex(optional)
        }

        public sealed override bool InitializeRuleInstance(ValidationInputData input)
        {
            if (!base.InitializeRuleInstance(input))
                return false;

            // The amount parsed by QuantityRule is per triggering device; RequestedAmount stays 0
            // until IsRuleSatisfied recomputes it.
            RequestedAmountPerDevice = RequestedAmount;
            RequestedAmount = 0;

            return true;
        }


        protected sealed override bool SetAndValidateParamters(ValidationInputData input)
        {
            if (!base.SetAndValidateParamters(input))
                return false;

            if (string.IsNullOrWhiteSpace(input.Parameters[TriggerCategoryIndex]))
                return false;

            var splitted = input.Parameters[TriggerCategoryIndex].Split(Constants.Seperator);
            var length = splitted.Length;

            TriggerCategories = new Trigger[length];
            for (var i = 0; i < length; i++)
                TriggerCategories[i] = new Trigger(splitted[i]);

            IsExist = false;

            // With exactly three parameters, the optional fourth is never read.
            if (input.Parameters.Length == 3)
                return true;

            var exist = input.Parameters[ExistIndex].ToUpper();
            if (!string.IsNullOrWhiteSpace(exist) && exist == "EXIST")
                IsExist = true;

            return true;
        }


        protected sealed override void SatisfyRuleInternal(ValidateableSKU device, int level)
        {
            base.SatisfyRuleInternal(device, level);
            // Only the first trigger category the device belongs to is counted, so one device
            // never raises two triggers.
            foreach (var category in TriggerCategories)
            {
                if (device.HasCategory(category.Category))
                {
                    category.IncreaseQuantity(device.GetFullWeight(category.Category));
                    return;
                }
            }
        }


        protected override bool IsRuleSatisfied()
        {
            var minimum = TriggerCategories[0].Counted;
            foreach (var category in TriggerCategories)
                minimum = Math.Min(category.Counted, minimum);

            // EXIST turns any trigger presence into a single multiple. Example: triggers counted 2
            // and 3 with 4 per device give RequestedAmount 8, or 4 with EXIST. If any trigger
            // count is 0, the limit is 0.
            if (IsExist && minimum > 0)
                minimum = 1;

            RequestedAmount = minimum * RequestedAmountPerDevice;

            return base.IsRuleSatisfied();
        }

        public override bool EvaluateOption(Option option)
        {
            return base.EvaluateOption(option);
        }
    }
}
