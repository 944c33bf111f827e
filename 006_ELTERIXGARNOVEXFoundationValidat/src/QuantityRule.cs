/*
 * Base for rules that compare the summed weight of one category with a requested amount.
 * SetAndValidateParamters reads the amount and the category at AmountIndex and CategoryIndex.
 * SatisfyRuleInternal adds each matching device's weight to CountedChildren. GetErrorData calls
 * IsRuleSatisfied and, only on failure, SetErrorData before returning ErrorData. Subclasses move
 * the indices and parameter limits in their constructors.
 */
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public abstract class QuantityRule : ValidationRule, IValidationRule
    {
        private int _amountIndex;
        private int _categoryIndex;

        protected string Category { get; set; }
        protected double RequestedAmount { get; set; }
        protected double CountedChildren { get; set; }

        public QuantityRule()
        {
            AmountIndex = 0;
            CategoryIndex = 1;
            
            // By default there are exactly two parameters: the amount, then the category.
            MinParameters = CategoryIndex + 1;
            MaxParameters = CategoryIndex + 1;
        }

        protected int AmountIndex {
            get { return this._amountIndex; }
            set { this._amountIndex = value; }
        }

        protected int CategoryIndex
        {
            get { return this._categoryIndex; }
            set { this._categoryIndex = value; }
        }


        protected override bool SetAndValidateParamters(ValidationInputData input)
        {
            if (!base.SetAndValidateParamters(input))
                return false;

            double requestedAmount;
            // A non-numeric amount fails validation; the amount is parsed as a double, so values
            // like 1.5 are accepted.
            if (!double.TryParse(input.Parameters[AmountIndex], out requestedAmount))
                return false;

            RequestedAmount = requestedAmount;

            Category = input.Parameters[CategoryIndex];
            if (string.IsNullOrWhiteSpace(Category.Trim()))
                return false;

            return true;
        }


        protected override void SatisfyRuleInternal(ValidateableSKU device, int level)
        {
            if(device.HasCategory(Category))
                HandleCategoryAnswered(device);
        }


        public ValidationRuleErrorData GetErrorData()
        {
            // Null means no error. SetErrorData runs only after IsRuleSatisfied, so a subclass
            // that updates RequestedAmount there, as MaxDependencyRule does, has it current.
            if (IsRuleSatisfied())
                return null;

            SetErrorData();
            return ErrorData;
        }

        protected abstract bool IsRuleSatisfied();

        protected abstract void SetErrorData();

        public virtual bool EvaluateOption(NreAPI.Option option)
        {
            return true;
        }

        protected virtual void HandleCategoryAnswered(ValidateableSKU device)
        {
            CountedChildren += device.GetFullWeight(Category);
        }
    }
}
