namespace com.soldetro.common
{
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	
	using com.soldetro.licensing;
	using com.soldetro.util;
	
	[SourceFile(null)]
	public class FeatureElementWriter : XmlElementBase
	{
		private TSFeatureID featureId;
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void  WriteFeatureElement(org.w3c.dom.Element d)
		{
			org.w3c.dom.Document ownerDocument = d.getOwnerDocument();
			
			org.w3c.dom.Element element = ownerDocument.createElement("feature");
			
			// Each call appends a new feature child to the given element, so calling it twice
			// writes two entries.
			d.appendChild(element);
			
			// The feature id must be set before writing, because its value becomes the name
			// attribute.
			element.setAttribute("name", featureId.getValue());
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FeatureElementWriter():base()
		{
			SetTagName("feature");
		}
		
		/// <summary> Sets the associated feature id for this restriction.</summary>
		/// <param name="tsfid">the feature id to set.
		/// </param>
		public virtual void  SetFeatureId(TSFeatureID tsfid)
		{
			featureId = tsfid;
		}
		
		/// <summary> Returns the associated feature id for this restriction.</summary>
		/// <returns> the feature id.
        /// </returns>
        public virtual TSFeatureID GetFeatureId()
		{
			return featureId;
		}
		
		/// <summary> Writes this restriction to the given xml element.</summary>
		/// <param name="e">the element to write to.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void  ReadFromElement(org.w3c.dom.Element e)
		{
			// Despite its name, this method writes a feature child into e and reads nothing from
			// it.
			WriteFeatureElement(e);
		}
	}
}
