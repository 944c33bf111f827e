/*
 * Describes a switch as a model interface whose members are mapped to device attributes,
 * properties and children by the attributes on them. RuntimeModelFactory emits a class for it at
 * run time.
 */
using Solbetia.CompositionHost;

namespace Solbetia.CompositionHost.Tests
{
    /// <summary>A switch as a plug-in describes it: two attributes, its device and its transceivers.</summary>
    public interface ISwitchModel
    {
        [DeviceAttribute("Owner")]
        string Owner { get; set; }

        [DeviceAttribute("Rack units")]
        int RackUnits { get; set; }

        /// <summary>
        /// The converter maps the attribute's text to a bool and back. RuntimeModelTests sees true
        /// written as "YES".
        /// </summary>
        [DeviceAttribute("Stacked", typeof(YesNoToBooleanConverter))]
        bool Stacked { get; set; }

        /// <summary>
        /// Read-only, mapped to a device property rather than an attribute.
        /// </summary>
        [DeviceProperty("Quantity")]
        double Quantity { get; }

        /// <summary>
        /// Has no mapping attribute. RuntimeModelTests sets it and expects PropertyChanged to name
        /// it.
        /// </summary>
        string Note { get; set; }

        IDevice Device { get; }

        /// <summary>
        /// Lists only physical children that match ITransceiverModel, whose device name is given
        /// below.
        /// </summary>
        [DeviceCollection(DeviceCollectionType.PhysicalChildren)]
        IModelCollection<ITransceiverModel> Transceivers { get; }
    }

    [DeviceName("1000BASE-T SFP")]
    public interface ITransceiverModel
    {
        IDevice Device { get; }
    }
}
