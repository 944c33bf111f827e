/*
 * Client proxy for the analysis service: it binds the base service proxy to the analysis service
 * name and checks the base and analysis license features each time an instance is built.
 */
namespace com.soldetro.dotnet
{
	using TSServiceProxy = com.soldetro.service.client.TSServiceProxy;
	using TSILicenseManager = com.soldetro.licensing.TSILicenseManager;
	using TSInternalFeatures = com.soldetro.util.TSInternalFeatures;
	
    public class AnalysisServiceProxy : TSServiceProxy
    {
        public static void InitializeStatics()
        {
        }

        public AnalysisServiceProxy(string str1, string str2)
        : base(AnalysisServiceName.Instance, str1, str2)
        {

            // Both checks run only after the base constructor has finished, since C# runs the base
            // initializer first.
            TSILicenseManager.checkLicenseException(TSInternalFeatures.TSLN_BASE);
            TSILicenseManager.checkLicenseException(TSInternalFeatures.ANALYSIS);
        }
        
        public AnalysisServiceProxy()
            : this("direct", null)
        {
        }
    }
}
