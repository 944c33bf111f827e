/*
 * Keeps a registry of named functions (evaluator, description, parameter names and descriptions,
 * optional-argument count and group membership) and turns expression strings into evaluable trees
 * that it caches. An expression is tokenized, and each token becomes a function call (leading
 * '$'), a bracketed global or attribute reference, or a string literal, with function arguments
 * parsed recursively. Each tree is stored under its text, so later evaluations skip parsing. The
 * evaluate methods fetch a tree and run it against an attributed object and context, and the
 * static convertTo helpers coerce the result, passing values of the exact target class through and
 * sending the rest to the converter registry. A shared instance is built by the static
 * constructor, and registration writes are serialized on syncLock.
 */
namespace com.soldetro.util.evaluator {
    using System;
    using com.soldetro.common;
    using com.soldetro.util.xml;
    using java.util;

    /// <summary>
    /// Stores one map per kind of function data, each keyed by the function name; the expected
    /// function count only sizes those maps up front.
    /// </summary>
    [Serializable]
    public class TSEvaluatorManager : java.io.Serializable.__Interface, TSEvaluatorManagerInterface {
        public const string EVALUATOR = "EVALUATOR";

        protected internal const int DEFAULT_EXPECTED_NUMBER_FUNCTIONS = 60;

        private const long serialVersionUID = 6667234289731650070L;

        /// <summary>
        /// Created once by the static constructor and handed out by getEvaluatorManagerInstance,
        /// which getAttributeName uses instead of the current instance.
        /// </summary>
        protected internal static TSEvaluatorManagerInterface evaluatorManagerInstance;

        private Map evaluators;

        private Map descriptions;

        private Map parameters;

        private Map parameterDescriptions;

        /// <summary>
        /// Maps a group name to a list of function names; the linked map keeps groups in the order
        /// they were first registered.
        /// </summary>
        private LinkedHashMap functionGroups;

        /// <summary>
        /// Parsed trees keyed by the full expression text; filled lazily by getSyntaxTree and
        /// emptied only by tsFinalize.
        /// </summary>
        private Map syntaxTrees;

        /// <summary>
        /// Boxed optional-parameter count per function name; registerFunction stores one on every
        /// call with a non-null name.
        /// </summary>
        private Map optionalParameters;

        /// <summary>
        /// Guards registration writes; it is excluded from serialization and recreated in
        /// readObject so a deserialized manager still has a lock.
        /// </summary>
        [NonSerialized]
        protected internal object syncLock;

        static TSEvaluatorManager() {
            evaluatorManagerInstance = new TSEvaluatorManager();
        }

        public TSEvaluatorManager() : this(DEFAULT_EXPECTED_NUMBER_FUNCTIONS) {
        }

        /// <summary>
        /// The count sizes the per-function maps, while the syntax-tree cache and the group map
        /// start at default sizes.
        /// </summary>
        public TSEvaluatorManager(int expectedNumberOfFunctions) {
            functionGroups = new LinkedHashMap();
            syncLock = new object();
            evaluators = new TSHashMap(expectedNumberOfFunctions);
            descriptions = new TSHashMap(expectedNumberOfFunctions);
            parameters = new TSHashMap(expectedNumberOfFunctions);
            parameterDescriptions = new TSHashMap(expectedNumberOfFunctions);
            optionalParameters = new TSHashMap(expectedNumberOfFunctions);
            syntaxTrees = new TSHashMap();
        }

        /// <summary>
        /// Calling this empty static method makes the runtime run the static constructor first, so
        /// the shared instance exists afterwards.
        /// </summary>
        public static void EnsureInitialized() {
        }

        /// <summary>
        /// Compares runtime classes for identity, so an instance of a subclass of the target type
        /// counts as a mismatch and goes through conversion.
        /// </summary>
        private static bool IsExactly(object obj, java.lang.Class type) {
            return ikvm.runtime.Util.getClassFromObject(obj) == type;
        }

        /// <summary>
        /// A null locale selects the locale-free converter overload; a ConversionException is
        /// rethrown as a TSEvaluationException carrying only its message.
        /// </summary>
        private static object ConvertValue(object obj, java.lang.Class type, Locale locale) {
            try {
                if (locale != null) {
                    return ConverterRegistry.Convert(obj, type, locale);
                }
                return ConverterRegistry.Convert(obj, type);
            }
            catch (ConversionException ex) {
                throw new TSEvaluationException(ex.getMessage());
            }
        }

