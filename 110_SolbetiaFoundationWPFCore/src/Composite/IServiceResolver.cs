using System;
using System.Collections;
using System.Collections.Generic;

namespace Solbetia.Foundation.WPF.Core.Composite 
{
    /// <summary>
    /// Defines service resolver mechanism.
    /// </summary>
    public interface IServiceResolver 
    {
        /// <summary>
        /// Gets the instance of given service type.
        /// </summary>
        /// <typeparam name="TService">The type of the service.</typeparam>
        /// <returns>Instance of given service type.</returns>
        TService GetInstance<TService>() where TService : class;
        /// <summary>
        /// Gets the instance of given service type with provided key.
        /// </summary>
        /// <typeparam name="TService">The type of the service.</typeparam>
        /// <param name="key">Service instance key.</param>
        /// <returns>Instance of given service type.</returns>
        TService GetInstance<TService>(string key) where TService : class;
        /// <summary>
        /// Gets the instance of specified service type.
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <returns>Service instance.</returns>
        object GetInstance(Type serviceType);
        /// <summary>
        /// Gets the instance of specified service type with given key.
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <param name="key">Service instance key.</param>
        /// <returns>Service instance.</returns>
        object GetInstance(Type serviceType, string key);
        /// <summary>
        /// Gets all instances of service type specified.
        /// </summary>
        /// <typeparam name="TService">The type of the service.</typeparam>
        /// <returns>List of instances.</returns>
        IEnumerable<TService> GetInstances<TService>() where TService : class;
        /// <summary>
        /// Gets all instances of service type specified.
        /// </summary>
        /// <typeparam name="TService">The type of the service.</typeparam>
        /// <returns>List of instances.</returns>
        IEnumerable<TService> GetInstances<TService>(string key) where TService : class;
        /// <summary>
        /// Gets all instances of specified service tyoe.
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <returns>List of instances.</returns>
        IEnumerable GetInstances(Type serviceType);
        /// <summary>
        /// Gets all instances of specified service tyoe with given key.
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <param name="key">The key.</param>
        /// <returns>List of instances.</returns>
        IEnumerable GetInstances(Type serviceType, string key);

        /// <summary>
        /// Trys the get instance of specified type.
        /// </summary>
        /// <typeparam name="TService">The type of the service.</typeparam>
        /// <returns>Service instance if it has been registered; otherwise <see langword="null"/>.</returns>
        TService TryGetInstance<TService>() where TService : class;
        /// <summary>
        /// Trys the get instance of specified type with given key.
        /// </summary>
        /// <typeparam name="TService">The type of the service.</typeparam>
        /// <param name="key">The key.</param>
        /// <returns>Service instance if it has been registered; otherwise <see langword="null"/>.</returns>
        TService TryGetInstance<TService>(string key) where TService : class;
        /// <summary>
        /// Trys the get instance of specified type.
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <returns>Service instance if it has been registered; otherwise <see langword="null"/>.</returns>
        object TryGetInstance(Type serviceType);
        /// <summary>
        /// Trys the get instance of specified type with given key.
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <param name="key">The key.</param>
        /// <returns>Service instance if it has been registered; otherwise <see langword="null"/>.</returns>
        object TryGetInstance(Type serviceType, string key);
    }
}
