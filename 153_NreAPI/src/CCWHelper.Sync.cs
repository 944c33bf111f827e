using System;
using System.Globalization;

namespace NreAPI
{
    /// <summary>
    /// The CCW synchronisation values kept on a device that the mediator (020) reads and writes
    /// beside its config path: the item's sequence in the CCW configuration, and whether the host
    /// can place a custom device for a part its library does not hold.
    /// </summary>
    public unsafe partial class CCWHelper
    {
        /// <summary>The config path's attribute (GetConfigPath/SetConfigPath), as an attach matches it.</summary>
        public static readonly String SYNC_INFO_CONFIG_PATH_ATTR_NAME = ".CCW_SYNC_INFO_CONFIG";

        private const String SYNC_INFO_SEQUENCE_ATTR_NAME = ".CCW_SYNC_INFO_SEQUENCE";

        public static void SetSequence(Device dev, int sequence)
        {
            SetCCWSyncInfo(dev, SYNC_INFO_SEQUENCE_ATTR_NAME, sequence.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>0 when the device has never been synchronised.</summary>
        public static int GetSequence(Device dev)
        {
            int sequence;
            return int.TryParse(GetCCWSyncInfo(dev, SYNC_INFO_SEQUENCE_ATTR_NAME), NumberStyles.Integer, CultureInfo.InvariantCulture, out sequence) ? sequence : 0;
        }

        /// <summary>Whether the host's library holds the custom device a CCW sync places for an unknown part.</summary>
        public static Boolean SupportCustomDeviceAttachForCCW()
        {
            return NativeDevices.SupportCustomDeviceAttachForCCW();
        }
    }
}
