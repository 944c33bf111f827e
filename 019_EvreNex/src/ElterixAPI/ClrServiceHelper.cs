/*
 * Loads an assembly from a path, finds a type and calls one of its public static methods, choosing
 * the overload from the runtime types of the values held in the caller's native VARIANTs. Input
 * values are matched by their own types and output values by the by-ref form of theirs. After the
 * call, the output values are written back into the caller's VARIANTs. Each failed lookup returns
 * null rather than throwing, but exceptions from loading or from the invoked method still reach
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ElterixAPI
{
    internal static class ClrServiceHelper
    {
        [DllImport("oleaut32.dll")]
        private static extern int VariantClear(IntPtr pvarg);

        /// <summary>
        /// Arguments are passed as all inputs first, then all outputs, so the target method's
        /// parameter list must follow that order.
        /// </summary>
        internal static object CallService(string modulePath, string className, string methodName, IList<IntPtr> parameters, IList<IntPtr> outParameters)
        {
            Assembly assembly = Assembly.LoadFrom(modulePath);
            if (assembly == null)
            {
                return null;
            }

            Type type = assembly.GetType(className);
            if (type == null)
            {
                return null;
            }

            int count = parameters.Count + outParameters.Count;
            object[] args = new object[count];
            Type[] types = new Type[count];

            int inCount = 0;
            foreach (IntPtr variant in parameters)
            {
                args[inCount] = VariantToObject(variant);
                object value = args[inCount];
                // A variant that converts to null gives no type to match on, so the whole call is
                // abandoned.
                if (value == null)
                {
                    return null;
                }
                types[inCount] = value.GetType();
                inCount++;
            }

            int index = inCount;
            foreach (IntPtr variant in outParameters)
            {
                args[index] = VariantToObject(variant);
                object value = args[index];
                if (value == null)
                {
                    return null;
                }
                string typeName = value.GetType().ToString();
                // The "&" suffix names the by-ref type, for example System.Int32 becomes
                // System.Int32&, which matches a ref or out int parameter.
                types[index] = Type.GetType(string.Concat(typeName, "&"));
                index++;
            }

            MethodInfo method = type.GetMethod(methodName, types);
            if (method == null)
            {
                return null;
            }

            // A null target means only static methods can be called; reflection writes ref and out
            // results back into args, which the loop below reads.
            object result = method.Invoke(null, args);

            index = inCount;
            foreach (IntPtr variant in outParameters)
            {
                ObjectToVariant(args[index], variant);
                index++;
            }

            return result;
        }

        private static object VariantToObject(IntPtr variant)
        {
            return Marshal.GetObjectForNativeVariant(variant);
        }

        private static bool ObjectToVariant(object value, IntPtr variant)
        {
            if (value == null)
            {
                return false;
            }

            // The old contents are cleared before the overwrite so that anything the variant
            // owned, such as a string buffer, is released rather than leaked.
            VariantClear(variant);
            Marshal.GetNativeVariantForObject(value, variant);
            return true;
        }
    }
}
