using System;
using System.Collections.Generic;

using com.soldetro.util;
using com.soldetro.util.xml;
using org.w3c.dom;

namespace com.soldetro.common
{
	/// <summary>
	/// This class is a helper class that finds the candidate <code>Element</code>s for
	/// template creation, given the template rules, and an XML document that serves
	/// as a template set.
	/// </summary>
	public class TemplateRuleProcessor : java.lang.Object
	{
		/// <summary>
		/// Returns the root element of the template set XML document.
		/// </summary>
		/// <returns> the root element of the template set document. </returns>
		public virtual Element RootElement()
		{
			return rootElement;
		}

		/// <summary>
		/// A recursive method that processes the children of a single element and
		/// removes those that are matched by the given index.
		/// </summary>
		/// <param name="rule"> the template rule. </param>
		/// <param name="index"> the matching element index. </param>
		/// <param name="element"> the element to be processed. </param>
		/// <param name="path"> the path to the current element. </param>
		private bool RemoveUnmatchedChildren(PathMatchRule rule, XmlElementIndex index, Element element, string path)
		{
			// Becomes 1 as soon as any element child is excluded or only partly matched, so the
			// parent reports itself as not fully matched.
			int differs = 0;
			NodeList childNodes = element.getChildNodes();
			// Removals are deferred to after the loop because removing while walking the live
			// child list would shift indices.
			java.util.List removals = new ObjectLinkedList();
			int length = childNodes.getLength();
			for (int i = 0; i < length; i++)
			{
				org.w3c.dom.Node node = childNodes.item(i);
				// Only element nodes (DOM node type 1) are considered; text and comments stay
				// untouched.
				if (node.getNodeType() == org.w3c.dom.Node__Fields.ELEMENT_NODE)
				{
					string name = node.getNodeName();
					string childPath = path + "/" + name;
					if (!rule.IsExcluded(childPath))
					{
						if (rule.IsNamedListed(childPath))
						{
							string nameAttribute = TSXMLUtilities.parseStringAttribute("name", (Element) node);
							if (nameAttribute != null && nameAttribute.Length > 0)
							{
								// Named-listed paths get the name attribute appended, for example
								// "/a/b|red", matching the keys built in CreateIndexes.
								childPath = childPath + "|" + nameAttribute;
							}
						}
						// Substring(1) drops the leading slash so the key has the same form as the
						// index keys.
						bool attributesMatch = index.MatchesAttributes(childPath.Substring(1), (Element) node);
						// Recursion runs for every child, so its grandchildren are pruned even
						// when the child itself is kept.
						bool childrenMatch = RemoveUnmatchedChildren(rule, index, (Element) node, childPath);
						if (attributesMatch && childrenMatch)
						{
							// A child fully covered by the template is removed from the instance,
							// leaving only what differs.
							removals.add(node);
						}
						else
						{
							differs = 1;
						}
					}
					else
					{
						differs = 1;
					}
				}
			}
			java.util.Iterator iterator = removals.iterator();
			while (iterator.hasNext())
			{
				org.w3c.dom.Node removal = (org.w3c.dom.Node) iterator.next();
				element.removeChild(removal);
			}
			// True only when every element child was matched and removed.
			return differs == 0;
		}

		/// <summary>
		/// Creates a set of document references that match a given set of element
		/// name paths.
		/// </summary>
		/// <param name="rule"> the given template rule. </param>
		/// <param name="paths"> the path-to-element mappings. </param>
		/// <param name="matches"> the list of elements that match the rule. </param>
		/// <returns> a list of filtered path-to-element mappings. </returns>
		private java.util.List CreateIndexes(PathMatchRule rule, com.soldetro.util.TSOrderedHashtable paths, java.util.List matches)
		{
			com.soldetro.util.TSVector tSVector = new com.soldetro.util.TSVector();
			XmlElementIndex index = new XmlElementIndex();
			index.SetId(rule.GetName());
			java.util.Iterator iterator = paths.keyIterator();
			while (iterator.hasNext())
			{
				string path = (string) iterator.next();
				ElementCounter counter = (ElementCounter) paths.get(path);
				if (rule.IsNamedListed("/" + path))
				{
					java.util.Iterator iterator2 = counter.GetElements().iterator();
					while (iterator2.hasNext())
					{
						Element element = (Element) iterator2.next();
						// Only named elements that occur in every matched element, judged by their
						// count equalling the match count, enter the template.
						if (counter.GetCount(element) == matches.size())
						{
							string nameAttribute = TSXMLUtilities.parseStringAttribute("name", element);
							if (nameAttribute != null && nameAttribute.Length > 0)
							{
								index.AddElement(path + "|" + nameAttribute, element);
							}
						}
					}
				}
				else
				{
					// Paths seen at most once are skipped unless their name is preserved and not
					// already indexed.
					if (counter.GetMaxCount() < 2 && (!preservedNames.contains(path) || index.GetElement(path) != null))
					{
						continue;
					}
					Element maxElement = counter.GetMaxElement();
					index.AddElement(path, maxElement);
				}
			}
			// The index remembers which elements it was built from so they can be pruned later.
			index.SetElementList(matches);
			tSVector.add(index);
			// Always one index per rule, wrapped in a list.
			return tSVector;
		}

