/*
 * Static entry point for building model objects at runtime. Raw devices are wrapped in
 * DeviceProxy, and every Create overload ends in a new RuntimeModelFactoryImpl for the model type
 * and device.
 */
namespace Solbetia.CompositionHost
{
    using System;

    using NreAPI;

    public static class RuntimeModelFactory
    {
        public static void SaveAssembly()
        {
            RuntimeModelFactoryImpl.SaveAssembly();
        }

        /// <summary>
        /// A null Device makes the proxy constructor throw; pass a null IDevice for an unbound
        /// model.
        /// </summary>
        public static T Create<T>(Device device) where T : class
        {
            return Create<T>(new DeviceProxy(device));
        }

        public static T Create<T>(IDevice device) where T : class
        {
            return Create(typeof(T), device) as T;
        }

        public static object Create(Type modelType, Device device)
        {
            return Create(modelType, new DeviceProxy(device));
        }

        public static object Create(Type modelType, IDevice device)
        {
            RuntimeModelFactoryImpl factoryImpl = new RuntimeModelFactoryImpl(modelType, device);
            return factoryImpl.Create();
        }
    }

}
