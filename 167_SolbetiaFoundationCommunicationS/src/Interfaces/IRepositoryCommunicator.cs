/*
 * Declares an interface, marked as a WCF service contract, for reading estimate and quote data
 * from a repository; every operation comes as an estimate and a quote pair taking the same
 * RepositoryRequest.
 */
using System.ServiceModel;

namespace Solbetia.Foundation.CommunicationServiceContract.Interfaces
{
    [ServiceContract]
    public interface IRepositoryCommunicator
    {                
        /// <summary>
        /// Get Estimate Info
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        RepositoryResponse GetEstimateInfo(RepositoryRequest request);

        /// <summary>
        /// Get Quote Info
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        RepositoryResponse GetQuoteInfo(RepositoryRequest request);
        
        #region "Analytic"
        /// <summary>
        /// The analytic pair takes the same request as the info pair but returns an
        /// OrderAnalyticResponse.
        /// </summary>
        OrderAnalyticResponse GetEstimateAnalytic(RepositoryRequest request);
        OrderAnalyticResponse GetQuoteAnalytic(RepositoryRequest request);
        #endregion

        #region "Extended Response Operations"

        /// <summary>
        /// The Ex pair returns RepositoryResponseEx in place of RepositoryResponse for the same
        /// request.
        /// </summary>
        RepositoryResponseEx GetEstimateInfoEx(RepositoryRequest request);
        RepositoryResponseEx GetQuoteInfoEx(RepositoryRequest request);

        #endregion

    }
}
