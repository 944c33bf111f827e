/*
 * Gives the shared indexed-list base its Device-specific keys. The constructor sets up an IP
 * string index, a Serial string index in the separate stringDelayedIndexes map and an integer Id
 * index, and the two overrides read each device's key for a given index.
 */
using System.Collections.Generic;

namespace NDEngine.General
{
    public class DeviceIndexedList : IndexedListBase<Device, DeviceIndexedList.StringIndexType, DeviceIndexedList.IntIndexType>
    {

        public enum StringIndexType
        {
            IP,
            Serial
        }

        public enum IntIndexType
        {
            Id
        }

        public DeviceIndexedList()
        {
            stringIndexes = new Dictionary<StringIndexType, Dictionary<string, List<Device>>>() { { StringIndexType.IP, new Dictionary<string, List<Device>>() } };
            // Serial is registered only in stringDelayedIndexes, apart from IP in stringIndexes.
            stringDelayedIndexes = new Dictionary<StringIndexType, Dictionary<string, List<Device>>>() { { StringIndexType.Serial, new Dictionary<string, List<Device>>() } };
            intIndexes = new Dictionary<IntIndexType, Dictionary<int, List<Device>>>() { { IntIndexType.Id, new Dictionary<int, List<Device>>() } };
        }

        protected override string GetStringKey(StringIndexType type, Device device)
        {
            switch (type)
            {
                case StringIndexType.IP:
                    // A device with no IP gives a null key instead of throwing; the key is the
                    // address's ToString text.
                    return device.IP == null ? null : device.IP.ToString();
                case StringIndexType.Serial:
                    return device.SerialNumber;
            }
            return null;
        }

        protected override int GetIntKey(IntIndexType type, Device device)
        {
            switch (type)
            {
                case IntIndexType.Id:
                    return device.Id;
            }
            return 0;
        }

    }
}