        /// <summary>
        /// Null stays null; an object whose class is exactly the Java string class is cast
        /// directly, and anything else is converted with US locale rules.
        /// </summary>
        public static string convertToString(object obj) {
            if (obj == null) {
                return null;
            }
            java.lang.Class type = ikvm.@internal.ClassLiteral<java.lang.String>.Value;
            if (IsExactly(obj, type)) {
                return (string) obj;
            }
            return (string) ConvertValue(obj, type, Locale.US);
        }

        public static java.lang.Double convertToDouble(object obj) {
            if (obj == null) {
                return null;
            }
            java.lang.Class type = ikvm.@internal.ClassLiteral<java.lang.Double>.Value;
            if (IsExactly(obj, type)) {
                return (java.lang.Double) obj;
            }
            return (java.lang.Double) ConvertValue(obj, type, Locale.US);
        }

        /// <summary>
        /// Resolves the expression through the shared instance's cache, and returns the tree's
        /// display name only when the tree is named; null input, an unnamed tree or a
        /// TSEvaluationException all give null.
        /// </summary>
        public static string getAttributeName(string str) {
            TSEvaluatorManagerInterface manager = getEvaluatorManagerInstance();
            if (str != null) {
                try {
                    IEvaluable tree = manager.getSyntaxTree(str);
                    if (tree is INamedSerializable) {
                        return ((INamedSerializable) tree).GetDisplayName();
                    }
                }
                catch (TSEvaluationException) {
                    return null;
                }
            }
            return null;
        }

        public static Date convertToDate(object obj) {
            if (obj == null) {
                return null;
            }
            java.lang.Class type = ikvm.@internal.ClassLiteral<Date>.Value;
            if (IsExactly(obj, type)) {
                return (Date) obj;
            }
            return (Date) ConvertValue(obj, type, Locale.US);
        }

        /// <summary>
        /// Unlike the other converters, null input or a null conversion result yields 0 rather than
        /// null, so a missing value reads the same as zero.
        /// </summary>
        public static int convertToInteger(object obj) {
            java.lang.Integer value = null;
            if (obj != null) {
                java.lang.Class type = ikvm.@internal.ClassLiteral<java.lang.Integer>.Value;
                if (IsExactly(obj, type)) {
                    value = (java.lang.Integer) obj;
                }
                else {
                    value = (java.lang.Integer) ConvertValue(obj, type, Locale.US);
                }
            }
            if (value != null) {
                return value.intValue();
            }
            return 0;
        }

        /// <summary>
        /// Null maps to FALSE, and conversion runs without a locale, unlike the US locale used by
        /// the other converters.
        /// </summary>
        public static java.lang.Boolean convertToBoolean(object obj) {
            if (obj == null) {
                return java.lang.Boolean.FALSE;
            }
            java.lang.Class type = ikvm.@internal.ClassLiteral<java.lang.Boolean>.Value;
            if (IsExactly(obj, type)) {
                return (java.lang.Boolean) obj;
            }
            return (java.lang.Boolean) ConvertValue(obj, type, null);
        }

        /// <summary>
        /// Lists pass through unchanged; non-string values are wrapped in a one-element list.
        /// </summary>
        public static List convertToList(object obj) {
            if (obj == null) {
                return null;
            }
            if (obj is List) {
                return (List) obj;
            }
            // Splits on every '|' with no trimming or escaping, so empty pieces survive: "a||b|"
            // gives "a", "", "b", "", and an empty string gives one empty element.
            if (obj is string) {
                string text = (string) obj;
                List parts = new TSArrayList();
                int start = 0;
                for (int index = 0; index < text.Length; index++) {
                    if (text[index] == '|') {
                        parts.add(text.Substring(start, index - start));
                        start = index + 1;
                    }
                }
                // The text after the last separator is always added, which is why a trailing '|'
                // leaves a final empty element.
                parts.add(text.Substring(start));
                return parts;
            }
            List list = new TSArrayList(1);
            list.add(obj);
            return list;
        }

