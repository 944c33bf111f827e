/*
 * Writes a license's feature sets, definitions, restrictions and invalidated license IDs as child
 * sections of a given element, using one sub-writer for each kind of entry. The sub-writers come
 * from overridable Create methods and are given this writer as their parent by InitializeWriters,
 * which every constructor calls. SetLicense or WriteValue must supply the license before
 * ReadFromElement or any getter runs, since they all read it. The getters supply header values to
 * the overrides declared by LicenseWriter: most forward license properties, some as decimal text,
 * while version, product and edition are fixed strings.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public class LicenseXmlWriter : LicenseWriter
	{
		private FeatureSetWriter featureWriter;

		private FeatureElementWriter headerWriter;

		private SlotSetXmlWriter definitionWriter;

		/// <summary>
		/// Writes one ILicenseChecker at a time into the restrictions section.
		/// </summary>
		private LicenseXmlWriter2 restrictionWriter;

		/// <summary>
		/// Shared by every getter and by ReadFromElement; it is null until SetLicense or WriteValue
		/// supplies a license.
		/// </summary>
		private com.soldetro.licensing.TSLicense license;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseXmlWriter(java.io.Writer w)
			: base(w)
		{
			this.InitializeWriters();
		}

		/// <summary>
		/// SetLicense and GetLicense lock on this instance, but WriteValue and ReadFromElement
		/// assign and read the field without locking.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void SetLicense(com.soldetro.licensing.TSLicense tsl)
		{
			this.license = tsl;
		}

		/// <summary>
		/// Called from the constructors, so an override runs before a subclass's own constructor
		/// body and must not depend on fields that body sets.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual FeatureElementWriter CreateHeaderWriter()
		{
			return new FeatureElementWriter();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual SlotSetXmlWriter CreateDefinitionWriter()
		{
			return new SlotSetXmlWriter();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual LicenseXmlWriter2 CreateRestrictionWriter()
		{
			return new LicenseXmlWriter2();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeWriters()
		{
			// The header writer is created separately here; ReadFromElement later installs it as
			// the feature writer's ID writer.
			this.SetFeatureWriter(this.CreateFeatureWriter());
			this.SetHeaderWriter(this.CreateHeaderWriter());
			this.SetDefinitionWriter(this.CreateDefinitionWriter());
			this.SetRestrictionWriter(this.CreateRestrictionWriter());
			// Passes the tag name "license" and turns validation off through the inherited
			// setters.
			this.SetTagName("license");
			this.SetValidating(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void SetHeaderWriter(FeatureElementWriter writer)
		{
			this.headerWriter = writer;
			// Every writer passed to a setter is given this writer as its parent, so replacements
			// made through the setters are linked in the same way.
			this.headerWriter.SetParent(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void SetFeatureWriter(FeatureSetWriter writer)
		{
			this.featureWriter = writer;
			this.featureWriter.SetParent(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void SetDefinitionWriter(SlotSetXmlWriter writer)
		{
			this.definitionWriter = writer;
			this.definitionWriter.SetParent(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void SetRestrictionWriter(LicenseXmlWriter2 writer)
		{
			this.restrictionWriter = writer;
			this.restrictionWriter.SetParent(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual FeatureSetWriter CreateFeatureWriter()
		{
			return new FeatureSetWriter();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseXmlWriter()
		{
			this.InitializeWriters();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseXmlWriter(string str)
			: base(str)
		{
			this.InitializeWriters();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseXmlWriter(java.io.File f)
			: base(f)
		{
			this.InitializeWriters();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ReadFromElement(org.w3c.dom.Element e)
		{
			// Without a license this throws IllegalArgumentException and appends nothing to e.
			if (this.license != null)
			{
				org.w3c.dom.Document ownerDocument = e.getOwnerDocument();
				// Sections are appended in a fixed order: features, definitions, restrictions,
				// invalidates. Each section element is added even when its collection is empty.
				org.w3c.dom.Element element = ownerDocument.createElement("features");
				e.appendChild(element);
				java.util.List featureSets = this.license.getFeatureSets();
				this.featureWriter.SetParent(this);
				// Links the parent and the ID writer again before each write, so a feature writer
				// replaced through SetFeatureWriter also gets the header writer.
				this.featureWriter.SetFeatureIdWriter(this.headerWriter);
				int i = 0;
				while (i < featureSets.size())
				{
					// One writer instance is reused: each feature set is installed in turn and
					// then written into the same features element.
					this.featureWriter.SetFeatureSet((com.soldetro.licensing.TSFeatureSet)featureSets.get(i));
					this.featureWriter.ReadFromElement(element);
					i++;
				}
				element = ownerDocument.createElement("definitions");
				e.appendChild(element);
				java.util.Iterator enumerator = this.license.getDefinitions().iterator();
				ITextProvider definition;
				while (enumerator.hasNext())
				{
					definition = (ITextProvider)enumerator.next();
					this.definitionWriter.SetSlotSet(definition);
					this.definitionWriter.ReadFromElement(element);
				}
				element = ownerDocument.createElement("restrictions");
				e.appendChild(element);
				java.util.Iterator enumerator2 = this.license.getRestrictions().iterator();
				ILicenseChecker restriction;
				while (enumerator2.hasNext())
				{
					restriction = (ILicenseChecker)enumerator2.next();
					this.restrictionWriter.SetState(restriction);
					this.restrictionWriter.ReadFromElement(element);
				}
				element = ownerDocument.createElement("invalidates");
				e.appendChild(element);
				// The cast holds only when the license returns an AbstractSequentialList.
				java.util.Iterator enumerator3 = ((java.util.AbstractSequentialList)this.license.getInvalidatedLicenseIDs()).iterator();
				while (enumerator3.hasNext())
				{
					string text = (string)enumerator3.next();
					org.w3c.dom.Element element2 = ownerDocument.createElement("invalidLicense");
					element.appendChild(element2);
					// Each ID string is parsed as an int, so "42" gives ID 42, and a non-numeric
					// ID throws NumberFormatException.
					XmlHelper.SetIntAttribute("ID", new java.lang.Integer(text).intValue(), element2);
				}
				return;
			}
			string text2 = "No Model object defined for writing.";
			throw new java.lang.IllegalArgumentException(text2);
		}

		protected internal override void WriteValue(object obj)
		{
			// An object of any other type is ignored and leaves the current license in place.
			if (obj is com.soldetro.licensing.TSLicense)
			{
				this.license = (com.soldetro.licensing.TSLicense)obj;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual com.soldetro.licensing.TSLicense GetLicense()
		{
			return this.license;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetLicenseId()
		{
			return this.license.getID();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetLastSaved()
		{
			// Appending to "" turns the number into decimal text, so 1500 becomes "1500".
			return new java.lang.StringBuilder().append("").append(this.license.getLastSavedTime()).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetProductName()
		{
			return this.license.getProductName();
		}

		protected internal override string GetVersion()
		{
			// The version, product and edition values are constants and do not depend on the
			// license.
			return "8.0";
		}

		protected internal override string GetProduct()
		{
			return "License Server";
		}

		protected internal override string GetEdition()
		{
			return "JSP";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetSignature()
		{
			return this.license.getSignature();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetServerInstanceId()
		{
			return this.license.getLicenseServerInstanceID();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool IsInvalidated()
		{
			return this.license.isInvalidated();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override long GetCreated()
		{
			return this.license.getCreationTime();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override long GetPerishPeriod()
		{
			return this.license.getPerishPeriod();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override long GetOfflinePeriod()
		{
			return this.license.getOfflineGracePeriod();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetMinimumServerVersion()
		{
			return this.license.getMinimumServerVersion();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetLicenseName()
		{
			return this.license.getLicenseName();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetNextUpdate()
		{
			return new java.lang.StringBuilder().append("").append(this.license.getNextUpdate()).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetUpdatePeriod()
		{
			return new java.lang.StringBuilder().append("").append(this.license.getUpdatePeriod()).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool IsAutoRegistrationAllowed()
		{
			return this.license.isAutoRegistrationAllowed();
		}
	}
}
