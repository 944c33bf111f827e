/*
 * Contract for one side's port configuration, which ILinkModel exposes as SrcModel and DestModel;
 * it also builds aggregated ports.
 */
using System.Collections.Generic;
using NreAPI;

namespace SoldaLin.LinkExpert
{
    public interface IPortModel
    {
        ///////////////////
        // Ports

        List<PortConfig> PortsList { get; }

        PortConfig SinglePort { get; }

        ELinkXpertMode ConfigMode { get; }

        /// <summary>
        /// AggregPort is the only settable property, so callers may replace the aggregated port.
        /// </summary>
        PortConfig AggregPort { get; set; }

        bool Aggregated { get; }

        List<PortConfig> Ports2Update { get; }

        PortConfig PresentedPort { get; }

        bool PortMode { get; }

        PortConfig CreateAggrPort(string AggrgationGroup);

        void BackToDefault();

        VlanManager VlanManager { get; }
    }
}
