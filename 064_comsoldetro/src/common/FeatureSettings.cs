using System;

using com.soldetro.licensing;

namespace com.soldetro.common
{

	using org.w3c.dom;

	using TSFeatureID = com.soldetro.licensing.TSFeatureID;
	using TSFeatureSet = com.soldetro.licensing.TSFeatureSet;

	/// <summary>
	/// This exporter exports inclusive PFE features. it extends XMLStructure and encapsulates
	/// XML operations for inclusive export of PFE licensing infromation.
	/// 
	/// </summary>
	[Serializable]
	public class FeatureSettings : XmlSettingsNode
	{
		/// <summary>
		/// Adds the feature named by the given element to this structure's features.
		/// 
		/// </summary>
		/// <param name="e"> The feature element to be read. </param>
		public virtual void LoadFeature(Element e)
		{
			if (e != null)
			{

			    string featureName = e.getAttribute("name");
			    // featureSet starts unset and only SetFeatureSet assigns it, so it must be set
			    // before loading or this call fails; a missing name attribute yields an empty
			    // feature name.
			    featureSet.addFeature(new TSFeatureID(featureName));

			}
		}

		/// <summary>
		/// Default constructor.
		/// 
		/// </summary>
		public FeatureSettings()
		{
		}

		/// <summary>
		/// Saves all features from the given element into this structure.
		/// 
		/// </summary>
		/// <param name="e"> The element to be read. </param>
		public override void Load(Element e)
		{
			// A null element loads nothing and leaves the current feature set unchanged.
			if (e != null)
			{
			    NodeList nodeList = e.getChildNodes();
			    for (int index = 0; index < nodeList.getLength(); index++)
			    {
				Node node = (Node) nodeList.item(index);
							    
				// Only direct children named exactly "feature" count; text, comments and deeper
				// descendants are skipped, and repeated names are each passed on to the set.
				if (node is Element && java.lang.String.instancehelper_equals(node.getNodeName(), "feature"))
				{
				    Element element = (Element) node;
				    LoadFeature(element);
				}
			    }
			}
		}

		/// <summary>
		/// Gets this structure's PFE features.
		/// 
		/// </summary>
		/// <returns> the PFE features. </returns>
		public virtual TSFeatureSet GetFeatureSet()
		{
			return featureSet;
		}

		/// <summary>
		/// Sets this structure's PFE features.
		/// 
		/// </summary>
		/// <param name="tsfs">  the PFE features. </param>
		public virtual void SetFeatureSet(TSFeatureSet tsfs)
		{
			featureSet = tsfs;
		}

		/// <summary>
		/// PFE features.
		/// </summary>
		private TSFeatureSet featureSet;

		[System.Security.SecurityCritical]
		protected FeatureSettings(System.Runtime.Serialization.SerializationInfo c, System.Runtime.Serialization.StreamingContext d) : base(c, d)
		{
		}

	}

}
