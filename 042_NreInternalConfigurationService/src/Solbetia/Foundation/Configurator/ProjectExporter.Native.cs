using System;
using System.Collections.Generic;
using System.Linq;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;

namespace Solbetia.Foundation.Configurator
{
    /// <summary>The other half of ProjectExporter: a project's devices as product trees, and its links between them.</summary>
    public partial class ProjectExporter
    {
        /// <summary>
        /// Adds to items a product tree for each device placed in the project's drawings (with what
        /// is configured in it), to vendorIds the library vendor of each device exported, and, when
        /// links is given, a link for each link of the project between exported devices, its ends
        /// named by their items' ids and their ports. An unknown project adds nothing.
        /// </summary>
        public static unsafe void GetTopLevelProductTreeItemsAndLinks(IDHandlerInfo idHandlerInfo, int projectID, Dictionary<int, int> vendorIds, List<ProductTreeItem> items, List<NLink> links)
        {
            ProductTreeMap* map = Module1.ProductTreeMap_Create();
            foreach (IntPtr device in Module1.Project_GetTopLevelDevices(projectID))
            {
                ProductTreeItem item = Module1._BuildTreeUncoditional(idHandlerInfo, (NreDevice*)device, map, null);
                items.Add(item);
                NreAPI.Device top = Module1.Wrap((NreDevice*)device);
                foreach (NreAPI.Device d in new[] { top }.Concat(top.GetSons(true).Cast<NreAPI.Device>()))
                {
                    if (vendorIds != null && d.VendorID != 0)
                    {
                        vendorIds[d.VendorID] = d.VendorID;
                    }
                }
            }
            if (links == null)
            {
                return;
            }
            foreach (Module1.PortLink portLink in Module1.Project_GetLinks(projectID))
            {
                ProductTreeItem from = Module1.ProductTreeMap_Get(map, (NreDevice*)portLink.FromDevice) as ProductTreeItem;
                ProductTreeItem to = Module1.ProductTreeMap_Get(map, (NreDevice*)portLink.ToDevice) as ProductTreeItem;
                if (from != null && to != null)
                {
                    links.Add(new NLink
                    {
                        Id = Guid.NewGuid(),
                        EndPoint1 = EndPoint(from, portLink.FromPort, portLink.FromPortNumber),
                        EndPoint2 = EndPoint(to, portLink.ToPort, portLink.ToPortNumber)
                    });
                }
            }
        }

        private static NLinkEndpoint EndPoint(ProductTreeItem owner, string port, int portNumber)
        {
            return new NLinkEndpoint
            {
                Id = Guid.NewGuid(),
                OwnerId = owner.Id,
                OwnerClientID = owner.ClientID,
                LocatorKey = new NPortKey { InstName = port, PortNum = portNumber }.ToJson()
            };
        }
    }
}
