using System;
using System.Collections.Generic;
using System.Linq;

using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    /// <summary>
    /// The behavioral extension to a component-device (SKU) pulled into a validateable component (tree node)
    /// </summary>
    public static class ValidateableSKUExtensions
    {
        /// <summary>
        /// Casts a component-device (SKU) into a validateable component (tree node). this ctor. for when the instance
        /// is a raw device, rather than a cloak device (for the more comprehensive one, see the respective override extension method)
        /// </summary>
        /// <param name="validateableSKU">The component-device (SKU) to be cast</param>
        /// <returns>The built validateable component</returns>
        /// <remarks>
        /// Internal ctor. - Shared Components instance are created outside (static class cahce)
        /// </remarks>

        public static ValidateableSKU AsValidateableSKU(this Device validateableSKU)
        {
            return new ValidateableSKU(validateableSKU);
        }

        /// <summary>
        /// Casts a component-device (SKU) into a validateable component (tree node)
        /// </summary>
        /// <param name="validateableSKU">The component-device (SKU) to be cast</param>
        /// <returns>The built validateable component</returns>
        /// <remarks>
        /// Internal ctor. - Shared Components instance are created outside (static class cahce)
        /// </remarks>
        public static ValidateableSKU AsValidateableSKU(this DeviceDecorator validateableSKU)
        {
            // A null decorator yields null instead of a wrapper. ParentVSKU and the Ancestors loop
            // depend on this to end at the root.
            return validateableSKU == null ? null : new ValidateableSKU(validateableSKU.TheDevice);
        }
    }

    /// <summary>
    /// The Validation Rules active interface to a validateable component (tree node) - an extension to a component-device (SKU)
    /// </summary>
    public class ValidateableSKU
    {
        #region Fields

        /// <summary>
        /// These are the property names read for the ';'-separated category list and for the
        /// default weight.
        /// </summary>
        private const string CategoryPropertyName = "VrCategory";
        private const string WeightPropertyName = "VrWeight";

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a ValidateableSKU instance from a generic NreAPI.Device instance
        /// </summary>
        /// <param name="validateableSKU">The NreAPI.Device from which construction should be made</param>
        public ValidateableSKU(Device validateableSKU)
        {
            // The SKU is captured once, so later changes to the device need a new ValidateableSKU.
            SKU = validateableSKU.AsSKU();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The underlying original SKU (dynamically constructed from the cloaked device). Needs to be changed if any change is done in the actual device in the meantime!
        /// </summary>
        protected SKU SKU { get; private set; }

        public NreAPI.Device TheDevice { get { return SKU.TheDevice; } }

        public string Name { get { return SKU.Name; } }

        public string CatalogNumber { get { return SKU.CatalogNumber; } }

        public int Quantity { get { return SKU.Quantity; } set { SKU.Quantity = value; } }

        public IEnumerable<ValidateableOptionClass> OptionClasses { get { return from optionClass in SKU.OptionClasses 
                                                                                    select optionClass.AsValidateableOptionClass(); } }

        public IEnumerable<ValidateableSKU> OptionalComponents { get { return from sku in SKU.OptionalComponents 
                                                                                select sku.AsValidateableSKU(); } }

        /// <summary>
        /// Only first-level components are included, not deeper descendants.
        /// </summary>
        public IEnumerable<ValidateableSKU> AllComponents { get { return (from component in SKU.FirstLevelComponents 
                                                                            where component != null
                                                                            select component.AsValidateableSKU()); } }


        #endregion

        #region Methods

        public string GetAttributeValue(string attributeName)
        {
            return SKU.GetAttributeValue(attributeName);
        }

        public bool HasProperty(string propertyName)
        {
            return SKU.HasProperty(propertyName);
        }

        public bool TryGetPropertyValue(string propertyName, out string value)
        {
            return SKU.TryGetPropertyValue(propertyName ,out value);
        }

        public bool TryGetPropertyValue(string propertyName, out double value, double defaultValue = 0)
        {
            return SKU.TryGetPropertyValue(propertyName, out value, defaultValue);
        }

        public bool TryGetPropertyValue(string propertyName, out int value, int defaultValue = 0)
        {
            return SKU.TryGetPropertyValue(propertyName, out value, defaultValue);
        }

        public void SetPropertyValue(string propertyName, object value)
        {
            SKU.SetPropertyValue(propertyName, value);
        }

        /// <summary>
        /// The result is null when nothing is found, through the null check of the decorator
        /// overload.
        /// </summary>
        public ValidateableSKU Find(string componentName)
        {
            return SKU.Find(componentName).AsValidateableSKU();
        }

        public ValidateableSKU Attach(string componentName)
        {
            return SKU.Attach(componentName).AsValidateableSKU();
        }

        public ValidateableSKU Attach(ValidateableSKU component)
        {
            return SKU.Attach(component.SKU).AsValidateableSKU();
        }

        public IEnumerable<ValidateableSKU> Attach(string componentName, int amount = 1)
        {
            return from component in SKU.Attach(componentName, amount)
                   select component.AsValidateableSKU();
        }

        public ValidateableSKU Chassis { get { return SKU.Chassis.AsValidateableSKU(); } }

        public bool IsFixed { get { return SKU.IsFixed; } }

        public IEnumerable<ValidateableSKU> GetComponentsWithProperty(string propertyName)
        {
            return from sku in SKU.GetComponentsWithProperty(propertyName)
                   select sku.AsValidateableSKU();
        }

        public IEnumerable<ValidateableSKU> GetOptionalComponentsWithProperty(string propertyName)
        {
            return from sku in SKU.GetOptionalComponentsWithProperty(propertyName)
                   select sku.AsValidateableSKU();
        }

        public bool Remove()
        {
            return SKU.Remove();
        }

        public ValidateableSKU ParentVSKU { get { return SKU.ParentSKU.AsValidateableSKU(); } }

        public IEnumerable<ValidateableSKU> GetAllChildInstances(string catalogNumber)
        {
            return from sku in SKU.GetAllChildInstances(catalogNumber)
                   select sku.AsValidateableSKU();
        }

        /// <summary>
        /// Two wrappers are equal when their underlying SKUs are equal. GetHashCode is not
        /// overridden alongside this, so dictionary keys keyed by ValidateableSKU compare by
        /// reference.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is ValidateableSKU))
                return false;

            return SKU.Equals((obj as ValidateableSKU).SKU);
        }
        #endregion

        #region Categories and weights related methods

        public bool HasCategory(string requestedCategory)
        {
            return GetCategoryWeightPair(requestedCategory) != null;
        }

        public IEnumerable<string> AllCategories
        {
            get
            {
                // The category list is parsed once here and reused for both the count and the
                // loop.
                IEnumerable<CategoryWeight> categoriesWeightsPairs = AllCategoriesWeightsPairs;
                List<string> allCategories = new List<string>(categoriesWeightsPairs.Count());
                foreach (CategoryWeight pair in categoriesWeightsPairs)
                {
                    allCategories.Add(pair.Category);
                }
                return allCategories;
            }
        }

        /// <summary>
        /// The property is re-read and re-split on every access, with one pair per ';'-separated
        /// entry.
        /// </summary>
        private IEnumerable<CategoryWeight> AllCategoriesWeightsPairs
        {
            get
            {
                string categories;
                if (!SKU.TryGetPropertyValue(CategoryPropertyName, out categories))
                {
                    categories = String.Empty;
                }
                string[] categoriesArray = categories.Split(new char[] { ';' });
                List<CategoryWeight> allCategoriesPairs = new List<CategoryWeight>(categoriesArray.Length);
                foreach (string pair in categoriesArray)
                {
                    allCategoriesPairs.Add(new CategoryWeight(pair));
                }
                return allCategoriesPairs;
            }
        }

        private CategoryWeight GetCategoryWeightPair(string category)
        {
            // Returns the first matching pair, so if a category is listed twice only its first
            // weight is used.
            foreach (CategoryWeight pair in AllCategoriesWeightsPairs)
            {
                if (pair.Category == category)
                {
                    return pair;
                }
            }
            return null;
        }

        public ValidateableSKU FindComponentByCategory(string category)
        {
            return GetComponentsWithCategory(category).FirstOrDefault();
        }

        ////
        // This method should be used by rules that should examine all level's components for weight calculation
        // (For example: General Rules - R1, R9)
        ////
        public IEnumerable<ValidateableSKU> GetAllLevelComponentsWithCategory(string category)
        {
            // Walks every level below this device and keeps only physical components that are not
            // option classes.
            return from component in TheDevice.GetSons(true).Cast<Device>()
                   where component.IsPhysical() && !component.IsOptionClass()
                            && component.AsValidateableSKU().HasCategory(category)
                   select component.AsValidateableSKU();
        }

        ////
        // This method should be used by rules that should examine first level's components for weight calculation
        // (For example: Exo Rules - R2, R8)
        ////
        public IEnumerable<ValidateableSKU> GetComponentsWithCategory(string category)
        {
            return from component in SKU.FirstLevelComponents
                   where component != null && component.AsValidateableSKU().HasCategory(category)
                   select component.AsValidateableSKU();
        }

        /// <summary>
        /// This is the total weight over all units. For example, quantity 3 with weight 2 gives 6.
        /// </summary>
        public double GetFullWeight(string category)
        {
            double powerSupplyWeight = GetWeight(category);
            return SKU.Quantity * powerSupplyWeight;
        }

        public double GetWeight(string category)
        {
            CategoryWeight categoryWeightPair = GetCategoryWeightPair(category);
            if (categoryWeightPair == null)
            {
                return 0;
            }
            else
            {
                // A weight set on the category pair takes precedence. Otherwise the SKU-wide
                // weight is used, which defaults to 1.
                return categoryWeightPair.HasWeight ? categoryWeightPair.Weight : Weight;
            }
        }

        private double Weight
        {
            get
            {
                double weight;
                // A missing weight property falls back to 1, while a present value is used as
                // read.
                if (!SKU.TryGetPropertyValue(WeightPropertyName, out weight, 0))
                {
                    weight = 1;
                }
                return weight;
            }
        }

        ////
        // This method should be used by rules that should examine all level's physical sons (and attribute them by category)
        // (For example: General Rules - R8) 
        ////
        public IEnumerable<ValidateableSKU> AllLevelPhysicalSons
        {
            get
            {
                return from component in TheDevice.GetSons(true).Cast<Device>()
                       where component.IsPhysical() && !component.IsOptionClass()
                       select component.AsValidateableSKU();
            }
        }

        ////
        // This method should be used by rules that should examine all level's OptionalComponents for weight calculation
        // (For example: Exo Rules - R2)
        ////
        public IEnumerable<ValidateableSKU> GetOptionalComponentsWithCategory(string category)
        {
            return from sku in SKU.OptionalComponents
                   where sku.AsValidateableSKU().HasCategory(category)
                   select sku.AsValidateableSKU();
        }

        /// <summary>
        /// Sums the unit quantities rather than counting components. For example, two components
        /// with quantities 2 and 3 give 5.
        /// </summary>
        public int GetQuantityOfCategorizedComponents(string category)
        {
            IEnumerable<ValidateableSKU> categorizedComponents = GetComponentsWithCategory(category);
            if (categorizedComponents == null)
            {
                return 0;
            }

            int count = 0;
            foreach (ValidateableSKU sku in categorizedComponents)
            {
                count += sku.Quantity;
            }
            return count;
        }

        public bool HasComponentsWithCategory(string category)
        {
            return GetQuantityOfCategorizedComponents(category) > 0;
        }

        private ICollection<ValidateableSKU> ancestors;

        public ICollection<ValidateableSKU> Ancestors
        {
            get
            {
                // The ancestor list is built once and cached, so it goes stale if the component is
                // moved later.
                if (ancestors == null)
                {
                    ancestors = new List<ValidateableSKU>();
                    // The loop climbs through the parents until ParentVSKU returns null at the
                    // root.
                    for (ValidateableSKU component = this.ParentVSKU; component != null; component = component.ParentVSKU)
                    {
                        ancestors.Add(component);
                    }
                }
                return ancestors;
            }
        }

        public bool IsAncestor(ValidateableSKU ancestor)
        {
            // This uses the list's Contains, so membership relies on the overridden Equals.
            return Ancestors.Contains(ancestor);
        }

        public int InSlot { get { return SKU.InSlot; } }
        #endregion
    }
}
