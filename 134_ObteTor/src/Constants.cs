/*
 * Holds string constants naming device attributes, grouped under a nested DeviceAttributes class.
 */
namespace ObteTor
{
    public class Constants
    {
        public class DeviceAttributes
        {
            public const string INSTANCE_NAME = "instanceName";
            public const string INSTANCE__NAME = "Instance Name";
            public const string NAME = "Name";
        }
    }
}
