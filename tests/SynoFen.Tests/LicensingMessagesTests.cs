using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using com.soldetro.licensing;
using java.util;
using SynoFen;
using Xunit;

/// <summary>
/// The layout's licence check (114's LicenseManager: TSLicenseManager.initTSSLicensing with the plug-in's deployment key)
/// refuses, and its refusal reads in the words of the licensing messages bundle 064 ships.
/// </summary>
public class LicensingMessagesTests
{
    [Fact]
    public void TheLayoutsLicenceRefusalReadsInTheLicensingMessagesWords()
    {
        string key = new ResourceManager("SynoFen.Properties.Resources", typeof(SynoFenInvoker).Assembly).GetString("TsDeploymentLicenseKey");

        string message = Assert.Throws<TSLicenseRuntimeException>(() => TSLicenseManager.initTSSLicensing(key)).getMessage();

        // One of the bundle's messages, its %placeholders% filled in.
        ResourceBundle bundle = ResourceBundle.getBundle("com.soldetro.licensing.util.LicensingMessagesBundle", Locale.US);
        var keys = Collections.list(bundle.getKeys()).toArray().Cast<string>();
        Assert.Contains(keys, k => Regex.IsMatch(message, "^" + Regex.Replace(Regex.Escape(bundle.getString(k)), "%[A-Za-z]+%", ".*") + "$"));
    }
}
