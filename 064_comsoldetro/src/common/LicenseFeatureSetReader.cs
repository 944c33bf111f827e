/*
 * Loads one feature set from an XML element: a TSFeatureSet is given an ID built from the
 * element's "name" attribute, filled by the FeatureSettings reader from the same element, then
 * added to the license. SetLicense and SetFeatureSetReader must be called before Load, because
 * Load uses both fields without checking them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.licensing;
using org.w3c.dom;

namespace com.soldetro.common
{
	[Serializable]
	public class LicenseFeatureSetReader : XmlSettingsNode
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseFeatureSetReader()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Load(Element element)
		{
			string attribute = element.getAttribute("name");
			TSFeatureSet tsfeatureSet = new TSFeatureSet();
			tsfeatureSet.setID(new TSFeatureSetID(attribute));
			this.featureSettings.SetFeatureSet(tsfeatureSet);
			// The reader gets this node as its parent before it loads the element.
			this.featureSettings.SetParentNode(this);
			this.featureSettings.Load(element);
			// The set is added only after loading, so the license receives it already filled.
			this.license.addFeatureSet(tsfeatureSet);
		}

		public virtual TSLicense GetLicense()
		{
			return this.license;
		}

		public virtual void SetLicense(TSLicense tsl)
		{
			this.license = tsl;
		}

		public virtual void SetFeatureSetReader(FeatureSettings d)
		{
			this.featureSettings = d;
		}

		[IKVM.Attributes.HideFromJava]
		protected LicenseFeatureSetReader(SerializationInfo d, StreamingContext g) : base(d, g)
		{
		}

		private TSLicense license;

		private FeatureSettings featureSettings;
	}
}
