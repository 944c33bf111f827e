/*
 * An assembly attribute, repeatable, whose only constructor accepts one string parameter.
 */
using System;

namespace vc.cppcli.attributes.g
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string namespaceName)
        {
        }
    }
}