        /// <summary>
        /// Accepts counts from required up to required plus optional: with 2 required and 1
        /// optional, 2 or 3 pass, 1 fails with the requires message and 4 with the cannot-take-more
        /// message.
        /// </summary>
        public static void checkParameterCount(string functionName, int requiredCount, int optionalCount, int actualCount) {
            if (requiredCount > actualCount) {
                throw new TSEvaluationException("Function " + functionName + " requires " + requiredCount + " parameter(s).");
            }
            if (requiredCount + optionalCount < actualCount) {
                throw new TSEvaluationException("Function " + functionName + " cannot take more than " + (requiredCount + optionalCount) + " parameter(s).");
            }
        }

        private IEvaluable ParseExpression(string expression) {
            return ParseExpression(expression, 0);
        }

        /// <summary>
        /// The offset is where this expression starts within the outermost text, so the nodes built
        /// below record positions relative to that text.
        /// </summary>
        private IEvaluable ParseExpression(string expression, int offset) {
            List tokens = TSExpressionScanner.TokenizeExpression(expression, offset);
            EvaluatorExpression result;
            // A single token becomes its node directly; several tokens become a
            // ConcatenatedExpression whose terms are added in token order.
            if (tokens.size() == 1) {
                string token = (string) tokens.get(0);
                if (token.StartsWith("$", StringComparison.Ordinal)) {
                    result = ParseFunction(token, offset);
                }
                else {
                    result = ParseTerm(token, offset);
                }
            }
            else {
                ConcatenatedExpression concatenated = new ConcatenatedExpression(this);
                Iterator iterator = tokens.iterator();
                // Tracks where each token starts: with offset 5 and tokens of lengths 3 and 4, the
                // terms get positions 5 and 8.
                int position = offset;
                while (iterator.hasNext()) {
                    string token = iterator.next().ToString();
                    if (token.StartsWith("$", StringComparison.Ordinal)) {
                        concatenated.AddTerm(ParseFunction(token, position));
                    }
                    else {
                        concatenated.AddTerm(ParseTerm(token, position));
                    }
                    position += token.Length;
                }
                result = concatenated;
            }
            // Sets the name to the whole expression text and the position and length from the
            // offset and expression length, overwriting the values a single-token parse already
            // set.
            result.SetPosition(offset);
            result.SetLength(offset + expression.Length);
            result.SetName(expression);
            return result;
        }

        /// <summary>
        /// Picks the node type from the delimiters: the scanner's double-bracket markers give a
        /// global value with two characters stripped from each end, single brackets give an
        /// attribute with one stripped from each end, and anything else is kept verbatim as a
        /// literal.
        /// </summary>
        private EvaluatorExpression ParseTerm(string term, int offset) {
            EvaluatorExpression result;
            if (term.StartsWith(TSExpressionScanner.DoubleOpenBracketString, StringComparison.Ordinal) && term.EndsWith(TSExpressionScanner.DoubleCloseBracketString, StringComparison.Ordinal)) {
                GlobalValueExpression.Initialize();
                result = new GlobalValueExpression(this, term.Substring(0, term.Length - 2).Substring(2));
            }
            else if (term.StartsWith(TSExpressionScanner.OpenBracketString, StringComparison.Ordinal) && term.EndsWith(TSExpressionScanner.CloseBracketString, StringComparison.Ordinal)) {
                result = new AttributeExpression(this, term.Substring(0, term.Length - 1).Substring(1));
            }
            else {
                result = new StringLiteralExpression(this, term);
            }
            result.SetPosition(offset);
            result.SetLength(offset + term.Length);
            result.SetName(term);
            return result;
        }

