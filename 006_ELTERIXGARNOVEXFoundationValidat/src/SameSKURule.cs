/*
 * Requires every device in one category to share a single catalog number. SatisfyRuleInternal
 * records the catalog number of each matching device and queues the device for removal.
 * GetErrorData reports once two or more distinct numbers are seen. EvaluateOption repeats the
 * check on a copy, as if the option were added.
 */
using System.Collections.Generic;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SameSKURule : ValidationRule, IValidationRule
    {
        private const int CategoryIndex = 0;

        private string Category { get; set; }
        private Dictionary<string, bool> SKUs { get; set; }


        public SameSKURule()
        {
            MinParameters = 1;
            MaxParameters = 1;
        }


        protected sealed override bool SetAndValidateParamters(ValidationInputData input)
        {
            if (!base.SetAndValidateParamters(input))
                return false;

            Category = input.Parameters[CategoryIndex];
            if (string.IsNullOrWhiteSpace(Category.Trim()))
                return false;

            return true;
        }


        public sealed override bool InitializeRuleInstance(ValidationInputData input)
        {
            if (!base.InitializeRuleInstance(input))
                return false;
            SKUs = new Dictionary<string, bool>();

            return true;
        }


        protected sealed override void SatisfyRuleInternal(ValidateableSKU device, int level)
        {
            if (!device.HasCategory(Category))
                return;

            // Only the dictionary's keys decide the result; the stored value is never tested.
            SKUs[device.CatalogNumber] = true;
            ErrorData.AddPhysicalComponentToRemoveList(device);
        }


        public ValidationRuleErrorData GetErrorData()
        {
            if (SKUs.Keys.Count <= 1)
                return null;

            return ErrorData;
        }


        public bool EvaluateOption(Option option)
        {
            var device = option.OptionalDevice;
            if (device == null)
                return false;

            var dummyOption = new ValidateableSKU(device);
            var dummyDict = new Dictionary<string, bool>();
            foreach (var catalog in SKUs)
            {
                dummyDict.Add(catalog.Key, catalog.Value);
            }

            if (!dummyOption.HasCategory(Category))
                return true;

            dummyDict[dummyOption.CatalogNumber] = true;
            // Example: with X recorded, an option with catalog X keeps one key and passes, while Y
            // makes two keys and fails.
            var isTrue = dummyDict.Keys.Count <= 1;

            // IsValid is only lowered, so an earlier rejection is kept.
            if (option.IsValid)
                option.IsValid = isTrue;

            if (!isTrue)
            {
                option.AddFailedRuleDescriptor(GetType().Name);
                if (ErrorData != null && ErrorData.Wording != null)
                {
                    option.AddError(ErrorData.Wording);
                }
            }
            return true;
        }
    }
}
