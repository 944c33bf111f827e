/*
 * Enforces an upper bound: the weight counted in Category may not exceed RequestedAmount. Counting
 * comes from QuantityRule, and a violation asks for the excess to be removed. EvaluateOption marks
 * options invalid when they would push the total over, and caps how many of an option may be
 * taken. When RequestedAmount is 0 at CreateErrorData time, the rule is informational and queues
 * nothing for removal.
 */
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    using System;
    using NreAPI;
    public class MaximumRule : QuantityRule
    {


        protected override bool IsRuleSatisfied()
        {
            return IsRuleSatisfiedLogic();
        }

        protected bool IsRuleSatisfiedLogic(double optionalSKUWeight = 0)
        {
            // optionalSKUWeight lets EvaluateOption test the total as if the option were already
            // added.
            return RequestedAmount >= optionalSKUWeight + CountedChildren;
        }

        private bool isInformational;
        protected override void CreateErrorData(ValidationInputData input)
        {
            base.CreateErrorData(input);

            isInformational = RequestedAmount == 0;
        }

        protected override void HandleCategoryAnswered(ValidateableSKU device)
        {
            base.HandleCategoryAnswered(device);

            if (isInformational == true) return;

            ErrorData.AddPhysicalComponentToRemoveList(device);
        }

        protected sealed override void SetErrorData()
        {
            // Example: 5 counted against a limit of 3 asks to remove 2.
            ErrorData.SetRemoveComponentsQuantity(CountedChildren - RequestedAmount, Category);
        }

        public override bool EvaluateOption(Option option)
        {
            if (isInformational == true) return true;

            var device = option.OptionalDevice;
            if (device == null)
                return false;

            var dummyOption = new ValidateableSKU(device);

            if (!dummyOption.HasCategory(Category))
                return true;

            var childrenAmount = dummyOption.GetFullWeight(Category);
            var isRuleSatisfied = IsRuleSatisfiedLogic(childrenAmount);

            if (option.IsValid)
                option.IsValid = isRuleSatisfied; 

            if (!isRuleSatisfied)
            {
                option.AddFailedRuleDescriptor(GetType().Name);
                if (ErrorData != null && ErrorData.Wording != null)
                {
                    option.AddError(ErrorData.Wording);
                }
                return true;
            }

            // The else pairs with the inner if, so a cap is set only when the option carries
            // weight, and -1 means no cap yet. Example: limit 4, counted 1 and option weight 1.5
            // give (4-1)/1.5 = 2.
            if (childrenAmount > 0)
            if (option.MaximumQuantityAllowed == -1)
                option.MaximumQuantityAllowed = (int)((RequestedAmount - CountedChildren) / childrenAmount);
            else
                option.MaximumQuantityAllowed = Math.Min(option.MaximumQuantityAllowed, (int)((RequestedAmount - CountedChildren) / childrenAmount));

            return true;
        }
    }
}
