/*
 * Reads function definitions from an XML file and registers each one with an evaluator manager.
 * loadFunctions parses the file named in the constructor, readExtensions finds the "functions"
 * element, and readFunctions walks its groups, functions and parameters. Each function's
 * "evaluator" attribute names a class that is loaded and instantiated, and one instance per class
 * is reused for every function within the same call. Functions whose evaluator class cannot be
 * found or created are skipped without a message. Any other exception that maps to
 * java.lang.Exception is printed by loadFunctions and rethrown there as a TSRuntimeException.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Runtime;
using com.soldetro.common;
using com.soldetro.util.xml;
using com.soldetro.util.evaluator;
using java.util;
using org.w3c.dom;

namespace com.soldetro.util.evaluator
{
    ///
    public class TSFunctionsLoader : java.lang.Object
    {
        /// <summary>
        /// Receives each parsed function through registerFunction; it is set once in the
        /// constructor.
        /// </summary>
        private TSEvaluatorManagerInterface em;
        /// <summary>
        /// Path handed to the XML parser by loadFunctions.
        /// </summary>
        private string filename;
        /// <summary>
        /// Created lazily by GetCallerId and shared by all instances; it is passed to the
        /// reflective class loading and instantiation.
        /// </summary>
        private static ikvm.@internal.CallerID callerId;

        /// <summary>
        /// Walks the group elements under the given parent. For each function element it collects
        /// the name and description, the parameter names and descriptions in document order, and
        /// the number of parameters marked optional, then registers the function under its group's
        /// name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void readFunctions(org.w3c.dom.Element parent)
        {
            java.util.List groups = TSXMLUtilities.getChildrenByName("group", parent);
            // Cache of evaluator instances for this call only, so a later call starts empty and
            // creates fresh instances.
            ObjectLinkedList evaluators = new ObjectLinkedList();
            java.util.Iterator groupIterator = groups.iterator();
            while (groupIterator.hasNext())
            {
                org.w3c.dom.Element group = (org.w3c.dom.Element)groupIterator.next();
                string groupName = TSXMLUtilities.parseStringAttribute("name", group);
                java.util.List functions = TSXMLUtilities.getChildrenByName("function", group);
                java.util.Iterator functionIterator = functions.iterator();
                while (functionIterator.hasNext())
                {
                    org.w3c.dom.Element function = (org.w3c.dom.Element)functionIterator.next();
                    string functionName = TSXMLUtilities.parseStringAttribute("name", function);
                    string functionDescription = TSXMLUtilities.parseStringAttribute("description", function);
                    ObjectLinkedList parameterNames = new ObjectLinkedList();
                    ObjectLinkedList parameterDescriptions = new ObjectLinkedList();
                    // Optional flags are counted regardless of position: parameters a, b
                    // (optional) and c give names [a, b, c] and optionalCount 1.
                    int optionalCount = 0;
                    // A function without a parameters element is registered with empty lists and a
                    // count of zero.
                    org.w3c.dom.Element parametersElement = TSXMLUtilities.findElement(function, "parameters");
                    if (parametersElement != null)
                    {
                        java.util.List parameters = TSXMLUtilities.getChildrenByName("parameter", parametersElement);
                        java.util.Iterator parameterIterator = parameters.iterator();
                        while (parameterIterator.hasNext())
                        {
                            org.w3c.dom.Element parameter = (org.w3c.dom.Element)parameterIterator.next();
                            // The parameter name is the element's text value, not an attribute.
                            string parameterName = TSXMLUtilities.parseStringValue(parameter);
                            string parameterDescription = TSXMLUtilities.parseStringAttribute("description", parameter);
                            if (TSXMLUtilities.parseBooleanAttribute("optional", parameter))
                            {
                                optionalCount = optionalCount + 1;
                            }
                            ((java.util.List)parameterNames).add(parameterName);
                            ((java.util.List)parameterDescriptions).add(parameterDescription);
                        }
                    }
                    java.lang.Class evaluatorClass = null;
                    TSSystem.useReflection("com.soldetro.util.evaluator.TSArithmeticFunctionEvaluator");
                    TSSystem.useReflection("com.soldetro.util.evaluator.TSBasicEvaluator");
                    TSSystem.useReflection("com.soldetro.util.evaluator.TSComparisonEvaluator");
                    TSSystem.useReflection("com.soldetro.graphicaldrawing.ui.composite.evaluator.PrinoVanObjectEvaluator");
                    try
                    {
                        string evaluatorClassName = TSXMLUtilities.parseStringAttribute("evaluator", function);
                        // Only ClassNotFoundException is caught here; anything else thrown by
                        // these calls leaves readFunctions and reaches loadFunctions.
                        TSSystem.checkReflection(evaluatorClassName);
                        evaluatorClass = java.lang.Class.forName(evaluatorClassName, GetCallerId());
                    }
                    catch (java.lang.ClassNotFoundException)
                    {
                        // functions with an unknown evaluator are skipped
                    }
                    if (evaluatorClass != null)
                    {
                        TSEvaluator evaluator = null;
                        // Linear search of the cache by exact runtime class, so a subclass of a
                        // cached evaluator's class does not match and gets its own instance.
                        java.util.Iterator evaluatorIterator = ((java.util.List)evaluators).iterator();
                        while (evaluatorIterator.hasNext())
                        {
                            TSEvaluator candidate = (TSEvaluator)evaluatorIterator.next();
                            if (!java.lang.Object.instancehelper_getClass(candidate).Equals(evaluatorClass))
                            {
                                continue;
                            }
                            evaluator = candidate;
                            break;
                        }
                        if (evaluator == null)
                        {
                            try
                            {
                                // Class.newInstance uses the class's no-argument constructor.
                                evaluator = (TSEvaluator)evaluatorClass.newInstance(GetCallerId());
                            }
                            catch (java.lang.InstantiationException)
                            {
                                // the evaluator cannot be created; the function is skipped
                            }
                            catch (java.lang.IllegalAccessException)
                            {
                                // the evaluator cannot be created; the function is skipped
                            }
                            // Only evaluators that were created are cached, so a class that failed
                            // is tried again for every later function that names it.
                            if (evaluator != null)
                            {
                                ((java.util.List)evaluators).add(evaluator);
                            }
                        }
                        if (evaluator != null)
                        {
                            // The same evaluator object may be passed for many functions.
                            em.registerFunction(functionName, functionDescription, groupName, evaluator, parameterNames, parameterDescriptions, optionalCount);
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void readExtensions(Element xde)
        {
            // Without a functions element nothing is registered and no error is raised.
            Element element = TSXMLUtilities.findElement(xde, "functions");
            if (element != null)
            {
                this.readFunctions(element);
            }
        }

        /// <summary>
        /// Stores the manager and the file name only; nothing is read until loadFunctions is
        /// called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSFunctionsLoader(TSEvaluatorManagerInterface tsemi, string str)
        {
            this.em = tsemi;
            this.filename = str;
        }

        /// <summary>
        /// Parses the file with both createDocument flags false and passes the root element to
        /// readExtensions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void loadFunctions()
        {
            Document document;
            try
            {
                document = TSXMLDocumentSerialization.createDocument(this.filename, false, false);
                this.readExtensions(document.getDocumentElement());
            }
            catch (System.Exception caught)
            {
                // Exceptions that do not map to a java.lang.Exception are rethrown unchanged. The
                // rest are printed and wrapped, so callers see one TSRuntimeException that carries
                // the original.
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(caught, ByteCodeHelper.MapFlags.None);
                if (exception == null)
                {
                    throw;
                }
                exception.printStackTrace();
                TSRuntimeException runtimeException = new TSRuntimeException("Exception occured while reading extension description.");
                runtimeException.setOriginalException(exception);
                throw runtimeException;
            }
        }

        /// <summary>
        /// Creates the caller id on first use and returns the same object afterwards.
        /// </summary>
        private static ikvm.@internal.CallerID GetCallerId()
        {
            if (callerId == null)
            {
                callerId = new DefaultCallerId();
            }
            return callerId;
        }

        /// <summary>
        /// CallerID with no members, used only as the identity passed to forName and newInstance.
        /// </summary>
        private sealed class DefaultCallerId : ikvm.@internal.CallerID
        {
            internal DefaultCallerId()
            {
            }
        }
    }
}
