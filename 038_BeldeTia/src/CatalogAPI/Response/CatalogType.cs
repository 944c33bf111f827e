using System;
using System.Xml.Serialization;
namespace BeldeTia.CatalogAPI.Response
{


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
[System.Xml.Serialization.XmlRootAttribute("Catalog", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
public partial class CatalogType
{

	private CatalogHeaderType catalogHeaderField;

	private ClassificationSchemeType classificationSchemeField;

	private CatalogLineType[] catalogLineField;

	private string typeCodeField;

	private string actionCodeField;

	public CatalogHeaderType CatalogHeader
	{
		get
		{
			return this.catalogHeaderField;
		}
		set
		{
			this.catalogHeaderField = value;
		}
	}

	public ClassificationSchemeType ClassificationScheme
	{
		get
		{
			return this.classificationSchemeField;
		}
		set
		{
			this.classificationSchemeField = value;
		}
	}

	[System.Xml.Serialization.XmlElementAttribute("CatalogLine")]
	public CatalogLineType[] CatalogLine
	{
		get
		{
			return this.catalogLineField;
		}
		set
		{
			this.catalogLineField = value;
		}
	}

	[System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
	public string typeCode
	{
		get
		{
			return this.typeCodeField;
		}
		set
		{
			this.typeCodeField = value;
		}
	}

	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string actionCode
	{
		get
		{
			return this.actionCodeField;
		}
		set
		{
			this.actionCodeField = value;
		}
	}
}
}