        /// <summary>
        /// Expects a token shaped like $name(args): the name runs from after the '$' to the first
        /// '(' and the arguments from there to the last ')', so nested calls inside the arguments
        /// stay intact.
        /// </summary>
        private EvaluatorExpression ParseFunction(string call, int offset) {
            int openIndex = call.IndexOf('(');
            int closeIndex = call.LastIndexOf(')');
            string functionName = call.Substring(1, openIndex - 1);
            EvaluatorFunction function = new EvaluatorFunction(this, functionName);
            int position = openIndex + 1;
            string arguments = call.Substring(position, closeIndex - position);
            Iterator iterator = TSExpressionScanner.SplitParameters(arguments).iterator();
            while (iterator.hasNext()) {
                string argument = iterator.next().ToString();
                // Positions stay relative to the call: for "$f(a, b)" at offset 0 the arguments
                // start at 3; if the split yields "a" and " b", "a" is parsed at 3, position moves
                // to 5, the space is dropped and "b" is parsed at 6, its index in the call.
                if (argument.StartsWith(" ", StringComparison.Ordinal)) {
                    argument = argument.Substring(1);
                    position++;
                }
                IEvaluable parsedArgument = ParseExpression(argument, offset + position);
                function.AddArgument(parsedArgument);
                // Steps past the argument and a one-character separator; only a single leading
                // space is dropped, so any further spaces stay part of the argument.
                position = position + argument.Length + 1;
            }
            function.SetPosition(offset);
            function.SetLength(offset + call.Length);
            function.SetName(call);
            return function;
        }

        /// <summary>
        /// A null expression or a null tree yields null; otherwise the cached tree is evaluated, so
        /// repeated calls with the same text parse it once.
        /// </summary>
        public virtual object evaluate(string expression, TSAttributedObject attributedObject, TSContext context) {
            if (expression != null) {
                IEvaluable tree = getSyntaxTree(expression);
                if (tree != null) {
                    return tree.Evaluate(attributedObject, context);
                }
            }
            return null;
        }

        /// <summary>
        /// Recursively expands nested collections depth-first into one new list: [1, [2, [3]], 4]
        /// becomes [1, 2, 3, 4], and the input is left as it was.
        /// </summary>
        public static List flattenList(Collection c) {
            List result = new ObjectLinkedList();
            Iterator iterator = c.iterator();
            while (iterator.hasNext()) {
                object item = iterator.next();
                if (item is Collection) {
                    result.addAll(flattenList((Collection) item));
                }
                else {
                    result.add(item);
                }
            }
            return result;
        }

        protected internal static TSEvaluatorManagerInterface getEvaluatorManagerInstance() {
            return evaluatorManagerInstance;
        }

        /// <summary>
        /// Reads the cache without locking; on a miss it parses while holding the cache map's
        /// monitor and stores the new tree under the same text, so later lookups hit the cache.
        /// </summary>
        public virtual IEvaluable getSyntaxTree(string str) {
            IEvaluable tree = (IEvaluable) syntaxTrees.get(str);
            if (tree == null) {
                lock (syntaxTrees) {
                    tree = ParseExpression(str);
                    syntaxTrees.put(str, tree);
                    return tree;
                }
            }
            return tree;
        }

        public virtual void registerFunctionParameters(string str, List l) {
            lock (syncLock) {
                parameters.put(str, l);
            }
        }

        public virtual List getFunctionParameters(string str) {
            return (List) parameters.get(str);
        }

        public virtual List getFunctionParameterDescriptions(string str) {
            return (List) parameterDescriptions.get(str);
        }

        public virtual int getOptionalFunctionParameters(string str) {
            return ((java.lang.Integer) optionalParameters.get(str)).intValue();
        }

        /// <summary>
        /// A null name does nothing; for other names each non-null part replaces the stored one
        /// while null parts leave earlier values, and the optional count is overwritten on every
        /// call.
        /// </summary>
        public virtual void registerFunction(string name, string description, string group, TSEvaluator evaluator, List parameterNames, List parameterDescriptionList, int optionalCount) {
            if (name != null) {
                lock (syncLock) {
                    if (evaluator != null) {
                        evaluators.put(name, evaluator);
                    }
                    if (description != null) {
                        descriptions.put(name, description);
                    }
                    if (parameterNames != null) {
                        parameters.put(name, parameterNames);
                    }
                    if (parameterDescriptionList != null) {
                        parameterDescriptions.put(name, parameterDescriptionList);
                    }
                    // A function can be listed in several groups; within one group the name is
                    // added once, compared by its string form.
                    if (group != null) {
                        List functions = (List) functionGroups.get(group);
                        if (functions == null) {
                            functions = new ObjectLinkedList();
                            functionGroups.put(group, functions);
                        }
                        Iterator iterator = functions.iterator();
                        bool found = false;
                        while (iterator.hasNext() && !found) {
                            found = iterator.next().ToString().Equals(name);
                        }
                        if (!found) {
                            functions.add(name);
                        }
                    }
                    optionalParameters.put(name, new java.lang.Integer(optionalCount));
                }
            }
        }

