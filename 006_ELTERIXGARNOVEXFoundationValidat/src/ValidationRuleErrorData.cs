using System;
using System.Collections.Generic;
using NreAPI;
using System.Text;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    /// <summary>
    /// This is the base class for all rules' errors
    /// </summary>
    public class ValidationRuleErrorData : BaseValidationData
    {
        private ValidateableSKU _attachDevice;

        /// <summary>
        /// The collection of devices that should be added incase it is suggested as the error response to the customer
        /// </summary>
        public Dictionary<ValidateableSKU, int> AddComponents { get; set; }
        /// <summary>
        /// The collection of devices that should be removed incase it is suggested as the error response to the customer
        /// </summary>
        public Dictionary<ValidateableSKU, int> RemoveComponents { get; set; }
        /// <summary>
        /// Should add components to wording or not
        /// </summary>
        public bool AddComponentsToWording { get; set; }
        /// <summary>
        /// The device to which devices should be attached incase it is suggested as the error response to the customer.
        /// </summary>
        public ValidateableSKU AttachDevice
        {
            get
            {
                // With no explicit attach target, suggestions attach to the ruled device.
                if (_attachDevice == null)
                    return RuledDevice;
                return _attachDevice;
            }
            set
            {
                _attachDevice = value;
            }
        }
        /// <summary>
        /// Override the base calss wording in order to add component to wording incase relevant
        /// </summary>
        public override string Wording
        {
            get
            {
                // Wording is extended only when requested and when there is something to remove.
                if(!AddComponentsToWording || RemoveComponents.Count == 0)
                    return base.Wording;

                StringBuilder modifiedWording = new StringBuilder(wording);
                bool first = true;

                foreach (KeyValuePair<ValidateableSKU, int> keyValuePair in RemoveComponents)
                {
                    // The ruled device itself is never listed in the message.
                    if (keyValuePair.Key.CatalogNumber == RuledDevice.CatalogNumber)
                        continue;

                    // The first listed catalog number is preceded by ": " and the later ones by ",
                    // ".
                    modifiedWording.Append((first) ? ": " : ", "); first = false;
                    modifiedWording.Append(keyValuePair.Key.CatalogNumber);
                }
                return modifiedWording.ToString();
            }
        }

        public ValidationRuleErrorData(ValidationInputData input) : base(input)
        {
            AddComponents = new Dictionary<ValidateableSKU, int>();
            RemoveComponents = new Dictionary<ValidateableSKU, int>();
            AddComponentsToWording = false;
        }


        /// <summary>
        /// This methos adds a component to the RemoveComponents collection.
        /// </summary>
        /// <param name="component">Component to remove</param>
        /// <param name="addToWording">Whether the component should be added to the wording of the error message, so the customer would know what needs to be changed</param>
        public void AddPhysicalComponentToRemoveList(ValidateableSKU component, bool addToWording = false)
        {
            // The quantity starts at 1 and is recomputed by SetRemoveComponentsQuantity. Adding
            // the same component twice throws.
            RemoveComponents.Add(component, 1);
            AddComponentsToWording |= addToWording;
        }
        /// <summary>
        /// This methos sets what should be the total Quantity of the components in the remove list
        /// </summary>
        /// <param name="quantity">The max tatal quantity</param>
        /// <param name="category">The category requested that all components should answer (in order to calculate the weight of each component)</param>
        /// <param name="bRemoveAll">All components should be removed (regardless of the weight and quantity)</param>

        public void SetRemoveComponentsQuantity(double quantity, string category, bool bRemoveAll = false)
        {
            // A new dictionary replaces the old one, so components skipped below are dropped from
            // the remove list.
            var keys = new Dictionary<ValidateableSKU, int> ( RemoveComponents.Count );

            foreach (ValidateableSKU component in RemoveComponents.Keys)
            {
                if (bRemoveAll)
                    keys[component] = component.Quantity;
                else
                {
                    //we can't use the exact weight so we need to round it up by 1
                    double componentWeight = component.GetWeight(category);
                    // Components with zero weight in the category cannot reduce the total, so they
                    // are left out.
                    if (componentWeight == 0)
                        continue;
                    //the amount of components to be ommited is the minimal difference between quantity and it's weight
                    //if a component is still pressent in the list, it means that it's value is lower then the required quantity
                    keys[component] = Math.Min((int)Math.Ceiling(quantity / componentWeight), component.Quantity);
                }
            }

            // This replaces the whole remove list, including its quantities.
            RemoveComponents = keys;
        }
        /// <summary>
        /// Use this method to build a collection of options suggested to be added to a component
        /// </summary>
        /// <param name="category">The category requested that all found components should answer</param>
        /// <param name="quantity">The total quantity that need to be covered, and accordingly add the needed options with category</param>
        public void SetOptionalComponents(string category, double quantity = 1)
        {
            // Earlier suggestions are discarded, so only the latest category is kept.
            AddComponents.Clear();
            foreach (ValidateableSKU cmp in AttachDevice.GetOptionalComponentsWithCategory(category))
            {
                int value = 1;
                double weight = cmp.GetWeight(category);
                // A zero weight keeps the minimum suggestion of 1 and avoids dividing by zero.
                if (weight != 0)
                {
                    //we can't use the exact weight so we need to round it up by 1,
                    //if the weight is 0 (ato is also possible)- we need to use the minimal optional number (1)
                    value = (int)Math.Ceiling(quantity / weight);
                }
                AddComponents.Add(cmp, value);
            }
        }
    }
}
