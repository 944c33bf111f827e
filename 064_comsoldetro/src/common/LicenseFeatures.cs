/*
 * Reads a feature list from XML and passes the result on. Load creates an empty map and hands it
 * to the FeatureMapReader, which fills it from the element. Load then gives the filled map to the
 * StaticFieldLoader catalog. SetFeatureReader and SetFeatureCatalog must both be called before
 * Load.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using org.w3c.dom;

namespace com.soldetro.common
{
	[SourceFile(null)]
	[Serializable]
	public class LicenseFeatures : XmlSettingsNode
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseFeatures()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Load(Element element)
		{
			// A new map is created on every Load, so features from an earlier load do not carry
			// over.
			java.util.HashMap hashMap = new java.util.HashMap();
			this.featureReader.SetFeatures(hashMap);
			this.featureReader.SetParentNode(this);
			this.featureReader.Load(element);
			// The catalog receives the map only after the reader has finished filling it.
			this.featureCatalog.SetFieldSources(hashMap);
		}

		public virtual StaticFieldLoader GetFeatureCatalog()
		{
			return this.featureCatalog;
		}

		public virtual void SetFeatureCatalog(StaticFieldLoader loader)
		{
			this.featureCatalog = loader;
		}

		public virtual void SetFeatureReader(FeatureMapReader reader)
		{
			this.featureReader = reader;
		}

		[HideFromJava]
		protected LicenseFeatures(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private StaticFieldLoader featureCatalog;

		private FeatureMapReader featureReader;
	}
}
