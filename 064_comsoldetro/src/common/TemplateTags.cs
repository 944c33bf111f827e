/*
 * Holds the XML element names used for templates, template rules, exclusions and named lists, plus
 * the key "Default". The class has no state of its own; it carries only these constants.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace com.soldetro.common
{
    public class TemplateTags : java.lang.Object
    {
        public const string TemplatesElement = "templates";

        public const string TemplateElement = "template";

        public const string TemplateRuleElement = "templateRule";

        public const string ExclusionsElement = "exclusions";

        public const string ExclusionElement = "exclusion";

        public const string NamedListsElement = "namedLists";

        public const string NamedListElement = "namedList";

        public const string DefaultKey = "Default";

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TemplateTags()
        {
        }
    }
}
