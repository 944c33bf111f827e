/*
 * Adds a missing result component when a trigger component is present. SetAndValidateParamters
 * reads the trigger and result categories and keeps the ruled device. SatisfyRuleInternal records
 * whether either category was seen. ExpandDevices attaches a result component from the ruled
 * device's option classes when the trigger is present without a result.
 */
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class ResultRule : BaseRule, IExpandRule
    {
        private const int TriggerCategoryIndex = 0;
        private const int ResultCategoryIndex = 1;

        private string TriggerCategory { get; set; }
        private bool HasTrigger { get; set; }
        private string ResultCategory { get; set; }
        private bool HasResult { get; set; }

        private ValidateableSKU RuledDevice { get; set; }


        public ResultRule()
        {
            MinParameters = 2;
            MaxParameters = 2;
        }


        protected sealed override bool SetAndValidateParamters(ValidationInputData input)
        {
            if (!base.SetAndValidateParamters(input))
                return false;

            RuledDevice = input.RuledDevice;

            TriggerCategory = input.Parameters[TriggerCategoryIndex];
            if (string.IsNullOrWhiteSpace(TriggerCategory.Trim()))
                return false;

            ResultCategory = input.Parameters[ResultCategoryIndex];
            if (string.IsNullOrWhiteSpace(ResultCategory.Trim()))
                return false;

            HasTrigger = false;
            HasResult = false;

            return true;
        }

        protected sealed override void SatisfyRuleInternal(ValidateableSKU device, int level)
        {
            if (device.HasCategory(TriggerCategory))
            {
                HasTrigger = true;
                return;
            }

            // A device matching the trigger is not also counted as a result.
            if (device.HasCategory(ResultCategory))
               HasResult = true;
        }


        public bool ExpandDevices()
        {
            // Stops at the first optional component in the result category for which Attach
            // returns non-null, so at most one is added per call; false means nothing was
            // attached.
            if (!HasTrigger || HasResult)
                return false;

            foreach (var option in RuledDevice.OptionClasses)
            {
                foreach (var optionalDevice in option.OptionalComponents)
                    if (optionalDevice.HasCategory(ResultCategory) && RuledDevice.Attach(optionalDevice) != null)
                        return true;
            }
            
            return false;
        }
    }
}
