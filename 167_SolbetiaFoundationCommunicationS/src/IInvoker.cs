using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System;
using System.Collections.Generic;

namespace Solbetia.Foundation.CommunicationServiceContract
{
    namespace Interfaces
    {
        /// <summary>
        /// Bundles a scope-level result with the product tree items that served it and any extra
        /// key-value data.
        /// </summary>
        public class InvokerResponse<Response> where Response : new()
        {
            public Response ResponseValue { get; set; }
            /// <summary>
            /// Both collections start empty rather than null, so callers can add to them or
            /// enumerate them without a null check.
            /// </summary>
            public Dictionary<string, string> KeyValueMap { get; set; } = new Dictionary<string, string>();

            public List<ProductTreeItem> ProductTreeItems { get; set; } = new List<ProductTreeItem>();
        }


        /// <summary>
        /// An interface to invoke service for device and scope level operation.
        /// </summary>
        public interface IInvoker
        {
            /// <summary>
            /// Invoke a service for the given device and serilize the reponse.
            /// </summary>
            /// <typeparam name="Request">Request type need to provide the methodname</typeparam>
            /// <typeparam name="Response">response enity that has the expected method that can specifies error information</typeparam>
            /// <param name="method">
            /// such as IUpdateConfig.UpdateAttributes(Request request))
            /// </param>
            /// <param name="pti">
            /// ProductTreeItem to invoke service from
            /// </param>
            /// <param name="request">
            /// Request Object
            /// </param>
            /// <returns></returns>
            Response InvokeForDevice<Request, Response>(Func<int, Request, Response> method, ProductTreeItem pti, Request request) where Response : new();


            /// <summary>
            /// Invoke a service for the given device and return serilized response with productTreeItem
            /// that was used to serve the request(this can be pti or its parent)
            /// </summary>
            /// <typeparam name="Request">Request type need to provide the methodname</typeparam>
            /// <typeparam name="Response">response enity that has the expected method that can specifies error information</typeparam>
            /// <param name="method">
            /// such as IUpdateConfig.UpdateAttributes(Request request))
            /// </param>
            /// <param name="pti">
            /// ProductTreeItem to invoke service from
            /// </param>
            /// <param name="request">
            /// Request Object
            /// </param>
            /// <returns></returns>
            KeyValuePair<Response, ProductTreeItem> InvokeForDeviceEx<Request, Response>(Func<int, Request, Response> method, ProductTreeItem pti, Request request) where Response : new();

            /// <summary>
            /// Invoke a service for the given scope and serilize the response.
            /// </summary>
            /// <typeparam name="Request">Request type need to provide the methodname</typeparam>
            /// <typeparam name="Response">response enity that has the expected method that can specifies error information</typeparam>
            /// <param name="method">
            /// such as IUpdateConfig.UpdateAttributes(Request request))
            /// </param>
            /// <param name="request">
            /// Request Object
            /// </param>
            /// <returns></returns>
            KeyValuePair<Response, List<ProductTreeItem>> InvokeForScope<Request, Response>(Func<int, Request, Response> method, Request request) where Response : new();

            /// <summary>
            /// Invoke a service for the given scope and serilize the response.
            /// </summary>
            /// <typeparam name="Request">Request type need to provide the methodname</typeparam>
            /// <typeparam name="Response">response enity that has the expected method that can specifies error information</typeparam>
            /// <param name="method">
            /// such as IUpdateConfig.UpdateAttributes(Request request))
            /// </param>
            /// <param name="request">
            /// Request Object
            /// </param>
            /// <returns></returns>
            InvokerResponse<Response> InvokeForScopeEx<Request, Response>(Func<int, Request, Response> method, Request request) where Response : new();
     
        }
    }
}
