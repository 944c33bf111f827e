using ELTERIX.Advisors.Foundation.Synchronizer.FoundationExceptions;
using System;
using System.Reflection;

namespace ELTERIX.Advisors.Foundation.Synchronizer.Utils.BaseObjectUtils
{
    /// <summary>
    /// This utils will contain all the helper methods for synching a BaseObject with DeviceAdapter
    /// </summary>
    class BaseObjectSynchronizerUtils
    {
        /// <summary>
        /// This method will check if the class has a public default constructor defined
        /// </summary>
        /// <param name="typeOfBaseObject"></param>
        /// <returns>Boolean depending on whether the Type has a public default constructor</returns>
        internal static Boolean HasDefaultConstructor(Type typeOfBaseObject)
        {
            if (typeOfBaseObject == null)
            {
                throw new ArgumentNullException();
            }

            // Only a parameterless constructor counts; GetConstructor with no binding flags finds
            // public ones only.
            ConstructorInfo defaultConstructor = typeOfBaseObject.GetConstructor(Type.EmptyTypes);
            return defaultConstructor != null && defaultConstructor.IsPublic;
        }
    }
}
