/*
 * Requires the weight counted in Category to be an exact multiple of RequestedAmount; a
 * non-positive amount never passes and produces no suggestion.
 */
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class MultiRule : QuantityRule
    {
        
        protected override bool IsRuleSatisfied()
        {
            if (RequestedAmount <= 0)
                return false;

            return CountedChildren % RequestedAmount == 0;
        }

        protected override void HandleCategoryAnswered(ValidateableSKU device)
        {
            base.HandleCategoryAnswered(device);

            ErrorData.AddPhysicalComponentToRemoveList(device);
        }

        protected sealed override void SetErrorData()
        {
            if (RequestedAmount <= 0)
                return;
            // Example: amount 4 and counted 6 suggest adding 2 to reach 8, or removing 2 to reach
            // 4.
            ErrorData.SetOptionalComponents(Category, RequestedAmount - (CountedChildren % RequestedAmount));
            ErrorData.SetRemoveComponentsQuantity(CountedChildren % RequestedAmount, Category);
        }
    }


}
