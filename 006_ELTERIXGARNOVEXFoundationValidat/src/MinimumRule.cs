/*
 * Enforces a lower bound on the weight counted in Category. MinimumAbsRule holds the comparison,
 * the shortfall suggestion and the minimum quantity an option must be taken in. MinimumRule adds
 * an optional third parameter that lets the rule pass when nothing in the category is present.
 */
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    using System;
    using NreAPI;
    public abstract class MinimumAbsRule : QuantityRule
    {
        protected override bool IsRuleSatisfied()
        {
            return RequestedAmount <= CountedChildren;
        }

        protected override void SetErrorData()
        {
            ErrorData.SetOptionalComponents(Category, RequestedAmount - CountedChildren);
        }

        public override bool EvaluateOption(Option option)
        {
            var device = option.OptionalDevice;
            if (device == null)
                return false;

            var dummyOption = new ValidateableSKU(device);
            if (!dummyOption.HasCategory(Category))
                return true;
            var childrenAmount = dummyOption.GetFullWeight(Category);

            // Example: 5 required, 2 counted and option weight 2 give ceil(1.5) = 2. A minimum
            // already met yields a negative value, which Math.Max ignores.
            option.MinimumQuantityAllowed = Math.Max(option.MinimumQuantityAllowed, (int)Math.Ceiling((RequestedAmount - CountedChildren) / childrenAmount));

            return true;
        }
    }

    public class MinimumRule : MinimumAbsRule
    {
        private const int OptionalIndex = 2;

        public bool Optional; 

        public MinimumRule()
        {
            MaxParameters = 3;
        }


        protected override bool SetAndValidateParamters(ValidationInputData input)
        {
            if (!base.SetAndValidateParamters(input))
                return false;

            // An absent or BLANK third parameter, in any case, leaves Optional at false; any other
            // value sets it only when it reads OPTIONAL in any case.
            if (input.Parameters.Length <= OptionalIndex || input.Parameters[OptionalIndex].ToUpper() == "BLANK")
                return true;

            Optional = input.Parameters[OptionalIndex].ToUpper() == "OPTIONAL";
  
            return true;
        }

        protected override bool IsRuleSatisfied()
        {
            if (Optional && CountedChildren == 0)
                return true;

            return base.IsRuleSatisfied();
        }
    }
}
