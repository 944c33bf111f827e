using System;
using System.Xml.Serialization;
namespace BeldeTia.CatalogAPI.Response
{

[XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
[XmlInclude(typeof(ShowCatalogType))]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[Serializable]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class BusinessObjectDocumentType
{

	private ApplicationAreaType applicationAreaField;

	private string releaseIDField;

	private string versionIDField;

	private string systemEnvironmentCodeField;

	private string languageCodeField;

	public BusinessObjectDocumentType()
	{
		this.systemEnvironmentCodeField = "Production";
		this.languageCodeField = "en-US";
	}

	public ApplicationAreaType ApplicationArea
	{
		get
		{
			return this.applicationAreaField;
		}
		set
		{
			this.applicationAreaField = value;
		}
	}

	[XmlAttribute(DataType = "normalizedString")]
	public string releaseID
	{
		get
		{
			return this.releaseIDField;
		}
		set
		{
			this.releaseIDField = value;
		}
	}

	[XmlAttribute(DataType = "normalizedString")]
	public string versionID
	{
		get
		{
			return this.versionIDField;
		}
		set
		{
			this.versionIDField = value;
		}
	}

	[XmlAttribute]
	[System.ComponentModel.DefaultValueAttribute("Production")]
	public string systemEnvironmentCode
	{
		get
		{
			return this.systemEnvironmentCodeField;
		}
		set
		{
			this.systemEnvironmentCodeField = value;
		}
	}

	[XmlAttribute]
	[System.ComponentModel.DefaultValueAttribute("en-US")]
	public string languageCode
	{
		get
		{
			return this.languageCodeField;
		}
		set
		{
			this.languageCodeField = value;
		}
	}
}
}
