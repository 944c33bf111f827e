using System.ServiceModel;
using Solbetia.Online.Services.DXQX.Contracts.Data;

namespace Solbetia.Online.Services.DXQX.Contracts.Services
{
    /// <summary>The signed-in user's design buckets, the QuoteXpert records a design is uploaded into.</summary>
    [ServiceContract]
    public interface IDataService
    {
        [OperationContract]
        DesignBucket[] GetDesignBuckets();

        /// <summary>Faults when the user already has a bucket of that name ("Design bucket ... already exists").</summary>
        [OperationContract]
        void AddDesignBucket(DesignBucket bucket);
    }
}
