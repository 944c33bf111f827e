/*
 * Copies a descendant onto sibling devices that lack it. SatisfyRuleInternal collects devices in
 * the sibling category and remembers the name of a device in the descendant category.
 * ExpandDevices then attaches a component by that name to each collected sibling for which Find
 * returns null. InitializeRuleInstance must run first, since it creates the list and clears the
 * name.
 */
using System.Collections.Generic;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SiblingHasRule : BaseRule, IExpandRule
    {
        private const int SiblingCategoryIndex = 0;
        private const int ChildCategoryIndex = 1;
        
        private string SiblingsCategory { get; set; }
        private List<ValidateableSKU> Siblings { get; set; }
        
        private string DescendantsCategory { get; set; }
        private string DescendantName { get; set; }

        public SiblingHasRule()
        {
            MinParameters = 2;
            MaxParameters = 2;
        }


        protected override bool SetAndValidateParamters(ValidationInputData input)
        {
            if (!base.SetAndValidateParamters(input))
                return false;

            SiblingsCategory = input.Parameters[SiblingCategoryIndex];
            if (string.IsNullOrWhiteSpace(SiblingsCategory.Trim()))
                return false;

            DescendantsCategory = input.Parameters[ChildCategoryIndex];
            if (string.IsNullOrWhiteSpace(DescendantsCategory))
                return false;

            return true;
        }


        public override bool InitializeRuleInstance(ValidationInputData input)
        {
            if (!base.InitializeRuleInstance(input))
                return false;

            Siblings = new List<ValidateableSKU>();
            DescendantName = string.Empty;

            return true;
        }


        protected sealed override void SatisfyRuleInternal(ValidateableSKU device, int level)
        {
            if (device.HasCategory(SiblingsCategory))
            {
                Siblings.Add(device);
                return;
            }

            if (device.HasCategory(DescendantsCategory))
                DescendantName = device.Name;
        }


        public bool ExpandDevices()
        {
            if (string.IsNullOrWhiteSpace(DescendantName))
                return false;

            var isSomethingAdded = false;
            foreach (var sibling in Siblings)
            {
                // Every sibling is tried, and the result is true if at least one Attach returned
                // non-null.
                if (sibling.Find(DescendantName) == null && sibling.Attach(DescendantName) != null)
                    isSomethingAdded = true;
            }

            return isSomethingAdded;
        }
    }
}
