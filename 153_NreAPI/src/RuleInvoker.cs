/*
 * Creates rule objects and calls static methods from assemblies by reflection for the native rule
 * engine. CreateRule instantiates a named type through its public parameterless constructor, and
 * InitClrCreator registers a creator object with the engine. The CallService overloads build a
 * signature from the input values' types followed by by-reference types for the output values.
 * They then find a matching static method, invoke it and copy the updated output values back to
 * the caller.
 */
using System;
using System.Reflection;

using NreAPI;
using NreApi;
using ATL;

namespace NreAPI
{
    class RuleInvoker
    {
        public RuleInvoker()
        {
        }

        /// <summary>
        /// Returns null when the assembly, the type or the parameterless constructor is missing,
        /// and also when the created object is not a Rule.
        /// </summary>
        public static Rule CreateRule(Assembly assmbl, String ruleClassName)
        {
            if (assmbl == null)
            {
                return null;
            }

            Type rType = assmbl.GetType(ruleClassName);
            if (rType == null)
            {
                return null;
            }

            ConstructorInfo cnstr = rType.GetConstructor(Type.EmptyTypes);
            if (cnstr == null)
            {
                return null;
            }

            Object obj = cnstr.Invoke(null);
            if (obj == null)
            {
                return null;
            }

            Rule rule = obj as Rule;
            return rule;
        }

        /// <summary>
        /// Does nothing when there is no rule engine. If creating the creator fails, IntPtr.Zero is
        /// still passed to the engine.
        /// </summary>
        public static void InitClrCreator()
        {
            IntPtr ruleEngine = NreApiContext.NreRuleEngineGetRuleEngine();
            if (ruleEngine != IntPtr.Zero)
            {
                IntPtr pCreatorImpl = NreApiContext.NreCreateClrRuleCreatorImpl();
                IntPtr pClrInvoke = IntPtr.Zero;
                if (pCreatorImpl != IntPtr.Zero)
                {
                    pClrInvoke = NreApiContext.NreGetClrRuleCreatorImplAsNreClrRuleCreator(pCreatorImpl);
                }
                NreApiContext.NreRuleEngineSetClrCreator(ruleEngine, pClrInvoke);            
            }
        }

        # region Current Invoker Impelemntation
        /// <summary>
        /// Parameters come from two linked lists of native variants, inputs first and then outputs.
        /// Any value that converts to null aborts with null, because its runtime type is needed for
        /// the signature. Example: one int input and one string output give the signature (Int32,
        /// String&amp;).
        /// </summary>
        private static Object CallService(String modulePath, String className, String methodName, eq inParams, eq outParams)
        {
            Assembly assmbl = Assembly.LoadFile(modulePath);
            if (assmbl == null)
            {
                return null;
            }

            Type rType = assmbl.GetType(className);
            if (rType == null)
            {
                return null;
            }

            int paramCnt = inParams.number + outParams.number;
            Object[] Params = new Object[paramCnt];
            Type[] Types = new Type[paramCnt];
            int cnt = 0;

            {
                eq.CNode node = inParams.head;
                while (node != null)
                {
                    eq.CNode pnode = node;
                    node = node.next;
                    Params[cnt] = NreApiContext.ConvertVariantToObjectFNR(pnode.value);
                    Object o = Params[cnt];
                    if (o == null)
                    {
                        return null;
                    }
                    Types[cnt] = o.GetType();
                    cnt++;
                }
            }

            int i = cnt;
            {
                eq.CNode node = outParams.head;
                while (node != null)
                {
                    eq.CNode pnode = node;
                    node = node.next;
                    Params[i] = NreApiContext.ConvertVariantToObjectFNR(pnode.value);
                    Object o = Params[i];
                    if (o == null)
                    {
                        return null;
                    }
                    String tmpStr = o.GetType().ToString();
                    // Appending '&' to the type name asks Type.GetType for the by-reference type,
                    // so GetMethod matches ref or out parameters.
                    Types[i] = Type.GetType(tmpStr + '&');
                    i++;
                }
            }

            MethodInfo mInfo = rType.GetMethod(methodName, Types);
            if (mInfo == null)
            {
                return null;
            }

            // A null target means only static methods can be invoked. Invoke writes ref and out
            // results back into Params, and the loop below converts them into the output variants
            // in the same order.
            Object retObj = mInfo.Invoke(null, Params);

            i = cnt;
            {
                eq.CNode node = outParams.head;
                while (node != null)
                {
                    eq.CNode pnode = node;
                    node = node.next;
                    NreApiContext.ObjectToComVariantFNR(Params[i], pnode.value);
                    i++;
                }
            }

            return retObj;
         
        }

        /// <summary>
        /// Builds the signature the same way from managed arrays: Params supplies input types and
        /// outparams supplies by-reference types, so no element of either may be null. After the
        /// call, the updated values replace the outparams entries in place.
        /// </summary>
        private static object CallService(Assembly assmbl, String className, String methodName, object[] Params, ref object[] outparams)
        {
            
            Type rType = assmbl.GetType(className);
            if (rType == null)
            {
                return null;
            }

            // Example: two inputs and one output give three slots; the inputs fill slots 0 and 1
            // and the output goes to slot 2.
            int arrayCount = outparams.GetLength(0)+ Params.GetLength(0);

            Object[] localParams = new Object[arrayCount];
            Type[] Types = new Type[arrayCount];
            int cnt = 0;

            for (cnt = 0; cnt < Params.GetLength(0); cnt++)
            {
                Types[cnt] = Params[cnt].GetType();
                localParams[cnt] = Params[cnt];
            }

            int i = 0;
            for (i = 0; i < outparams.GetLength(0); i++)
            {
                String tmpStr = outparams[i].GetType().ToString();
                Types[cnt+i] = Type.GetType(tmpStr + '&');
                localParams[cnt+i] = outparams[i];
            }

            MethodInfo mInfo = rType.GetMethod(methodName, Types);
            if (mInfo == null)
            {
                return null;
            }

            Object retObj = mInfo.Invoke(null, localParams);

            for (i = 0; i < outparams.GetLength(0); i++)
            {
                outparams[i] = localParams[i+cnt];
            }

            return retObj;

        }

        /// <summary>
        /// Loads the assembly from a file path and delegates to the Assembly overload.
        /// </summary>
        private static Object CallService(String modulePath, String className, String methodName, Object[] Params, ref object[] outparams)
        {
            Assembly assmbl = Assembly.LoadFile(modulePath);
            if (assmbl == null)
            {
                return null;
            }
            else
            {
                return CallService(assmbl, className, methodName, Params, ref outparams);
            }
        }
    #endregion

    }
}
