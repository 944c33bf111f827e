using System;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    /// <summary>
    /// This class represents a rule's trigger (on validation level): a setting of a property which 
    /// should trigger the rule being verified against device od any of its decedents.
    /// In addition it includes the actual amount of modification taking place
    /// </summary>
    public class Trigger : CategoryWeight
    {
        /// <summary>
        /// Constructs a Trigger instance, setting its basic properties
        /// </summary>
        /// <param name="categoryWeightPair">The trigger's category, and optional weight specified in the rule</param>
        public Trigger(string categoryWeightPair)
            : base(categoryWeightPair)
        {
            // A new trigger starts with nothing accumulated, so Counted is 0 until
            // IncreaseQuantity is called.
            Quantity = 0;
        }

        /// <summary>
        /// Actual amount of modification taking place (not neccessarily a whole bunch of the rule's weight)
        /// </summary>
        public double Quantity
        {
            get;
            set;
        }
        /// <summary>
        /// The number of times the rule is triggered, i.e how many bulk ammounts (of weight) are added
        /// </summary>
        public int Counted
        {
            get
            {
                // With the '-' weight, any positive quantity counts as exactly one trigger,
                // however large the change is.
                if (HasWeight && Weight == -1) // the special '-' weight of a trigger (presumably only) - any change in the category generates a trigger
                {
                    return (Quantity > 0) ? 1 : 0;
                }
                else
                {
                    // Only whole bulks of the weight count, and any remainder is dropped. For
                    // example, quantity 7 with weight 3 gives 2.
                    return (int)Math.Floor(Quantity / Weight);
                }
            }
        }

        /// <summary>
        /// Increase trigger's quantity by given amount
        /// </summary>
        /// <param name="addedQuantity">the amount to be added</param>
        public void IncreaseQuantity(double addedQuantity)
        {
            // Quantities accumulate across calls and are never reset here, so each change must be
            // added only once.
            Quantity = Quantity + addedQuantity;
        }
    }
}
