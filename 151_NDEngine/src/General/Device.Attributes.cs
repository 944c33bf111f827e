/*
 * Six string properties backed by entries in the Data map, keyed by AttributeType. A missing entry
 * reads as "". Each setter writes to the map and raises a property-change notification only when
 * the value actually changes.
 */
using System;

namespace NDEngine.General
{
    // The attributes named in Device's attribute map (_sAttrNameToAttrType) that had no property: each one reads and
    // writes its Data entry the way Location and SoftwareVersion do.
    public partial class Device
    {
        public String PhoneDn
        {
            // Reading never adds an entry, so a device without this attribute keeps no key for it.
            get { return !Data.ContainsKey(AttributeType.PhoneDn) ? "" : Data[AttributeType.PhoneDn]; }

            set
            {
                // Strings compare by value here, so assigning the current value again returns
                // without a notification. The check needs the key to exist, though: assigning ""
                // to a missing attribute, which already reads as "", still stores it and notifies.
                if (Data.ContainsKey(AttributeType.PhoneDn) && Data[AttributeType.PhoneDn] == value)
                    return;
                Data[AttributeType.PhoneDn] = value;
                // The name is a literal, so renaming the property means updating this string to
                // match, or listeners bound by name stop receiving changes.
                RaisePropertyChanged("PhoneDn");
            }
        }
        public String IOSVersion
        {
            get { return !Data.ContainsKey(AttributeType.IOSVersion) ? "" : Data[AttributeType.IOSVersion]; }

            set
            {
                if (Data.ContainsKey(AttributeType.IOSVersion) && Data[AttributeType.IOSVersion] == value)
                    return;
                Data[AttributeType.IOSVersion] = value;
                RaisePropertyChanged("IOSVersion");
            }
        }
        public String MemorySize
        {
            get { return !Data.ContainsKey(AttributeType.MemorySize) ? "" : Data[AttributeType.MemorySize]; }

            set
            {
                if (Data.ContainsKey(AttributeType.MemorySize) && Data[AttributeType.MemorySize] == value)
                    return;
                Data[AttributeType.MemorySize] = value;
                RaisePropertyChanged("MemorySize");
            }
        }
        public String MemoryUsed
        {
            get { return !Data.ContainsKey(AttributeType.MemoryUsed) ? "" : Data[AttributeType.MemoryUsed]; }

            set
            {
                if (Data.ContainsKey(AttributeType.MemoryUsed) && Data[AttributeType.MemoryUsed] == value)
                    return;
                Data[AttributeType.MemoryUsed] = value;
                RaisePropertyChanged("MemoryUsed");
            }
        }
        public String FlashMemorySize
        {
            get { return !Data.ContainsKey(AttributeType.FlashMemorySize) ? "" : Data[AttributeType.FlashMemorySize]; }

            set
            {
                if (Data.ContainsKey(AttributeType.FlashMemorySize) && Data[AttributeType.FlashMemorySize] == value)
                    return;
                Data[AttributeType.FlashMemorySize] = value;
                RaisePropertyChanged("FlashMemorySize");
            }
        }
        public String FlashMemoryFree
        {
            get { return !Data.ContainsKey(AttributeType.FlashMemoryFree) ? "" : Data[AttributeType.FlashMemoryFree]; }

            set
            {
                if (Data.ContainsKey(AttributeType.FlashMemoryFree) && Data[AttributeType.FlashMemoryFree] == value)
                    return;
                Data[AttributeType.FlashMemoryFree] = value;
                RaisePropertyChanged("FlashMemoryFree");
            }
        }
    }
}
