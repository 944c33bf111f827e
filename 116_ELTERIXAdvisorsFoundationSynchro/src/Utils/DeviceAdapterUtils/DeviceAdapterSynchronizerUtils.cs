/*
 * Moves data between BaseObject model instances and DeviceAdapter attributes by reflection. Model
 * properties are tagged with BaseObjectAttribute variants whose AttributeName names the matching
 * device attribute. GetBaseObjectSingleAttributeByType finds the one property carrying a given
 * marker, and the other methods use its AttributeName to read or write that device attribute.
 * Values go to the device as strings through SetAttributeValue and come back through
 * Convert.ChangeType. The stored assembly path is rebased onto the calling assembly's folder, and
 * GetTypeFromDeviceAttribute loads a type from a given path. Failures are rethrown as
 * FoundationException.
 */
using ELTERIX.Advisors.Foundation.Model;
using ELTERIX.Advisors.Foundation.Synchronizer.FoundationExceptions;
using ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ELTERIX.Advisors.Foundation.Synchronizer.Utils.DeviceAdapterUtils
{
    /// <summary>
    /// This utils will contain all the helper methods for synchronizing a DeviceAdapter with a BaseObject
    /// </summary>
    class DeviceAdapterSynchronizerUtils
    {
        /// <summary>
        /// Inspects the public properties of baseObjectType that declare attributeType directly,
        /// with inherit false. If exactly one property matches, its single attributeType instance
        /// is returned. If none match, the result is null, and if two or more match,
        /// FoundationException is thrown. A null type also gives null, as does a property carrying
        /// more than one instance of the attribute.
        /// </summary>
        internal static Attribute GetBaseObjectSingleAttributeByType(Type baseObjectType, Type attributeType)
        {
            if (baseObjectType == null)
            {
                return null;
            }

            // Where is deferred, so Count and ElementAt each run the reflection filter again.
            IEnumerable<PropertyInfo> properties = baseObjectType.GetProperties().Where(prop => prop.IsDefined(attributeType, false));

            if (properties != null)
            {
                int countOfProperties = properties.Count();

                if (countOfProperties == 1)
                {
                    PropertyInfo prop = properties.ElementAt(0);

                    if (prop != null)
                    {
                        try
                        {
                            // This lookup uses inherit true, unlike the IsDefined filter above.
                            object[] customAttributes = prop.GetCustomAttributes(attributeType, true);

                            if (customAttributes != null && customAttributes.Count() == 1)
                            {
                                return customAttributes.ElementAt(0) as Attribute;
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new FoundationException("GetBaseObjectSingleAttributeByType, failed to get BaseObjectAttribute", ex);
                        }
                    }
                }
                else if (countOfProperties > 1)
                {
                    // We should not have more than one attribute per class definition
                    throw new FoundationException(string.Format("GetBaseObjectSingleAttributeByType, class cannot define more than 1 property having {0} attribute", attributeType.Name));
                }
            }

            return null;
        }

        internal static String GetAssemblyPathFromDeviceAttribute(DeviceAdapter deviceObject)
        {
            string result = null;

            // The marker is always looked up on BaseObject itself, not on the runtime type of any
            // model object.
            Attribute baseObjectAssemblyPathAttribute = DeviceAdapterSynchronizerUtils.GetBaseObjectSingleAttributeByType(typeof(BaseObject), typeof(BaseObjectAssemblyPathAttribute));
            if (baseObjectAssemblyPathAttribute != null)
            {
                BaseObjectAttribute attribute = baseObjectAssemblyPathAttribute as BaseObjectAttribute;
                if (attribute != null)
                {
                    string name = attribute.AttributeName;

                    // A missing device attribute comes back as string.Empty. The rewrite passes
                    // that through unchanged, and it is then written back.
                    result = deviceObject.GetAttributeValue(name);
                    result = GetUpdatedAssemblyPathAccordingToCurrentAssemblyStartLocation(result);

                    // Reading the path has a side effect: the rebased path is saved into the
                    // device attribute, so later reads see the updated value.
                    deviceObject.SetAttributeValue(name, result);
                }
            }

            return result;
        }

        /// <summary>
        /// This method will change the assembly path coming from the XML to the updated full path of current running process
        /// This change is important to ensure that this library will always get updated assembly from current location, and not mixup between same named assemblies located in different locations
        /// </summary>
        /// <param name="assemblyPath"></param>
        /// <returns></returns>
        private static String GetUpdatedAssemblyPathAccordingToCurrentAssemblyStartLocation(string assemblyPath)
        {
            if (!String.IsNullOrEmpty(assemblyPath))
            {
                string delimeter = @"bin\";

                // Both strings are lowercased before splitting, so "Bin\" and "bin\" match alike,
                // and a rebuilt path comes out lowercased.
                string[] currentAssemblyStartLocation = Assembly.GetCallingAssembly().Location.ToLower().Split(new string[] { delimeter }, StringSplitOptions.None);
                string[] assemblyPathSplitByDelimeter = assemblyPath.ToLower().Split(new string[] { delimeter }, StringSplitOptions.None);

                // Each path must contain "bin\" exactly once; no occurrence or several occurrences
                // throw FoundationException. Forward slashes never match the delimiter.
                if (currentAssemblyStartLocation != null && currentAssemblyStartLocation.Count() == 2 &&
                    assemblyPathSplitByDelimeter != null && assemblyPathSplitByDelimeter.Count() == 2)
                {
                    string currentAssemblyStartLocationFirstHalf = currentAssemblyStartLocation.ElementAt(0);
                    string assemblyPathFirstHalf = assemblyPathSplitByDelimeter.ElementAt(0);

                    // Example: a calling assembly at c:\new\bin\debug\lib.dll and a stored path
                    // d:\old\bin\debug\model.dll give the prefixes c:\new\ and d:\old\. They
                    // differ, so the result is c:\new\bin\debug\model.dll. Matching prefixes
                    // return the stored path exactly as it came in.
                    if (currentAssemblyStartLocationFirstHalf != assemblyPathFirstHalf)
                    {
                        return String.Format("{0}{1}{2}", currentAssemblyStartLocationFirstHalf, delimeter, assemblyPathSplitByDelimeter.ElementAt(1));
                    }
                }
                else
                {
                    throw new FoundationException("GetUpdatedAssemblyPathAccordingToCurrentAssemblyStartLocation, failed to change assembly Path");
                }
            }

            // Null or empty input is returned untouched, without checking the running location.
            return assemblyPath;

        }

        internal static Type GetTypeFromDeviceAttribute(DeviceAdapter deviceObject, string assemblyPath)
        {
            // The device attribute holding the type name is found through the
            // BaseObjectTypeAttribute marker on BaseObject's properties.
            Attribute baseObjectTypeAttribute = GetBaseObjectSingleAttributeByType(typeof(BaseObject), typeof(BaseObjectTypeAttribute));
            if (baseObjectTypeAttribute != null)
            {
                BaseObjectAttribute attr = baseObjectTypeAttribute as BaseObjectAttribute;
                if (attr != null)
                {
                    string name = attr.AttributeName;

                    string baseObjectTypeName = deviceObject.GetAttributeValue(name);

                    // An empty type name returns null without loading the assembly.
                    if (!String.IsNullOrEmpty(baseObjectTypeName))
                    {
                        try
                        {
                            // LoadFrom loads by file path, so the assemblyPath argument decides
                            // which file supplies the type. An unknown type name gives null from
                            // GetType, while load errors become FoundationException.
                            Assembly assembly = System.Reflection.Assembly.LoadFrom(assemblyPath);
                            if (assembly != null)
                            {
                                return assembly.GetType(baseObjectTypeName);
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new FoundationException("GetTypeFromDeviceAttribute, failed to get BaseObjectTypeAttribute", ex);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the device's unique-ID attribute, named by the BaseObjectUniqueIDAttribute
        /// property on HierarchicalBaseObject. The result is null if that marker is absent, and
        /// string.Empty if the device lacks the attribute.
        /// </summary>
        internal static String GetUniqueIDFromDeviceAttribute(DeviceAdapter deviceObject)
        {
            Attribute hierarchicalIDAttribute = DeviceAdapterSynchronizerUtils.GetBaseObjectSingleAttributeByType(typeof(HierarchicalBaseObject), typeof(BaseObjectUniqueIDAttribute));
            if (hierarchicalIDAttribute != null)
            {
                BaseObjectAttribute attribute = hierarchicalIDAttribute as BaseObjectAttribute;
                if (attribute != null)
                {
                    string name = attribute.AttributeName;

                    return deviceObject.GetAttributeValue(name);
                }
            }

            return null;
        }

        /// <summary>
        /// Counterpart of GetUniqueIDFromDeviceAttribute. A null value is stored as an empty
        /// string, and nothing is written when the marker is absent.
        /// </summary>
        internal static void SetUniqueIDForDeviceAttribute(DeviceAdapter deviceObject, object value)
        {
            Attribute hierarchicalIDAttribute = GetBaseObjectSingleAttributeByType(typeof(HierarchicalBaseObject), typeof(BaseObjectUniqueIDAttribute));
            if (hierarchicalIDAttribute != null)
            {
                BaseObjectAttribute attribute = hierarchicalIDAttribute as BaseObjectAttribute;
                if (attribute != null)
                {
                    string name = attribute.AttributeName;

                    deviceObject.SetAttributeValue(name, value);
                }
            }
        }

        /// <summary>
        /// Copies marked property values from baseObject's runtime type into device attributes,
        /// each through ToString and with null as an empty string. Writing happens only when
        /// attributeType is exactly BaseObjectAttribute; any other attributeType walks the
        /// properties but writes nothing.
        /// </summary>
        internal static void UpdateDeviceObjectAccordingToBaseObjectAndAttrbiuteType(BaseObject baseObject, DeviceAdapter deviceObject, Type attributeType)
        {
            IEnumerable<PropertyInfo> properties = baseObject.GetType().GetProperties().Where(prop => prop.IsDefined(attributeType, false));

            if (properties != null)
            {
                foreach (PropertyInfo prop in properties)
                {
                    try
                    {
                        object[] customAttributes = prop.GetCustomAttributes(attributeType, true);

                        if (customAttributes != null)
                        {
                            foreach (Attribute customAttribute in customAttributes)
                            {
                                if (attributeType == typeof(BaseObjectAttribute))
                                {
                                    BaseObjectAttribute attribute = customAttribute as BaseObjectAttribute;
                                    if (attribute != null && prop.CanRead)
                                    {
                                        string attrName = attribute.AttributeName;
                                        // Only readable properties are copied, and write-only ones
                                        // are skipped silently.
                                        object value = prop.GetValue(baseObject, null);

                                        deviceObject.SetAttributeValue(attrName, value);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The first failing property aborts the loop, and attributes already
                        // written stay on the device.
                        throw new FoundationException("UpdateDeviceObjectAccordingToBaseObjectAndAttrbiuteType, failed to set DeviceObject attribute", ex);
                    }

                }
            }
        }

        /// <summary>
        /// Works in the reverse direction: fills garnovexObject's writable properties that carry a
        /// BaseObjectAttribute with IsToUpdate set, using the device attribute strings.
        /// </summary>
        internal static void UpdateBaseObjectAccordingToDeviceObject(DeviceAdapter deviceObject, BaseObject garnovexObject)
        {
            IEnumerable<PropertyInfo> properties = garnovexObject.GetType().GetProperties().Where(prop => prop.IsDefined(typeof(BaseObjectAttribute), false));

            if (properties != null)
            {
                foreach (PropertyInfo prop in properties)
                {
                    try 
                    {
                        object[] customAttributes = prop.GetCustomAttributes(typeof(BaseObjectAttribute), true);

                        if (customAttributes != null)
                        {
                            foreach (object customAttribute in customAttributes)
                            {
                                BaseObjectAttribute attribute = customAttribute as BaseObjectAttribute;
                                if (attribute != null && attribute.IsToUpdate)
                                {
                                    string name = attribute.AttributeName;
                                    string value = deviceObject.GetAttributeValue(name);

                                    // An empty device value never overwrites the property, so
                                    // clearing an attribute on the device leaves the model value
                                    // as it was.
                                    if (!String.IsNullOrEmpty(value) && prop.CanWrite)
                                    {
                                        // Convert.ChangeType parses the string into the property
                                        // type. For example, "42" into an Int32 property gives 42,
                                        // while "abc" throws FormatException, which is wrapped
                                        // below.
                                        object convertedValue = Convert.ChangeType(value, prop.PropertyType);

                                        if (convertedValue != null)
                                        {
                                            prop.SetValue(garnovexObject, convertedValue, null);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Properties updated before the failing one keep their new values.
                        throw new FoundationException("UpdateBaseObjectAccordingToDeviceObject, failed to update BaseObjectAttribute", ex);
                    }

                }
            }
        }
    }
}
