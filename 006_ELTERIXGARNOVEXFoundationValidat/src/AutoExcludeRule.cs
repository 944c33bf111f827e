/*
 * Takes two parameters: a dash-separated ancestor path and a category. While the tree is walked, a
 * device of that category whose nearest ancestors carry the path's categories, last entry first,
 * is added to the error data's removal list. GetErrorData returns that error data only when at
 * least one device was marked. EvaluateOption applies the same path test to an option, starting
 * from the option's parent device. On a match it marks the option invalid instead of listing a
 * removal.
 */
using System;
using System.Collections.Generic;
using ELTERIX.GARNOVEX.Foundation.ValidationRules;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    /// <summary>
    ///     This rule auto-excludes options for RTR Validation.
    /// </summary>
    public class AutoExcludeRule : ValidationRule, IValidationRule
    {
        #region Constants

        private const int PathIndex = 0;
        private const int CategoryIndex = 1;

        #endregion

        #region Propreties

        private String Category { get; set; }

        private IList<string> PathCategories { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoExcludeRule"/> class.
        /// </summary>
        public AutoExcludeRule()
        {
            MinParameters = 2;
            MaxParameters = 2;
        }

        public override bool InitializeRuleInstance(ValidationInputData input)
        {
            if (!base.InitializeRuleInstance(input))
            {
                return false;
            }

            // Parsing happens only after the base check for exactly two parameters has passed. For
            // example, "A-B-C" gives [A, B, C]: C must be on the parent, B on the grandparent and
            // A on the great-grandparent.
            var heirarchy = input.Parameters[PathIndex].Split('-');
            PathCategories = new List<String>(heirarchy.Length);
            for (var i = 0; i < heirarchy.Length; i++)
            {
                PathCategories.Insert(i, heirarchy[i]);
            }

            Category = input.Parameters[CategoryIndex];

            return true;
        }
        
        /// <summary>
        ///     Marks the device for removal when its ancestors match the exclusion path.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="level">The device's level in the tree structure.</param>
        protected override void SatisfyRuleInternal(ValidateableSKU device, int level)
        {
            if (!device.HasCategory(Category))        
            {
                return;
            }

            ValidateableSKU d;
            var valid = true;
            // The path is walked from its last entry backwards while climbing parents. Only as
            // many ancestors as there are path entries are checked. Running out of parents before
            // the path ends fails the match.
            int j = PathCategories.Count - 1;
            d = device.ParentVSKU;
            
            while (j >= 0)
            {
                if (d == null || !d.HasCategory(PathCategories[j]))
                {
                    valid = false;
                    break;
                }
                j--;
                d = d.ParentVSKU;
            }

            if (valid)
            {
                ErrorData.AddPhysicalComponentToRemoveList(device, false);
            }
        }          

        /// <summary>
        /// Gets the error data.
        /// </summary>
        /// <returns></returns>
        public ValidationRuleErrorData GetErrorData()
        {
            // Returns null when no device was marked, so callers receive error data only when
            // there is something to remove.
            return ErrorData.RemoveComponents.Count == 0 ? null : ErrorData;
        }
        public bool EvaluateOption(Option option)
        {
            // Returns false only when the option has no device or no parent device. Every other
            // path returns true.
            if (option.OptionalDevice == null)
            {
                return false;
            }
            Device optionDevice=option.ParentDevice;
            if (optionDevice == null)
            {
                return false;
            }

          
            var inputOptionVSKU = new ValidateableSKU(option.OptionalDevice);
            if (!inputOptionVSKU.HasCategory(Category))
            {
                // Options outside the category are left untouched.
                return true;
            }

            var d = new ValidateableSKU(optionDevice);
            bool valid = true;
            int j = PathCategories.Count - 1;

            var sku = d;
            // The parent device stands in for the first ancestor and must carry the last path
            // entry. The loop then continues from its parent with the second-to-last entry. With a
            // one-entry path the loop is skipped and the option matches.
            if (sku == null || !sku.HasCategory(PathCategories[j]))
            {
                return true;     
            }

            j = PathCategories.Count - 2;
            sku = d.ParentVSKU;
            while (j >= 0)
            {
                if (sku == null || !sku.HasCategory(PathCategories[j]))
                {
                    valid = false;
                    break;
                }
                j--;
                sku = sku.ParentVSKU;
            }
            
            if (valid)
            {
                // A matching option is marked invalid, records this rule's type name and gets the
                // wording when one is set. The method still returns true.
                option.IsValid =false;
                option.AddFailedRuleDescriptor(this.GetType().Name);

                if (ErrorData !=null && ErrorData.Wording != null)
                {
                    option.AddError(ErrorData.Wording);
                }                

            }

            return true;
        }
    }
}