		/// <summary>
		/// Creates a set of paths-to-element mappings for the children of the
		/// given elements.
		/// </summary>
		/// <param name="rule"> the template rule. </param>
		/// <param name="elements"> the list of document elements. </param>
		/// <returns> an ordered map with the paths as keys and the counted elements
		///         as values. </returns>
		private com.soldetro.util.TSOrderedHashtable CollectPaths(PathMatchRule rule, java.util.List elements)
		{
			java.util.Iterator iterator = elements.iterator();
			com.soldetro.util.TSOrderedHashtable tSOrderedHashtable = new com.soldetro.util.TSOrderedHashtable();
			while (iterator.hasNext())
			{
				Element element = (Element) iterator.next();
				// Starting with "/" makes child paths begin with a slash, which is stripped again
				// when forming keys.
				CollectPaths(rule, element, "/", tSOrderedHashtable);
			}
			return tSOrderedHashtable;
		}

		/// <summary>
		/// A recursive method that processes the children of a single element finding matches.
		/// </summary>
		/// <param name="rule"> the template rule. </param>
		/// <param name="element"> the element to be processed. </param>
		/// <param name="path"> the current path. </param>
		/// <param name="paths"> the table to fill with matching paths and elements. </param>
		private void CollectPaths(PathMatchRule rule, Element element, string path, com.soldetro.util.TSOrderedHashtable paths)
		{
			NodeList childNodes = element.getChildNodes();
			int length = childNodes.getLength();
			for (int i = 0; i < length; i++)
			{
				org.w3c.dom.Node node = childNodes.item(i);
				string nodeName = node.getNodeName();
				string text = path + nodeName;
				if (node.getNodeType() == org.w3c.dom.Node__Fields.ELEMENT_NODE && !rule.IsExcluded(text))
				{
					// Keys have no leading slash, for example "graphics/line".
					string key = text.Substring(1);
					ElementCounter counter;
					// The ordered table keeps the first-seen order of paths, which later decides
					// index order.
					if (!paths.containsKey(key))
					{
						counter = new ElementCounter();
						paths.put(key, counter);
					}
					else
					{
						counter = (ElementCounter) paths.get(key);
					}
					counter.Record((Element) node);
					CollectPaths(rule, (Element) node, text + "/", paths);
				}
			}
		}

		/// <summary>
		/// Finds the list of nodes with the given tag name in the template set
		/// document.
		/// </summary>
		/// <param name="tag"> the given tag. </param>
		/// <returns> the list of nodes with the given tag name. </returns>
		private NodeList GetElementsByTag(string tag)
		{
			// Caches the live node list per tag, so later changes to the document show through the
			// cached list.
			NodeList nodeList = (NodeList) elementCache.get(tag);
			if (nodeList == null)
			{
				nodeList = RootElement().getElementsByTagName(tag);
				elementCache.put(tag, nodeList);
			}
			return nodeList;
		}

		/// <summary>
		/// Recursive method to process the document tree to create a list
		/// of all the elements that match the tag names of the given rule.
		/// </summary>
		/// <param name="element"> the current element. </param>
		/// <param name="position"> the index of the current place in the rule. </param>
		/// <param name="segments"> the list of tag names in the rule. </param>
		/// <param name="matches"> the list to fill with the elements that 
		///            fully match the rule. </param>
		private void CollectMatches(Element element, int position, java.util.List segments, java.util.List matches)
		{
			// The last segment is reached, so this element matches the whole rule path.
			if (position == segments.size() - 1)
			{
				matches.add(element);
			}
			else
			{
				NodeList childNodes = element.getChildNodes();
				// Advances position before the recursive call, so children are matched against the
				// next segment.
				int num = ++position;
				string text = (string) segments.get(num);
				int length = childNodes.getLength();
				for (int i = 0; i < length; i++)
				{
					org.w3c.dom.Node node = childNodes.item(i);
					if (node.getNodeType() == org.w3c.dom.Node__Fields.ELEMENT_NODE && node.getNodeName().Equals(text))
					{
						CollectMatches((Element) node, position, segments, matches);
					}
				}
			}
		}

