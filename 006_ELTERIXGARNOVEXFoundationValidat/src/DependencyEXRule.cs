/*
 * Extends DependencyRule so that it can change the configuration rather than only check it. The
 * category parameter may be written "X-Y": X is the category to supply and Y is an enemy category
 * whose components are removed before attaching. An optional fifth parameter "EXACT" demands an
 * exact count. ExpandDevices relies on the tree walk having set ErrorData.AttachDevice. Derived
 * classes decide through OnlyExistingComponents whether new components may be attached or only
 * existing quantities changed.
 */
using System;
using System.Linq;
using ELTERIX.GARNOVEX.Foundation.ValidationRules;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public abstract class DependencyEXRule : DependencyRule, IExpandRule
    {
        #region Constants

        private const Int32 ExactQuantityIndex = 4;
        private const String ExactQuantityKeyWord = "EXACT";

        #endregion

        //{Trigger Category,Optional Amount,Optional Category,Optional ExactQuantity(keyword EXACT)}
        #region Properties

        public abstract Boolean OnlyExistingComponents { get; }

        protected String EnemyCategory { get; private set; }

        private Boolean ExactQuantity { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DependencyEXRule"/> class.
        /// </summary>
        public DependencyEXRule()
        {
            // This runs after the DependencyRule constructor, so it raises the maximum from 4 to
            // 5. The minimum of 3 set there stays.
            MaxParameters = 5;
            MustHaveWording = false;
        }

        protected override Boolean SetAndValidateParamters(ValidationInputData input)
        {
            if (!base.SetAndValidateParamters(input))
            {
                return false;
            }

            // IndexOf > 0 means a leading dash does not split the text. "Disk-Tape" gives Category
            // "Disk" and EnemyCategory "Tape". Any segments beyond the second are dropped.
            if (Category.IndexOf('-') > 0)
            {
                var categoryArr = Category.Split('-');
                Category = categoryArr[0];
                EnemyCategory = categoryArr[1];
            }

            if (input.Parameters.Length <= ExactQuantityIndex)
            {
                return true;
            }
            // Exactness needs all five parameters, with the fifth equal to "EXACT" ignoring case.
            ExactQuantity = input.Parameters.Length == MaxParameters
                            && input.Parameters[ExactQuantityIndex].ToUpper() == ExactQuantityKeyWord;

            return true;
        }

        #region Public Methods

        /// <summary>
        /// The method tries to increase the BOM of the device till it will comply supply the rule.
        /// </summary>
        /// <returns>True if a change in the device was made.</returns>
        public Boolean ExpandDevices()
        {
            // The call is made for its side effect: it sets RequestedAmount to the smallest
            // trigger count times the per-device amount. For example, counts 3 and 2 with 1.5 per
            // device give 3.0. An amount of 2.5 rounds up to 3 on the next line.
            IsRuleSatisfied();
            var normalizedDevices = (Int32) Math.Ceiling(RequestedAmount);
            // In exact mode only equality counts as satisfied. Otherwise having at least the
            // required count is enough.
            if ((ExactQuantity && normalizedDevices == CountedChildren) 
                || (!ExactQuantity && normalizedDevices <= CountedChildren))
            {
              return false;                
            }
            var device = ErrorData.AttachDevice.GetComponentsWithCategory(Category).FirstOrDefault();
            if (device != null)
            {
                // An existing component gets its quantity replaced by the rounded amount, not
                // increased by it.
                device.Quantity = normalizedDevices;
                return true;
            }

            if (OnlyExistingComponents)
            {
                return false;
            }
            foreach (var option in ErrorData.AttachDevice.GetOptionalComponentsWithCategory(Category))
            {
                if (option.HasCategory(Category))
                {
                    // Components of the enemy category are removed before the replacement is
                    // attached.
                    foreach (var virtualSKU in ErrorData.AttachDevice.GetComponentsWithCategory(this.EnemyCategory))
                    {
                        virtualSKU.Remove();

                    }
                    // Only the first option that matches is attached. The method reports a change
                    // regardless of what Attach returns.
                    ErrorData.AttachDevice.Attach(option.Name, normalizedDevices);
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
