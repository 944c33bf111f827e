/*
 * Defines ELinkXpertMode, whose first three values are port-mode settings and last three link-mode
 * settings, plus delegates for selection, interface switching, aggregation and apply-enable
 * events.
 */
using NreAPI;

namespace SoldaLin.LinkExpert
{
    public enum ELinkXpertMode
    {
        /// <summary>
        /// Port Mode
        /// </summary>
        PortConfig = 0,
        /// <summary>
        /// Values continue implicitly from 0, so PortVLANConfig is 1 and LinkAggrConfig is 5;
        /// inserting a member shifts later values.
        /// </summary>
        PortVLANConfig,
        PortAggrConfig,

        /// <summary>
        /// Link Mode
        /// </summary>
        LinkConfig,
        LinkVLANConfig,
        LinkAggrConfig,
    }

    public delegate void SelectedChangedEventHandler(object sender);

    public delegate void SwitchedInterfaceChangedEventHandler(object sender, bool switched);

    public delegate void AggregatedChangedEventHandler(object sender, PortConfig aggrPort);

    public delegate void EnableApplyEventHandler(object sender, bool enable);
}
