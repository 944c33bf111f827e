/*
 * Reads one validation rule from the attributes of an XML node or from explicit values, and
 * exposes it read-only. The rule has a module path, class name, method name, advisor name and
 * failure action.
 */
using System;
using System.Xml;

namespace RenveRix.common.xml
{
    /// <summary>
    /// Summary description for Validate.
    /// </summary>
    public class Validate
    {
        public String ModulePath { get { return _modulePath; } }
        public String ClassName { get { return _className; } }
        public String MethodName { get { return _methodName; } }
        public String AdvisorName { get { return _advisorName; } }
        public String FailureAction { get { return _failureAction; } }

        String _modulePath = "";
        String _className = "";
        String _methodName = "";
        String _advisorName = "";
        String _failureAction = "";

        public Validate(XmlNode xValidate)
        {

            // A null node leaves all five values as empty strings. A node missing any of the five
            // attributes throws NullReferenceException at the first missing one.
            if (xValidate == null) return;

            _modulePath = xValidate.Attributes["modulePath"].Value;
            _className = xValidate.Attributes["className"].Value;
            _methodName = xValidate.Attributes["methodName"].Value;
            _advisorName = xValidate.Attributes["advisorName"].Value;
            _failureAction = xValidate.Attributes["failureAction"].Value;

        }
        public Validate(String modulePath, String className, String methodName, String advisorName, String failureAction)
        {
          
            _modulePath = modulePath;
            _className = className;
            _methodName = methodName;
            _advisorName = advisorName;
            _failureAction = failureAction;

        }
    }
}
