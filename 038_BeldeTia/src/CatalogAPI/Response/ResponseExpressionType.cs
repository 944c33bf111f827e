using System;
using System.Xml.Serialization;
namespace BeldeTia.CatalogAPI.Response
{

[XmlRoot("ResponseExpression", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
[XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[Serializable]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class ResponseExpressionType
{

	private string actionCodeField;

	private string expressionLanguageField;

	private string valueField;

	[XmlAttribute]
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

	[XmlAttribute(DataType = "token")]
	public string expressionLanguage
	{
		get
		{
			return this.expressionLanguageField;
		}
		set
		{
			this.expressionLanguageField = value;
		}
	}

	[XmlText(DataType = "token")]
	public string Value
	{
		get
		{
			return this.valueField;
		}
		set
		{
			this.valueField = value;
		}
	}
}
}
