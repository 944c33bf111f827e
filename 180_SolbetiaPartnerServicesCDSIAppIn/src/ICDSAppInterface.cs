/*
 * Declares the operations an app interface implementation must provide. Every operation takes an
 * ILogin as its first argument, and most also take a transaction id, so submit calls and the calls
 * that return status, info or devices are tied to the same id.
 */
using System.Collections.Generic;
using Solbetia.PartnerServices.CDS.DTO;

namespace Solbetia.PartnerServices.CDS.IAppInterface
{
    public interface ICDSAppInterface
    {
        IServiceStatus GetStatus(ILogin loginObj, string transactionId);

        bool SubmitIPv6Request(ILogin loginObj, string transactionId);

        ICDSIPv6Info GetIPv6Info(ILogin loginObj, string transactionId);

        bool SubmitMedianetRequest(ILogin loginObj, string transactionId, IEnumerable<IMedianetDevice> medianetDevices);

        IEnumerable<ICDSMedianetInfo> GetMedianetInfo(ILogin loginObj, string transactionId);

        IEnumerable<ISearchCustomerInfo> FindCustomers(ILogin loginObj, ISearchCustomerInfo searchInfo);

        string RegisterCustomer(ILogin loginObj, IRegisterInfoObj info);

        bool UploadComplete(ILogin loginObj, string transactionId);

        /// <summary>
        /// Returns a TransactionStatus value whose integer codes are fixed in that enum.
        /// </summary>
        TransactionStatus GetTransactionStatus(ILogin loginObj, string transactionId);

        IEnumerable<IDevice> GetTransaction(ILogin loginObj, string transactionId, IEnumerable<string> deviceIds);

        void CancelDownLoad(ILogin loginObj);

        void CancelUploadLoad(ILogin loginObj);

        bool IsUserAuthorizedByNetAuth(ILogin loginObj, string regId);
    }
}
