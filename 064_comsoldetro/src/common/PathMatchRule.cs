/*
 * Builds a path rule from an XML element: its name, match path and template name, plus optional
 * exclusion and named-list paths taken from the path attributes of their child elements. The
 * constructor splits the match path into segments straight away. IsExcluded and IsNamedListed test
 * a string for exact membership in those lists.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public class PathMatchRule
	{
		private string name;

		private string matchPath;

		/// <summary>
		/// Stays null when the element has no exclusions child; IsExcluded then returns false for
		/// every string.
		/// </summary>
		private java.util.List exclusions;

		private java.util.List namedLists;

		private java.util.List pathSegments;

		private string templateName;

		public virtual java.util.List GetExclusions()
		{
			return this.exclusions;
		}

		public virtual java.util.List GetNamedLists()
		{
			return this.namedLists;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SplitMatchPath()
		{
			this.pathSegments = new com.soldetro.util.TSVector();
			// Drops the first two characters before splitting, so "//a/b/c" becomes "a/b/c" and
			// gives the segments "a", "b", "c". matchPath therefore needs at least two characters.
			string text = java.lang.String.instancehelper_substring(this.matchPath, 2);
			int num = java.lang.String.instancehelper_indexOf(text, '/');
			// A path with no slash gives exactly one segment.
			if (num < 0)
			{
				this.pathSegments.add(text);
				return;
			}
			// The loop stops when the remaining text starts with '/'. For "a//b" it adds "a", the
			// rest is "/b", and "/b" is then added whole as the last segment.
			while (num > 0)
			{
				this.pathSegments.add(java.lang.String.instancehelper_substring(text, 0, num));
				text = java.lang.String.instancehelper_substring(text, num + 1);
				num = java.lang.String.instancehelper_indexOf(text, '/');
			}
			this.pathSegments.add(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PathMatchRule(org.w3c.dom.Element e)
		{
			this.name = com.soldetro.util.xml.TSXMLUtilities.parseStringAttribute("name", e);
			this.matchPath = com.soldetro.util.xml.TSXMLUtilities.parseStringAttribute("matchPath", e);
			this.templateName = com.soldetro.util.xml.TSXMLUtilities.parseStringAttribute("templateName", e);
			// Runs after matchPath is parsed, because the split reads that field.
			this.SplitMatchPath();
			org.w3c.dom.Element element = com.soldetro.util.xml.TSXMLUtilities.findElement(e, "exclusions");
			if (element != null)
			{
				java.util.Iterator enumerator = com.soldetro.util.xml.TSXMLUtilities.getChildrenByName("exclusion", element).iterator();
				// A new list is created only when the section exists; an empty section gives an
				// empty list rather than null.
				this.exclusions = new ObjectLinkedList();
				while (enumerator.hasNext())
				{
					org.w3c.dom.Element element2 = (org.w3c.dom.Element)enumerator.next();
					this.exclusions.add(com.soldetro.util.xml.TSXMLUtilities.parseStringAttribute("path", element2));
				}
			}
			org.w3c.dom.Element element3 = com.soldetro.util.xml.TSXMLUtilities.findElement(e, "namedLists");
			if (element3 != null)
			{
				java.util.Iterator enumerator2 = com.soldetro.util.xml.TSXMLUtilities.getChildrenByName("namedList", element3).iterator();
				this.namedLists = new ObjectLinkedList();
				while (enumerator2.hasNext())
				{
					org.w3c.dom.Element element4 = (org.w3c.dom.Element)enumerator2.next();
					this.namedLists.add(com.soldetro.util.xml.TSXMLUtilities.parseStringAttribute("path", element4));
				}
			}
		}

		public virtual string GetName()
		{
			return this.name;
		}

		public virtual string GetMatchPath()
		{
			return this.matchPath;
		}

		public virtual java.util.List GetPathSegments()
		{
			return this.pathSegments;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsExcluded(string str)
		{
			// The null check covers rules whose element had no exclusions section; the match needs
			// the whole string to be equal.
			return this.GetExclusions() != null && this.GetExclusions().contains(str);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsNamedListed(string str)
		{
			return this.GetNamedLists() != null && this.GetNamedLists().contains(str);
		}

		public virtual string GetTemplateName()
		{
			return this.templateName;
		}

		public virtual void SetTemplateName(string str)
		{
			// Replaces the value read from the templateName attribute.
			this.templateName = str;
		}
	}
}
