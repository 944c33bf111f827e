namespace NDEngine.General
{
    // The cloud lists keep string indexes only (their constructors register no int index), so their
    // int index types have no values.

    public partial class CloudManagedDeviceIndexedList
    {
        public enum IntIndexType { }
    }

    public partial class DeviceStatusHeaderIndexedList
    {
        public enum IntIndexType { }
    }

    public partial class LicenseHeaderIndexedList
    {
        public enum IntIndexType { }
    }

    public partial class LicenseOverviewIndexedList
    {
        public enum IntIndexType { }
    }

    public partial class NetworkHeaderIndexedList
    {
        public enum IntIndexType { }
    }

    public partial class OrganizatioHeaderIndexedList
    {
        public enum IntIndexType { }
    }
}
