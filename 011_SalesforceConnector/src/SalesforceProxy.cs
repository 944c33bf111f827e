/*
 * Forwards each call unchanged to the SforceService passed in, so any headers set on that instance
 * go with the request. Behind ISalesforceProxy, callers such as Prices and SOQLQueryManager depend
 * on no concrete service.
 */
using SalesforceConnector.interfaces;
using SalesforceConnector.SalesforceWebService;

namespace SalesforceConnector
{
    /// <summary>
    /// Passes each call straight to the SOAP service.
    /// </summary>
    public class SalesforceProxy : ISalesforceProxy
    {
        public LoginResult Login(SforceService service, string username, string password, string token)
        {
            // The token is appended to the password, since the login call takes a single password
            // string.
            return service.login(username, password + token);
        }

        public SaveResult[] Create(SforceService service, sObject[] actions)
        {
            return service.create(actions);
        }

        public DeleteResult[] Delete(SforceService service, string[] sfObjectIDs)
        {
            return service.delete(sfObjectIDs);
        }

        public DescribeGlobalResult DescribeGlobal(SforceService service)
        {
            return service.describeGlobal();
        }

        public DescribeSObjectResult DescribeObject(SforceService service, string sfObjectName)
        {
            return service.describeSObject(sfObjectName);
        }

        public DescribeSObjectResult[] DescribeObjects(SforceService service, string[] sfObjectNames)
        {
            return service.describeSObjects(sfObjectNames);
        }

        public void Logout(SforceService service)
        {
            service.logout();
        }

        public sObject[] Retrieve(SforceService service, string sql, string sfObjectName, string[] sfObjectIDs)
        {
            return service.retrieve(sql, sfObjectName, sfObjectIDs);
        }

        /// <summary>
        /// Returns the QueryResult as the service sends it. Callers treat null records as none.
        /// </summary>
        public QueryResult RunQuery(SforceService service, string sql)
        {
            return service.query(sql);
        }

        public SaveResult[] Update(SforceService service, sObject[] actions)
        {
            return service.update(actions);
        }
    }
}
