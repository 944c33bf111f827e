/*
 * Declares a thin layer over the generated SOAP client. Each call receives the SforceService
 * instance explicitly, so the interface holds no session itself. Each call returns the service's
 * own result types unchanged.
 */
using SalesforceConnector.SalesforceWebService;

namespace SalesforceConnector.interfaces
{
    public interface ISalesforceProxy
    {
        LoginResult Login(SforceService service, string username, string password, string token);

        /// <summary>
        /// Create and Update take arrays of sObject and return one SaveResult array for the batch.
        /// </summary>
        SaveResult[] Create(SforceService service, sObject[] actions);

        DeleteResult[] Delete(SforceService service, string[] sfObjectIDs);

        DescribeGlobalResult DescribeGlobal(SforceService service);

        DescribeSObjectResult DescribeObject(SforceService service, string sfObjectName);

        DescribeSObjectResult[] DescribeObjects(SforceService service, string[] sfObjectNames);

        void Logout(SforceService service);

        /// <summary>
        /// Besides the object name and ids, takes a string argument named sql.
        /// </summary>
        sObject[] Retrieve(SforceService service, string sql, string sfObjectName, string[] sfObjectIDs);

        QueryResult RunQuery(SforceService service, string sql);

        SaveResult[] Update(SforceService service, sObject[] actions);
    }
}
