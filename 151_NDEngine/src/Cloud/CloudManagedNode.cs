/*
 * Wraps a REST API model of type T together with an organization id in a view-model base. The
 * model is exposed read-only, and a property-changed notification for OrganizationId is raised
 * only when a different value is assigned.
 */
using log4net;
using NDEngine.ViewModels;
using System.Net.Http;

namespace NDEngine.Cloud
{
    public class CloudManagedNode<T> : ViewModelBase
    {
        protected T restAPImodel;
        protected string organizationId;

        public CloudManagedNode(string organizationId, T model)
        {
            this.organizationId = organizationId;
            this.restAPImodel = model;
        }
        public T RestAPIModel { get => restAPImodel; }

        public string OrganizationId { get => organizationId; set
            {
                // The equality check keeps a repeated assignment of the same id from raising a
                // change notification.
                if(value != organizationId)
                {
                    organizationId = value;
                    RaisePropertiesChanged(nameof(OrganizationId));
                }
            } }

        protected static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    }
}
