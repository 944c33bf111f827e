using System;
using System.Linq;
using ELTERIX.GARNOVEX.Foundation.ValidationRules;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    /// <summary>
    ///     This rule states that there is a need to ensure certain Trigger device exists in conjunction with additional device.
    ///     When each Trigger is satisfied the additional device must appear according to quantity..
    /// </summary>
    public class DependencyRule : MinimumAbsRule
    {
        //<Category>10#10$10-<Category>10#10$10-<Category>10#10$10-<Category>10#10$10-<Category to attach to etc>
        //<Category>10#10$10-<Category>10#10$10-<Category attach to>$10
        #region Constants

        private const Int32 TriggerCategoryIndex = 0;
        private const Int32 AttachableCategoryIndex = 3;

        #endregion

        #region Properties

        private Trigger[] TriggerCategories { get; set; }

        private String AttachableCategory { get; set; }

        /// <summary>
        ///     The amount of additional device according to the amount of Trigger devices exist.
        /// </summary>
        private Double RequestedAmountPerDevice { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DependencyRule"/> class.
        /// </summary>
        public DependencyRule()
        {
            AmountIndex = 1;
            CategoryIndex = 2;
            MinParameters = CategoryIndex + 1;
            MaxParameters = 4;
            AttachableCategory = String.Empty;
        }

        public sealed override Boolean InitializeRuleInstance(ValidationInputData input)
        {
            if (!base.InitializeRuleInstance(input))
            {
                return false;
            }

            // The parsed amount is stored as a per-trigger rate. RequestedAmount is computed again
            // in IsRuleSatisfied.
            RequestedAmountPerDevice = RequestedAmount;
            RequestedAmount = 0;

            return true;
        }

        protected override Boolean SetAndValidateParamters(ValidationInputData input)
        {
            if (!base.SetAndValidateParamters(input))
            {
                return false;
            }
            if (String.IsNullOrWhiteSpace(input.Parameters[TriggerCategoryIndex]))
            {
                return false;
            }
            var categoryArr = input.Parameters[TriggerCategoryIndex].Split('-');
            var length = categoryArr.Length;
            TriggerCategories = new Trigger[length];

            for (var i = 0; i < length; i++)
            {
                TriggerCategories[i] = new Trigger(categoryArr[i]);
            }
            if (input.Parameters.Length <= AttachableCategoryIndex
                || input.Parameters[AttachableCategoryIndex].ToUpper() == "BLANK")
            {
                return true;
            }
            AttachableCategory = input.Parameters[AttachableCategoryIndex];

            return true;
        }

        /// <summary>
        ///     Counts the trigger devices and remembers the device to attach to.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="level">The device's level in the tree structure.</param>
        protected sealed override void SatisfyRuleInternal(ValidateableSKU device, Int32 level)
        {
            // The base walk runs first so the required category is still counted. Attach device
            // and trigger counts are tracked after it.
            base.SatisfyRuleInternal(device, level);

            // remember the device the additional devices are attached to
            if (!String.IsNullOrWhiteSpace(AttachableCategory) && device.HasCategory(AttachableCategory))
            {
                ErrorData.AttachDevice = device;
            }

            // A device is counted toward only the first trigger category it matches.
            foreach (var t in TriggerCategories)
            {
                if (device.HasCategory(t.Category))
                {
                    t.IncreaseQuantity(device.GetFullWeight(t.Category));
                    return;
                }
            }
        }

        /// <summary>
        ///     Checks if the Trigger device exists.
        /// </summary>
        /// <returns>True if the Trigger device exists</returns>
        protected override Boolean IsRuleSatisfied()
        {
            // The smallest trigger count sets the demand. With counts 4 and 2 at a rate of 1.5,
            // the requested amount is 3.
            var minPartOfAll = TriggerCategories[0].Counted;
            foreach (var t in TriggerCategories)
            {
                minPartOfAll = Math.Min(t.Counted, minPartOfAll);
                
            }
            RequestedAmount = minPartOfAll * RequestedAmountPerDevice;
            return base.IsRuleSatisfied();
        }
    }
}
