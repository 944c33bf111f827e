using System.Collections.Generic;
using System.Linq;

using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    /// <summary>
    /// The extension that provides active behavior (reading, modifying) to properties and components (and their construction) 
    /// for an option-class used by Validation Rules .
    /// </summary>
    public static class ValidateableOptionClassExtensions
    {
        /// <summary>
        /// Extends the given option class with validateable properties
        /// </summary>
        /// <param name="validateableOptionClass">The option class to be extended (cloaked by generic DeviceDecorator)</param>
        /// <returns>The extended validateable option class</returns>
        public static ValidateableOptionClass AsValidateableOptionClass(this DeviceDecorator validateableOptionClass)
        {
            // A new wrapper is built on every call, so changes to the wrapper's state are not
            // shared between calls.
            return new ValidateableOptionClass(validateableOptionClass.TheDevice);
        }
    }

    /// <summary>
    /// Adaptation of OptionClass for representing an option class within the Validation Rules context
    /// </summary>
    public class ValidateableOptionClass : OptionClass
    {
        /// <summary>
        /// Constructs a ValidateableOptionClass instance from a generic cloak device instance (kind of copy constructor)
        /// </summary>
        /// <param name="validateableOptionClass">The cloak device from which construction should be made</param>
        public ValidateableOptionClass(Device validateableOptionClass)
            : base(validateableOptionClass)
        {
        }


        /// <summary>
        /// This hides the base member with 'new', so callers get the wrapped type only through a
        /// ValidateableOptionClass reference, not through an OptionClass reference.
        /// </summary>
        public new IEnumerable<ValidateableSKU> OptionalComponents
        {
            get
            {
                // The query is lazy, so each enumeration wraps the base components again.
                return (from optionalComponent in base.OptionalComponents
                        select optionalComponent.AsValidateableSKU());
            }
        }
    }
}
