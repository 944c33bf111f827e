/*
 * Holds the tag name and the attribute names for template XML, so code that builds or parses
 * templates shares one spelling of each.
 */
using System;

namespace com.soldetro.common
{
	/// <summary>
	/// Template constants specific to the XMLization mechanism.
	/// </summary>
	public class TemplateAttributeNames : java.lang.Object
	{
		public const string TemplateTag = "template";

		public const string IdAttribute = "id";

		public const string ParentAttribute = "parent";

		public const string NameAttribute = "name";

		public const string PathAttribute = "path";

		public const string MatchPathAttribute = "matchPath";

		public const string TemplateNameAttribute = "templateName";

		public TemplateAttributeNames()
		{
		}
	}

}
