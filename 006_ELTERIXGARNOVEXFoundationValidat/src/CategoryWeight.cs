/*
 * Parses a "Category$weight" text into a category name, a flag for whether a weight was given, and
 * the weight. For example, "Disk$2" gives Disk, true, 2. "Disk$ANY" in any letter case gives
 * weight -1, "Disk$abc" falls back to 1, and "Disk" gives HasWeight false with weight 1.0. Two
 * instances are equal when category and flag match and, if a weight was given, the weights match
 * too.
 */
using System;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class CategoryWeight
    {
        #region Constants

        private const Char CategoryWeightSeparator = '$';

        #endregion

        #region Properties

        public String Category { get; set; }

        public Boolean HasWeight { get; set; }

        public Double Weight { get; set; }

        #endregion

        #region Constructors

        public CategoryWeight(String categoryWeightPair)
        {
            // Only the first two '$'-separated parts are used. Any later parts are ignored.
            String[] categoryWeight = categoryWeightPair.Split(CategoryWeightSeparator);
            Category = categoryWeight[0];
            HasWeight = categoryWeight.Length > 1;
            if (HasWeight)
            {
                if (categoryWeight[1].ToUpper().Equals("ANY"))
                {
                    Weight = -1;
                    return;
                }
                Double tempWeight;
                // TryParse uses the current culture, so the decimal separator that is accepted
                // depends on it.
                if (!Double.TryParse(categoryWeight[1], out tempWeight))
                {
                    tempWeight = 1;
                }
                Weight = tempWeight;
            }
            else
            {
                Weight = 1.0;
            }
        }

        #endregion

        #region Public Methods

        public override bool Equals(object obj)
        {
            if (!(obj is CategoryWeight))
            {
                return false;
            }
            var categoryWeight = obj as CategoryWeight;
            if (this.Category != categoryWeight.Category)
            {
                return false;
            }
            if (this.HasWeight != categoryWeight.HasWeight)
            {
                return false;
            }
            // When neither side has a weight, the Weight values are not compared.
            if (!this.HasWeight)
            {
                return true;
            }
            return this.Weight == categoryWeight.Weight;
        }

        public override int GetHashCode()
        {
            return this.Category.GetHashCode() + this.HasWeight.GetHashCode() + Weight.GetHashCode();
        }

        #endregion
    }
}