        /// <summary>
        /// Removes the name from every group list but leaves empty group entries in place.
        /// </summary>
        public virtual void unregisterFunction(string str) {
            if (str != null) {
                evaluators.remove(str);
                descriptions.remove(str);
                parameters.remove(str);
                parameterDescriptions.remove(str);
                Iterator iterator = functionGroups.values().iterator();
                while (iterator.hasNext()) {
                    List functions = (List) iterator.next();
                    functions.remove(str);
                }
            }
        }

        /// <summary>
        /// Empties the registry but not the syntax-tree cache, so trees parsed earlier stay cached.
        /// </summary>
        public virtual void clearFunctions() {
            evaluators.clear();
            descriptions.clear();
            parameters.clear();
            parameterDescriptions.clear();
            functionGroups.clear();
            optionalParameters.clear();
        }

        public virtual TSEvaluator getEvaluator(string str) {
            return (TSEvaluator) evaluators.get(str);
        }

        public virtual string getDescription(string str) {
            return (string) descriptions.get(str);
        }

        /// <summary>
        /// Returns the live map, so changes by the caller and later registrations show through it.
        /// </summary>
        public virtual Map getFunctionGroupMap() {
            return functionGroups;
        }

        public static java.lang.Long convertToLong(object obj) {
            if (obj == null) {
                return null;
            }
            java.lang.Class type = ikvm.@internal.ClassLiteral<java.lang.Long>.Value;
            if (IsExactly(obj, type)) {
                return (java.lang.Long) obj;
            }
            return (java.lang.Long) ConvertValue(obj, type, Locale.US);
        }

        public virtual string evaluateAsString(string expression, TSAttributedObject attributedObject, TSContext context) {
            return convertToString(evaluate(expression, attributedObject, context));
        }

        /// <summary>
        /// A null result becomes 0 through convertToInteger.
        /// </summary>
        public virtual int evaluateAsInteger(string expression, TSAttributedObject attributedObject, TSContext context) {
            return convertToInteger(evaluate(expression, attributedObject, context));
        }

        /// <summary>
        /// A null result counts as false.
        /// </summary>
        public virtual bool evaluateAsBoolean(string expression, TSAttributedObject attributedObject, TSContext context) {
            return convertToBoolean(evaluate(expression, attributedObject, context)).booleanValue();
        }

        public virtual java.lang.Double evaluateAsDouble(string expression, TSAttributedObject attributedObject, TSContext context) {
            return convertToDouble(evaluate(expression, attributedObject, context));
        }

        /// <summary>
        /// Unlike convertToList, a string result is not split on '|' but wrapped whole in a
        /// one-element list; null stays null.
        /// </summary>
        public virtual List evaluateAsList(string expression, TSAttributedObject attributedObject, TSContext context) {
            object value = evaluate(expression, attributedObject, context);
            if (value is List) {
                return (List) value;
            }
            if (value == null) {
                return null;
            }
            List list = new ObjectLinkedList();
            list.add(value);
            return list;
        }

        public static string parseStringAttribute(string str, org.w3c.dom.Element e) {
            return TSXMLUtilities.parseStringAttribute(str, e);
        }

        /// <summary>
        /// Clears every map, including the syntax-tree cache that clearFunctions keeps.
        /// </summary>
        protected internal virtual void tsFinalize() {
            evaluators.clear();
            descriptions.clear();
            parameters.clear();
            parameterDescriptions.clear();
            optionalParameters.clear();
            functionGroups.clear();
            syntaxTrees.clear();
        }

        /// <summary>
        /// Runs default deserialization, then creates a fresh lock because syncLock is not
        /// serialized.
        /// </summary>
        private void readObject(java.io.ObjectInputStream stream) {
            stream.defaultReadObject();
            syncLock = new object();
        }
    }
}
