/*
 * Indexes the template elements found under a templates element, then resolves the element inside
 * a matching template for a given document element, falling back through parent templates. The
 * constructor loads every child element of the templates section into a map keyed by id.
 * ResolveElement walks from the element up toward the document root to pick a template and builds
 * a relative path as it climbs. It then looks that path up in the chosen template and in its
 * ancestors. ResolveElement seeds the path in a field, and findTemplateForElement extends it, so
 * the two run as one sequence.
 */
using System;
using com.soldetro.util;
using com.soldetro.util.xml;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;

namespace com.soldetro.common
{
	public class TemplateRegistry : java.lang.Object
	{
		public TemplateRegistry(org.w3c.dom.Element element) : base()
		{
			this.templatesDocument = element;
			this.templates = new TSHashMap();
			// Templates are loaded eagerly, so the map is complete once construction returns.
			this.loadTemplates();
		}
		
		private void saveTemplate(XmlElementIndex xmlelementindex)
		{
			// A later template with the same id replaces an earlier one, so the last one in
			// document order wins.
			this.templates.put((object) xmlelementindex.GetId(), (object) xmlelementindex);
		}
		
		private XmlElementIndex findTemplate(string str)
		{
			return (XmlElementIndex) (object) this.templates.get((object) str);
		}
		
		private XmlElementIndex findTemplateForElement(org.w3c.dom.Element element)
		{
			XmlElementIndex xmlelementindex = null;
			org.w3c.dom.Element element2 = element;
			org.w3c.dom.Element element3 = element.getOwnerDocument().getDocumentElement();
			// The walk stops at the document element, which is never itself checked for a
			// template.
			while (element2 != element3)
			{
				string text;
				// An explicit template attribute takes precedence and ends the search. If no
				// template has that id, the result is null.
				if ((text = TSXMLUtilities.parseStringAttribute("template", element2)) != null)
				{
					xmlelementindex = this.findTemplate(text);
					break;
				}
				// Otherwise the method tries a template whose id is the node name plus "Default";
				// for example, an element named node looks for nodeDefault.
				if ((xmlelementindex = this.findTemplate(new java.lang.StringBuilder().append(((org.w3c.dom.Node) element2).getNodeName()).append("Default").toString())) != null)
				{
					break;
				}
				// Prefixes the node name to the path. Starting from "label", climbing through a
				// node element gives "node/label".
				this.pathToTemplate = new java.lang.StringBuilder().append(((org.w3c.dom.Node) element2).getNodeName()).append("/").append(this.pathToTemplate).toString();
				element2 = (org.w3c.dom.Element) ((org.w3c.dom.Node) element2).getParentNode();
			}
			return xmlelementindex;
		}
		
		private void loadTemplates()
		{
			org.w3c.dom.Element element = TSXMLUtilities.findElement(this.templatesDocument, "templates");
			if (element != null)
			{
				org.w3c.dom.NodeList nodeList = ((org.w3c.dom.Node) element).getChildNodes();
				for (int i = 0; i < nodeList.getLength(); i++)
				{
					org.w3c.dom.Node node;
					if ((node = nodeList.item(i)).getNodeType() == org.w3c.dom.Node__Fields.ELEMENT_NODE)
					{
						org.w3c.dom.Element element2 = (org.w3c.dom.Element) nodeList.item(i);
						XmlElementIndex xmlelementindex = XmlElementIndex.FromElement(element2);
						this.saveTemplate(xmlelementindex);
					}
				}
			}
		}
		
		public virtual org.w3c.dom.Element ResolveElement(org.w3c.dom.Element element, string str)
		{
			org.w3c.dom.Element element2 = null;
			// With no templates loaded, the method returns null without walking the tree.
			if (!this.templates.isEmpty())
			{
				this.pathToTemplate = str;
				XmlElementIndex xmlelementindex = this.findTemplateForElement(element);
				if (xmlelementindex != null)
				{
					element2 = xmlelementindex.GetElement(this.pathToTemplate);
					if (element2 == null)
					{
						string text = xmlelementindex.GetParentId();
						// Follows the parent chain. If template A has parent B and B lacks the
						// path, B's parent is tried next. The loop ends when a match is found or
						// when a parent id is missing or unknown.
						while (text != null && element2 == null)
						{
							XmlElementIndex xmlelementindex2 = this.findTemplate(text);
							text = null;
							if (xmlelementindex2 != null)
							{
								element2 = xmlelementindex2.GetElement(this.pathToTemplate);
								text = xmlelementindex2.GetParentId();
							}
						}
					}
				}
			}
			return element2;
		}
		
		public virtual org.w3c.dom.Element GetRootElement()
		{
			return this.templatesDocument;
		}
		
		private org.w3c.dom.Element templatesDocument;
		
		private Map templates;
		
		private string pathToTemplate;
	}
}
