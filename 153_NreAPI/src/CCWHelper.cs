/*
 * Static helpers that store and read sync information as attributes on a Device and query native
 * API flags. Setters write key/value pairs under the ".CCW_SYNC_INFO_GROUP" group; getters read by
 * key alone and return the attribute's SafeValue as text.
 */
using System;
using NreApi;

namespace NreAPI
{
    public unsafe partial class CCWHelper
    {
        public static String GetCCWSyncInfo(Device dev, String key)
        {
            return dev.GetAttribute(key).SafeValue.ToString();
        }

        public static void SetCCWSyncInfo(Device dev, String key, String val)
        {
            dev.SetAttributeValue(".CCW_SYNC_INFO_GROUP", key, val);
        }

        public static String GetConfigPath(Device dev)
        {
            String key = ".CCW_SYNC_INFO_CONFIG";
            return dev.GetAttribute(key).SafeValue.ToString();
        }

        public static void SetConfigPath(Device dev, String str)
        {
            dev.SetAttributeValue(".CCW_SYNC_INFO_GROUP", ".CCW_SYNC_INFO_CONFIG", str);
        }

        public static void ResetSyncInfo(Device dev)
        {
            // A device with no native handle is left untouched.
            IntPtr hDevice = (IntPtr)dev.GetNreDevice();
            if (hDevice != IntPtr.Zero)
            {
                NreApiContext.ResetSyncCCWInfo(hDevice);
            }
        }

        public static Boolean GetOperationLoggerFlag()
        {
            // Any nonzero native flag reads as true.
            if( 0 == NreApiContext.NreApiGetDebugOperationsFlag())
                return false;

            return true;
        }

        /// <summary>
        /// Returns false for a null device; otherwise the result comes from the device's
        /// external-system selection.
        /// </summary>
        public static Boolean IsIncluded(Device dev)
        {
            if (dev == null)
            {
                return false;
            }
            IntPtr hCCWH = NreApiContext.NreApiGetCCWHelper();
            if (hCCWH != IntPtr.Zero)
            {
                if (0 != NreApiContext.NreApiCCWHelperIsRefreshing(hCCWH))
                {
                    return dev.GetIsExternalSystemSelected();
                }
            }

            return dev.GetIsExternalSystemSelected();
        }
    }
}
