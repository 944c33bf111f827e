/*
 * Reads a license XML document into a TSLicense model. Each constructor passes its source to the
 * base loader. It then builds four section parsers through overridable factory methods and links
 * each one to this document as its parent. SetLicense or LoadFromObject must supply the TSLicense
 * before Load(Element) runs; otherwise Load(Element) throws. Load(Element) copies the root
 * attributes into the license. It then passes the recognized children of the features,
 * definitions, restrictions and invalidates sections to their parsers. The parameterless Load runs
 * the base loading and then checks the expiration against the license's last-saved time.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.licensing;
using IKVM.Attributes;
using org.w3c.dom;

namespace com.soldetro.common
{
	[Serializable]
	[SourceFile(null)]
	public class LicenseDocument : LicenseLoader
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetProductSection(FeatureSettings settings)
		{
			this.featureSettings = settings;
			this.featureSettings.SetParentNode(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetFeatureSection(LicenseFeatureSetReader reader)
		{
			this.featureReader = reader;
			this.featureReader.SetParentNode(this);
			// The parser keeps the license held at this moment. That is why Load(Element) hands
			// every parser the current license again before it reads that parser's section.
			this.featureReader.SetLicense(this.license);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetRestrictionSection(RestrictionParser parser)
		{
			this.restrictionParser = parser;
			this.restrictionParser.SetParentNode(this);
			this.restrictionParser.SetLicense(this.license);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetDefinitionSection(RestrictionDefinitionParser parser)
		{
			this.definitionParser = parser;
			this.definitionParser.SetParentNode(this);
			this.definitionParser.SetLicense(this.license);
		}

		/// <summary>
		/// Synchronized with GetLicense and the parameterless Load, so those calls do not overlap
		/// on this instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void SetLicense(TSLicense tsl)
		{
			this.license = tsl;
		}

		/// <summary>
		/// The Create* factories are virtual, so a subclass can supply its own section parsers.
		/// InitializeSections calls them during construction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual LicenseFeatureSetReader CreateFeatureSection()
		{
			return new LicenseFeatureSetReader();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual FeatureSettings CreateProductSection()
		{
			return new FeatureSettings();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual RestrictionDefinitionParser CreateDefinitionSection()
		{
			return new RestrictionDefinitionParser();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual RestrictionParser CreateRestrictionSection()
		{
			return new RestrictionParser();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetExpirationText()
		{
			// Starts as "Never", which Load() treats as no expiration. If there are several
			// ExpirationRestriction entries, the last one found sets the text.
			string text = "Never";
			java.util.Iterator iterator = this.license.getRestrictions().iterator();
			while (iterator.hasNext())
			{
				ILicenseChecker checker = (ILicenseChecker)iterator.next();
				if (checker is ExpirationRestriction)
				{
					ITimestamped expiration = ((ExpirationRestriction)checker).GetExpiration();
					// Load() parses this text with Long.parseLong, so any value other than "Never"
					// has to be a decimal long.
					text = expiration.ToString();
				}
			}
			return text;
		}

		/// <summary>
		/// Gives every ExpirationRestriction a date built from long.MinValue, the earliest time a
		/// long can hold. The license signature is recomputed from the changed license after each
		/// replacement.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExpireRestrictions()
		{
			java.util.Iterator iterator = this.license.getRestrictions().iterator();
			while (iterator.hasNext())
			{
				ILicenseChecker checker = (ILicenseChecker)iterator.next();
				if (checker is ExpirationRestriction)
				{
					((ExpirationRestriction)checker).SetExpiration(new DateExpiration(new java.util.Date(long.MinValue)));
					this.license.setSignature(TSLicenseIntegrityCheck.getSignature(this.license));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeSections()
		{
			// The sections are created in this order: features, product, definitions,
			// restrictions.
			this.SetFeatureSection(this.CreateFeatureSection());
			this.SetProductSection(this.CreateProductSection());
			this.SetDefinitionSection(this.CreateDefinitionSection());
			this.SetRestrictionSection(this.CreateRestrictionSection());
			// The element name this document uses for its root.
			this.SetNodeName("license");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseDocument()
		{
			this.InitializeSections();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseDocument(java.io.Reader reader) : base(reader)
		{
			this.InitializeSections();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseDocument(java.io.File file) : base(file)
		{
			this.InitializeSections();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseDocument(string str) : base(str)
		{
			this.InitializeSections();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseDocument(java.net.URL url) : base(url)
		{
			this.InitializeSections();
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[Throws(new string[]
		{
			"java.io.FileNotFoundException",
			"java.io.IOException"
		})]
		public override bool Load()
		{
			// The base load runs first, so the license and its restrictions are filled in before
			// the expiration is examined.
			bool result = base.Load();
			// "Never" is matched without regard to case.
			if (!"never".Equals(this.GetExpirationText(), StringComparison.OrdinalIgnoreCase))
			{
				// For example, an expiration text of "1000" with a last-saved time of 1000 expires
				// the restrictions, while a last-saved time of 999 leaves them unchanged.
				long num = java.lang.Long.parseLong(this.GetExpirationText());
				if (this.license.getLastSavedTime() >= num)
				{
					this.ExpireRestrictions();
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual LicenseFeatures CreateLicenseFeatures()
		{
			return new LicenseFeatures();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual FeatureMapReader CreateFeatureMapReader()
		{
			return new FeatureMapReader();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void LoadFromObject(object obj)
		{
			if (obj is TSLicense)
			{
				this.SetLicense((TSLicense)obj);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual TSLicense GetLicense()
		{
			return this.license;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Load(Element element)
		{
			// Without a license model there is nothing to write into, so the method falls through
			// to the exception at the end.
			if (this.license != null)
			{
				string id = XmlHelper.GetStringAttribute("ID", element);
				long lastSaved = XmlHelper.GetLongAttribute("lastSaved", element);
				string productName = XmlHelper.GetStringAttribute("productName", element);
				string licenseName = XmlHelper.GetStringAttribute("licenseName", element);
				string nextUpdate = XmlHelper.GetStringAttribute("nextUpdate", element);
				string updatePeriod = XmlHelper.GetStringAttribute("updatePeriod", element);
				int num = XmlHelper.GetBoolAttribute("autoRegistrationAllowed", element) ? 1 : 0;
				string signature = XmlHelper.GetStringAttribute("signature", element);
				string serverInstanceId = XmlHelper.GetStringAttribute("licenseServerInstanceID", element);
				string minimumServerVersion = XmlHelper.GetStringAttribute("minimumServerVersion", element);
				int num2 = XmlHelper.GetBoolAttribute("invalidated", element) ? 1 : 0;
				long created = XmlHelper.GetLongAttribute("created", element);
				long perishPeriod = XmlHelper.GetLongAttribute("perishPeriod", element);
				long offlineGracePeriod = XmlHelper.GetLongAttribute("offlineGracePeriod", element);
				this.license.setID(id);
				this.license.setLastSavedTime(lastSaved);
				this.license.setProductName(productName);
				this.license.setLicenseName(licenseName);
				this.license.setAutoRegistrationAllowed(num != 0);
				// nextUpdate and updatePeriod are read as strings and parsed here. Long.parseLong
				// throws NumberFormatException if the text is not a decimal long.
				this.license.setNextUpdate(java.lang.Long.parseLong(nextUpdate));
				this.license.setUpdatePeriod(java.lang.Long.parseLong(updatePeriod));
				this.license.setSignature(signature);
				this.license.setLicenseServerInstanceID(serverInstanceId);
				this.license.setInvalidated(num2 != 0);
				this.license.setCreationTime(created);
				this.license.setMinimumServerVersion(minimumServerVersion);
				this.license.setPerishPeriod(perishPeriod);
				this.license.setOfflineGracePeriod(offlineGracePeriod);
				// Each section is looked up by name and skipped if it is absent.
				Element element2 = this.FindChildElement(element, "features");
				if (element2 != null)
				{
					// Before reading, the feature reader gets its parent, the current license and
					// the product section that holds the feature settings.
					this.featureReader.SetParentNode(this);
					this.featureReader.SetLicense(this.license);
					this.featureReader.SetFeatureSetReader(this.featureSettings);
					NodeList childNodes = element2.getChildNodes();
					for (int i = 0; i < childNodes.getLength(); i++)
					{
						Node node = childNodes.item(i);
						// Only featureSet elements in this section are passed on.
						if (node is Element && node.getNodeName().Equals("featureSet"))
						{
							Element element3 = (Element)node;
							this.featureReader.Load(element3);
						}
					}
				}
				element2 = this.FindChildElement(element, "definitions");
				if (element2 != null)
				{
					this.definitionParser.SetParentNode(this);
					this.definitionParser.SetLicense(this.license);
					NodeList childNodes2 = element2.getChildNodes();
					for (int j = 0; j < childNodes2.getLength(); j++)
					{
						Node node2 = childNodes2.item(j);
						string nodeName = node2.getNodeName();
						// Only namedUsers and hostids elements reach the definition parser.
						if (node2 is Element && (nodeName.Equals("namedUsers") || nodeName.Equals("hostids")))
						{
							Element element4 = (Element)node2;
							this.definitionParser.Load(element4);
						}
					}
				}
				element2 = this.FindChildElement(element, "restrictions");
				if (element2 != null)
				{
					this.restrictionParser.SetParentNode(this);
					this.restrictionParser.SetLicense(this.license);
					NodeList childNodes3 = element2.getChildNodes();
					for (int k = 0; k < childNodes3.getLength(); k++)
					{
						Node node3 = childNodes3.item(k);
						string nodeName2 = node3.getNodeName();
						// Only the restriction names listed here are parsed; any other child
						// element is ignored.
						if (node3 is Element && (nodeName2.Equals("expirationDate") || node3.getNodeName().Equals("simultaneousInstancesPerUser") || node3.getNodeName().Equals("userNameIsLoginName") || node3.getNodeName().Equals("namedUsers") || node3.getNodeName().Equals("hostids") || node3.getNodeName().Equals("invalidCentralRestriction") || node3.getNodeName().Equals("concurrentUsage") || node3.getNodeName().Equals("unrestrictedNamedUsers") || node3.getNodeName().Equals("unrestrictedHostIDs")))
						{
							Element element5 = (Element)node3;
							this.restrictionParser.Load(element5);
						}
					}
				}
				element2 = this.FindChildElement(element, "invalidates");
				if (element2 != null)
				{
					NodeList childNodes4 = element2.getChildNodes();
					for (int l = 0; l < childNodes4.getLength(); l++)
					{
						Node node4 = childNodes4.item(l);
						string nodeName3 = node4.getNodeName();
						if (node4 is Element && nodeName3.Equals("invalidLicense"))
						{
							Element element6 = (Element)node4;
							string attribute = element6.getAttribute("ID");
							// Each invalidLicense element adds its ID attribute to the license's
							// list of invalidated licenses.
							this.license.addInvalidatedLicense(attribute);
						}
					}
				}
				return;
			}
			string s = "No Model object defined for reading.";
			throw new java.lang.IllegalArgumentException(s);
		}

		[HideFromJava]
		protected LicenseDocument(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public java.util.HashMap extraData;

		private LicenseFeatureSetReader featureReader;

		private FeatureSettings featureSettings;

		private RestrictionDefinitionParser definitionParser;

		private RestrictionParser restrictionParser;

		private TSLicense license;
	}
}
