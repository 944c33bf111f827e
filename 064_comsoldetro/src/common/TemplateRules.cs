using System;
using System.Collections.Generic;

using com.soldetro.util;
using com.soldetro.util.xml;
using org.w3c.dom;

using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.common
{
	/// <summary>
	/// Manages template creation rules.
	/// 
	/// The rules are loaded from an XML document and applied to documents
	/// to create their templates.
	/// </summary>
	public class TemplateRules : java.lang.Object
	{
		public static void InitializeStatics()
		{
		}

		/// <summary>
		/// Loads the template rules if they have not been loaded yet.
		/// </summary>
		public static void EnsureLoaded()
		{
			// Not synchronized by itself; only ApplyTemplates calls it under the class lock.
			if (!loaded)
			{
				LoadDefaultRules();
				// Set only after a successful load, so a failed load is retried on the next call.
				loaded = true;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Synchronized | Modifiers.Static)]
		public static void ApplyTemplates(Element root)
		{
			lock (typeof(TemplateRules))
			{
				if (!loaded)
				{
					EnsureLoaded();
				}
				// Without rules, or when the list is empty, the document is left unchanged.
				if (templateRules != null && !templateRules.isEmpty())
				{
					TemplateRuleProcessor processor = new TemplateRuleProcessor(root);
					Element element = TSXMLUtilities.findElement(root, "instances");
					if (element != null)
					{
						// The new templates element is moved in front of "instances", because
						// instances refer to the templates.
						Element element2 = TSXMLUtilities.createElement("templates", root);
						root.removeChild(element2);
						root.insertBefore(element2, element);
						java.util.Iterator iterator = templateRules.iterator();
						while (iterator.hasNext())
						{
							PathMatchRule rule = (PathMatchRule) iterator.next();
							java.util.List list = processor.BuildInstances(rule);
							if (list != null)
							{
								java.util.Iterator iterator2 = list.iterator();
								while (iterator2.hasNext())
								{
									XmlElementIndex index = (XmlElementIndex) iterator2.next();
									// Empty indexes write nothing, so no empty template element is
									// produced.
									if (!index.IsEmpty())
									{
										index.WriteElements(element2, rule.GetTemplateName());
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the path of the default template rules file to be loaded.
		/// </summary>
		/// <param name="path"> the path of the default template rules file. </param>
		public static void SetTemplateRulesPath(string path)
		{
			templateRulesPath = path;
		}

		/// <summary>
		/// Returns the path of the default template rules file to be loaded.
		/// </summary>
		/// <returns> the path of the default template rules file. </returns>
		public static string GetTemplateRulesPath()
		{
			return templateRulesPath;
		}

		/// <summary>
		/// Returns the list of registered templates rules.
		/// </summary>
		/// <returns> the list of registered template rules. </returns>
		public static java.util.List GetTemplateRules()
		{
			return templateRules;
		}

		/// <summary>
		/// Sets up template rules by reading the given root element.
		/// </summary>
		/// <param name="root"> the root element of the template rules document. </param>
		private static void LoadRules(Element root)
		{
			// Replaces any previously loaded rules instead of appending to them.
			templateRules = new com.soldetro.util.TSVector();
			java.util.Iterator iterator = TSXMLUtilities.getChildrenByName("templateRule", root).iterator();
			while (iterator.hasNext())
			{
				Element element = (Element) iterator.next();
				PathMatchRule rule = new PathMatchRule(element);
				templateRules.add(rule);
			}
		}

		/// <summary>
		/// Initializes the template rules.
		/// </summary>
		private static void LoadDefaultRules()
		{
			try
			{
				Document document = TSXMLDocumentSerialization.createDocument(GetTemplateRulesPath(), true, true);
				Element root = document.getDocumentElement();
				LoadRules(root);
			}
			catch (System.Exception exception)
			{
				// Java exceptions are wrapped in TSRuntimeException; anything that does not map to
				// one is rethrown unchanged.
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				TSRuntimeException tSRuntimeException = new TSRuntimeException();
				tSRuntimeException.setOriginalException(ex);
				throw tSRuntimeException;
			}
		}

		public TemplateRules()
		{
		}

		/// <summary>
		/// Changing it after the first load has no effect, because the loaded flag is never reset.
		/// </summary>
		private static string templateRulesPath = "com/soldetro/util/xml/template/templaterules.xml";

		private static java.util.List templateRules = null;

		private static bool loaded = false;
	}

}
