namespace CiscoHashCodeHelper.CiscoICTWebService
{
    using System.ServiceModel;
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void manageConfigSetCompletedEventHandler(object sender, manageConfigSetCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void prepareConfigSetCompletedEventHandler(object sender, prepareConfigSetCompletedEventArgs e);

}
