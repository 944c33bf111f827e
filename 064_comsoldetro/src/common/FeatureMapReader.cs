/*
 * Fills a caller-supplied map from XML: each direct child element named "feature" adds an entry
 * from its "id" attribute to a TSFeatureID built from its "name" attribute. SetFeatures must
 * supply the map before Load or ReadFeature runs. A null element does nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.licensing;
using IKVM.Attributes;
using org.w3c.dom;

namespace com.soldetro.common
{
	[SourceFile(null)]
	[Serializable]
	public class FeatureMapReader : XmlSettingsNode
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FeatureMapReader()
		{
		}

		public virtual void SetFeatures(java.util.Map map)
		{
			this.features = map;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Load(Element element)
		{
			if (element != null)
			{
				NodeList childNodes = element.getChildNodes();
				// Only direct children are examined. Text nodes, comments and elements with other
				// names are skipped.
				for (int i = 0; i < childNodes.getLength(); i++)
				{
					Node node = childNodes.item(i);
					if (node is Element && node.getNodeName().Equals("feature"))
					{
						Element element2 = (Element)node;
						this.ReadFeature(element2);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ReadFeature(Element element)
		{
			if (element != null)
			{
				string attribute = element.getAttribute("id");
				string attribute2 = element.getAttribute("name");
				// Map.put replaces the entry, so a repeated id keeps the last feature read.
				this.features.put(attribute, new TSFeatureID(attribute2));
			}
		}

		public virtual java.util.Map GetFeatures()
		{
			return this.features;
		}

		[HideFromJava]
		protected FeatureMapReader(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private java.util.Map features;
	}
}