		/// <summary>
		/// Finds all elements that match the tag names of the given template rule.
		/// </summary>
		/// <param name="rule"> the given template rule. </param>
		/// <returns> a list containing the elements that match the given rule. </returns>
		private java.util.List FindMatchingElements(PathMatchRule rule)
		{
			com.soldetro.util.TSVector tSVector = new com.soldetro.util.TSVector();
			// The rule must have at least one segment; the first one selects candidates anywhere
			// below the root.
			string text = (string) rule.GetPathSegments().get(0);
			NodeList nodeList = GetElementsByTag(text);
			int length = nodeList.getLength();
			for (int i = 0; i < length; i++)
			{
				Element element = (Element) nodeList.item(i);
				CollectMatches(element, 0, rule.GetPathSegments(), tSVector);
			}
			return tSVector;
		}

		/// <summary>
		/// Processes all the elements in the set of mappings and removes the
		/// children that are matched by the mappings.
		/// </summary>
		/// <param name="rule"> the given rule. </param>
		/// <param name="indexes"> the set of mappings of matching template elements. </param>
		private void PruneIndexes(PathMatchRule rule, java.util.List indexes)
		{
			java.util.Iterator iterator = indexes.iterator();
			while (iterator.hasNext())
			{
				XmlElementIndex index = (XmlElementIndex) iterator.next();
				java.util.Iterator iterator2 = index.GetElementList().iterator();
				while (iterator2.hasNext())
				{
					Element element = (Element) iterator2.next();
					RemoveUnmatchedChildren(rule, index, element, "");
				}
			}
		}

		/// <summary>
		/// Create a new template finder that uses a given XML document
		/// as a template database document.
		/// </summary>
		/// <param name="root"> the element that is the root element of a template set document. </param>
		public TemplateRuleProcessor(Element root)
		{
			rootElement = root;
			elementCache = new com.soldetro.util.TSHashMap();
			// Element names kept even when they occur only once.
			preservedNames = new ObjectHashSet();
			preservedNames.add("graphics");
			preservedNames.add("attributes");
		}

		/// <summary>
		/// Finds all candidate elements for templates, given the template rule.
		/// </summary>
		/// <param name="rule"> the given template rule </param>
		/// <returns> the list of candidate elements for templates, or <code>null</code>
		///         if no element matches the rule. </returns>
		public virtual java.util.List BuildInstances(PathMatchRule rule)
		{
			java.util.List indexes = null;
			java.util.List list = FindMatchingElements(rule);
			// An empty match list leaves the result null instead of an empty list.
			if (!list.isEmpty())
			{
				com.soldetro.util.TSOrderedHashtable paths = CollectPaths(rule, list);
				indexes = CreateIndexes(rule, paths, list);
				// Pruning must follow index creation, because it strips the instances of what the
				// indexes now hold.
				PruneIndexes(rule, indexes);
			}
			return indexes;
		}

		/// <summary>
		/// Helper method to add a value to the default rule of the given template.
		/// </summary>
		/// <param name="templateName"> the name of the template. </param>
		/// <param name="value"> the new value. </param>
		public static void RegisterDefaultValue(string templateName, string value)
		{
			// Loads the rules first so the default rule exists before it is edited.
			TemplateRules.EnsureLoaded();
			java.util.Iterator iterator = TemplateRules.GetTemplateRules().iterator();
			while (iterator.hasNext())
			{
				PathMatchRule rule = (PathMatchRule) iterator.next();
				// The default rule is found by the naming pattern templateName + "Default"; only
				// the first match is changed.
				if (rule.GetName().Equals(templateName + "Default"))
				{
					rule.GetExclusions().add(value);
					break;
				}
			}
		}

		/// <summary>
		/// The Element storing the given template set.
		/// </summary>
		private Element rootElement;

		/// <summary>
		/// A table for all cached element sets, keyed by the element name.
		/// </summary>
		private java.util.Map elementCache;

		/// <summary>
		/// A set of element names that are kept even when they occur only once.
		/// </summary>
		private java.util.Set preservedNames;
	}

}
