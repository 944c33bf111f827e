namespace Solbetia.Foundation.CommunicationServiceContract.Interfaces
{
    public interface IBomOptimizer
    {
             /// <summary>
        /// Provide the bundle and service suggestions based on the input BOM
        /// </summary>
        /// <param name="request">Class containing the input request in structured way</param>
        /// <returns>Class containing structured response from the services invoked</returns>
        BomOptimizerResponse GetSuggestedBundles(BomOptimizerRequest request);
        /// <summary>
        /// Works on a BOM passed as XML, alongside the structured GetSuggestedBundles path.
        /// </summary>
        BomOptimizerXMLResponse OptimizeByXML(BomOptimizerXMLRequest request);
    }
}
