using System;
using System.Linq;
using NreAPI;
using System.Reflection.Emit;

namespace Solbetia.Client.CompositionHost
{
    /// <summary>
    /// Static entry point; every overload ends up in RuntimeModelFactoryImpl with an IDevice.
    /// </summary>
    public static class RuntimeModelFactory
    {        
        /// <summary>
        /// Saves the runtime-built assembly through RuntimeModelFactoryImpl.
        /// </summary>
        public static void SaveAssembly()
        {
            RuntimeModelFactoryImpl.SaveAssembly();
        }

        /// <summary>
        /// Creates a model object of the specified type. If the supplied type references an interface type then this method will attempt
        /// to create an instance of the appropriate runtime type that implements the interface.
        /// If the supplied type references a class then the class will simply be instantiated.
        /// </summary>
        /// <remarks>
        /// If the object supplies a type that implements an interface then the type must be decorated with the
        /// DeviceTypeAttribute. The created object will be initialized to the supplied device.
        /// </remarks>
        /// <typeparam name="T">The interface type to implement.</typeparam>
        /// <param name="device">The NreAPI.Device to create the model object from.</param>
        public static T Create<T>(Device device)
            where T : class
        {
            // Raw devices are wrapped in a DeviceProxy, including a null one.
            return Create<T>(new DeviceProxy(device));
        }

        /// <summary>
        /// Creates a model object of the specified type. If the supplied type references an interface type then this method will attempt
        /// to create an instance of the appropriate runtime type that implements the interface.
        /// If the supplied type references a class then the class will simply be instantiated.
        /// </summary>
        /// <remarks>
        /// If the object supplies a type that implements an interface then the type must be decorated with the
        /// DeviceTypeAttribute. The created object will be initialized to the supplied device.
        /// </remarks>
        /// <typeparam name="T">The interface type to implement.</typeparam>
        /// <param name="device">The IDevice to create the model object from.</param>
        public static T Create<T>(IDevice device)
            where T : class
        {
            // The "as" cast yields null, not an exception, when the created object is not a T.
            return Create(typeof(T), device) as T;
        }

        /// <summary>
        /// Creates a model object of the specified type. If the supplied type references an interface type then this method will attempt
        /// to create an instance of the appropriate runtime type that implements the interface.
        /// If the supplied type references a class then the class will simply be instantiated.
        /// </summary>
        /// <remarks>
        /// If the object supplies a type that implements an interface then the type must be decorated with the
        /// DeviceTypeAttribute. The created object will be initialized to the supplied device.
        /// </remarks>
        /// <param name="modelType">The interface type to implement.</param>
        /// <param name="device">The device to create the model object from.</param>
        /// <returns>A new object of type 'modelType'. If 'modelType' refers to an interface then an instance of the runtime type
        /// that implements the interface is returned. If 'modelType' refers to a class then an instance of that class is returned.
        /// </returns>
        public static Object Create(Type modelType, Device device)
        {
            return Create(modelType, new DeviceProxy(device));
        }

        /// <summary>
        /// Creates a model object of the specified type. If the supplied type references an interface type then this method will attempt
        /// to create an instance of the appropriate runtime type that implements the interface.
        /// If the supplied type references a class then the class will simply be instantiated.
        /// </summary>
        /// <remarks>
        /// If the object supplies a type that implements an interface then the type must be decorated with the
        /// DeviceTypeAttribute. The created object will be initialized to the supplied device.
        /// </remarks>
        /// <param name="modelType">The interface type to implement.</param>
        /// <param name="device">The IDevice to create the model object from.</param>
        /// <returns>A new object of type 'modelType'. If 'modelType' refers to an interface then an instance of the runtime type
        /// that implements the interface is returned. If 'modelType' refers to a class then an instance of that class is returned.
        /// </returns>
        public static Object Create(Type modelType, IDevice device)
        {
            return new RuntimeModelFactoryImpl(modelType, device).Create();
        }

    }
}
