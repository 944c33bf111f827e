/*
 * Read-only view of link configuration state: the link list, current mode, source and destination
 * port models, and aggregation and VLAN state.
 */
using System;
using System.Collections.Generic;
using NreAPI;

namespace SoldaLin.LinkExpert
{
    public interface ILinkModel
    {
        //////////////////
        // Links

        List<LinkHelper> LinkList { get; }

        ELinkXpertMode ConfigMode { get; }

        IPortModel SrcModel { get; }

        IPortModel DestModel { get; }

        LinkHelper Single { get; }

        bool PortMode { get; }

        bool Aggregated { get; }

        /// <summary>
        /// The only member that acts rather than reads, since every property is get-only.
        /// </summary>
        void BackToDefault();

        VlanManager VlanManager { get; }
    }
}
