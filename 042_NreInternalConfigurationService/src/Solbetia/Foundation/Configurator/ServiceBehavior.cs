namespace Solbetia.Foundation.Configurator
{
    /// <summary>
    /// What a service attached to a device (NreAPI.Device.SetServiceBehavior) covers: the
    /// configuration service asks it which devices of the configuration the service applies to.
    /// </summary>
    public abstract class ServiceBehavior
    {
        public abstract bool CheckDevice(NreAPI.Device device);
    }
}
