/*
 * Allows at most one unit of each catalog number within one category. SatisfyRuleInternal sums
 * device quantities per catalog number and queues a device for removal once its total exceeds 1.
 * GetErrorData reports when any total exceeds 1. EvaluateOption rejects options whose catalog
 * number is already present and caps the rest at a quantity of 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    internal class SingleQuantityRule : ValidationRule, IValidationRule
    {
        private const int CategoryIndex = 0;

        private string Category { get; set; }
        private Dictionary<string, int> SKUs { get; set; }


        public SingleQuantityRule()
        {
            MinParameters = 1;
            MaxParameters = 1;
        }


        public sealed override bool InitializeRuleInstance(ValidationInputData input)
        {
            if (!base.InitializeRuleInstance(input))
                return false;

            // The category is read here rather than in SetAndValidateParamters, so it stays unset
            // until InitializeRuleInstance passes the base check.
            Category = input.Parameters[CategoryIndex];
            SKUs = new Dictionary<string, int>();

            return true;
        }


        protected sealed override void SatisfyRuleInternal(ValidateableSKU device, int level)
        {
            foreach (var category in device.AllCategories)
            {
                if(category != Category)
                    continue;

                int quantity;
                var deviceQuantity = device.Quantity;
                // Totals accumulate across devices: two devices of catalog X with quantity 1 each
                // give 2, and the second is queued for removal.
                if (SKUs.TryGetValue(device.CatalogNumber, out quantity))
                    SKUs[device.CatalogNumber] = SKUs[device.CatalogNumber] + deviceQuantity;
                else
                    SKUs.Add(device.CatalogNumber, deviceQuantity);

                if (SKUs[device.CatalogNumber] > 1)
                {
                    ErrorData.AddPhysicalComponentToRemoveList(device);
                }
            }
        }


        public ValidationRuleErrorData GetErrorData()
        {
            var hasProblem = false;
            foreach (var amount in SKUs.Values)
            {
                if (amount > 1)
                {
                    hasProblem = true;
                    break;
                }
            }

            if(!hasProblem)
                return null;

            return ErrorData;
        }


        public bool EvaluateOption(NreAPI.Option option)
        {
            var device = option.OptionalDevice;
            if (device == null)
                return false;

            var dummyOption = new ValidateableSKU(device);

            var all = dummyOption.AllCategories;
            var containsCategory = false;

            foreach (var category in all)
            {
                if (category != Category)
                    continue;

                containsCategory = true;
                break;
            }

            if(!containsCategory)
                return true;

            int quantity;
            if (SKUs.TryGetValue(dummyOption.CatalogNumber, out quantity))
            {
                // Any recorded entry, even a total of 1, rejects the option, since adding it would
                // make at least 2.
                option.IsValid = false;
                option.AddFailedRuleDescriptor(GetType().Name);
                if (ErrorData != null && ErrorData.Wording != null)
                {
                    option.AddError(ErrorData.Wording);
                }
                return true;
            }

            // -1 means no cap yet; otherwise the smaller of the existing cap and 1 is kept.
            if (option.MaximumQuantityAllowed == -1)
                option.MaximumQuantityAllowed = 1;
            else
                option.MaximumQuantityAllowed = Math.Min(option.MaximumQuantityAllowed, 1);

            return true;
        }
}
}
