using System;
using System.Collections.Generic;

namespace NDEngine.General
{
    /// <summary>
    /// interface for a discovered node
    /// </summary>
    public interface INode
    {
        String InstanceId { get; }

        Boolean IsRoot { get;}

        IList<INode> Children { get; }

        String DisplayNameEx { get; }

        String DisplayName { get; }

        Dictionary<String,String> GetDisplayAttributes();

        /// <summary>
        /// Results from calls with different flag values may differ in case or surrounding
        /// whitespace. Compare addresses only when they were fetched with the same setting.
        /// </summary>
        IEnumerable<String> GetMACAddresses(Boolean bTrimAndMakeLow);

        IEnumerable<String> GetIPAddresses();

        String GetSyncKey();

        String GetNodeType();

        /// <summary>
        /// for further docuentation, see synchronization guidebook: Devices Model Thumbnail
        /// </summary>
        String ModelName { get; }

        /// <summary>
        /// for further docuentation, see synchronization guidebook: Devices Model Thumbnail
        /// </summary>
        String InstanceName { get; }

        /// <summary>
        /// for further docuentation, see synchronization guidebook: Devices Model Thumbnail
        /// </summary>
        String SerialNumber { get; }

        /// <summary>
        /// for further docuentation, see synchronization guidebook: Devices Model Thumbnail
        /// </summary>
        String Description { get; }

        /// <summary>
        /// for further docuentation, see synchronization guidebook: Devices Model Thumbnail
        /// </summary>
        String Position { get; }

        /// <summary>
        /// True when the nodes is a stack of devices.
        /// </summary>
        Boolean IsCompound { get; }

        /// <summary>
        /// This and GetDisplayAttributes both return mutable Dictionary instances. Whether a change
        /// made by the caller reaches the node depends on the implementation.
        /// </summary>
        Dictionary<String,String> GetInternalAttributes();
    }
}
