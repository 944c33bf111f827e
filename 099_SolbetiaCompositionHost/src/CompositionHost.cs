using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using System.Reflection;

using Microsoft.Practices.Prism;

using Solbetia.Foundation.WPF.Core.Composite;

namespace Solbetia.CompositionHost
{
    /// <summary>
    /// Hosts a MEF container built by a Prism bootstrapper. Every public member except GetInstances
    /// checks for disposal.
    /// </summary>
    public sealed class CompositionHost : IDisposable
    {
        private CompositionHostBootstrapper _bootstrapper;

        private CompositionContainer Container
        {
            get { return _bootstrapper.Container; }
        }

        private IServiceResolver ServiceResolver
        {
            get { return Container.GetExportedValue<IServiceResolver>(); }
        }

        private bool _disposed = false;

        /// <summary>
        /// Creates a newly instance of the <see cref="CompositionHost"/> class.
        /// </summary>
        public CompositionHost() : this(null) { }


        /// <summary>
        /// Initializes a new instance of the <see cref="CompositionHost"/> class.
        /// </summary>
        /// <param name="catalog">The catalog to look for plug-ins in.</param>
        public CompositionHost(ComposablePartCatalog catalog)
        {
            Initialize(catalog);
        }

        /// <summary>
        /// Releases unmanaged resources before the <see cref="CompositionHost"/> instance is reclaimed by garbage collection.
        /// </summary>
        ~CompositionHost()
        {
            Dispose(false);
        }

        /// <summary>
        /// Initializes the host.
        /// </summary>
        private void Initialize(ComposablePartCatalog catalog)
        {
            // With no catalog, every file beside this assembly is scanned for parts.
            if (catalog == null)
            {
                catalog = new DirectoryCatalog(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "*.*");
            }

            _bootstrapper = new CompositionHostBootstrapper();
            _bootstrapper.Catalog = catalog;
            _bootstrapper.Run();
        }

        /// <summary>
        /// Checks if the object has been disposed.
        /// </summary>
        /// <exception cref="ObjectDisposedException">If the object was disposed.</exception>
        private void CheckDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The CompositionHost object was disposed and is no longer usable.");
            }
        }

        /// <summary>
        /// Retrieve an instance of the specified type registered with the specified key.
        /// </summary>
        /// <param name="type">The type of instance to return.</param>
        /// <param name="key">The key of the instance to return</param>
        /// <returns>An instance of the specified type registered with the specified key.</returns>
        public object GetInstance(Type type, string key)
        {
            CheckDisposed();

            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            // If nothing is registered, a new instance is created and its imports are satisfied.
            // This instance is not added to the container, so each call gives a new object.
            object result = ServiceResolver.TryGetInstance(type, key);
            if (result == null)
            {
                result = Activator.CreateInstance(type);
                AttributedModelServices.ComposeParts(Container, result);
            }

            return result;
        }

        /// <summary>
        /// Retrieve an instance of the specified type.
        /// </summary>
        /// <param name="type">The type of instance to return.</param>
        /// <returns>An instance of the specified type.</returns>
        public object GetInstance(Type type)
        {
            return GetInstance(type, null);
        }

        /// <summary>
        /// Retrieve an instance of the specified type registered with the specified key.
        /// </summary>
        /// <typeparam name="TService">The type of instance to return.</typeparam>
        /// <param name="key">The key of the instance to return</param>
        /// <returns>An instance of the specified type registered with the specified key.</returns>
        public TService GetInstance<TService>(string key) where TService : class
        {
            return GetInstance(typeof(TService), key) as TService;
        }

        /// <summary>
        /// Retrieve an instance of the specified type.
        /// </summary>
        /// <typeparam name="TService">The type of instance to return.</typeparam>
        /// <returns>An instance of the specified type.</returns>
        public TService GetInstance<TService>() where TService : class
        {
            return GetInstance(typeof(TService), null) as TService;
        }

        /// <summary>
        /// Retrieve all instances of the specified type.
        /// </summary>
        /// <typeparam name="TService">The type to return.</typeparam>
        /// <returns>A list of all instances of the specified type.</returns>
        public IEnumerable<TService> GetInstances<TService>() where TService : class
        {
            return GetInstances(typeof(TService), null).Cast<TService>();
        }

        /// <summary>
        /// Retrieve all instances of the specified type registered with the specified key.
        /// </summary>
        /// <param name="serviceType">The type of instance to return.</param>
        /// <param name="key">The key of the instance to return</param>
        /// <returns>A list of instances of the specified type registered with the specified key.</returns>
        public IEnumerable GetInstances(Type serviceType, string key)
        {
            // Does not call CheckDisposed, so after Dispose this fails on a null bootstrapper with
            // NullReferenceException.
            return ServiceResolver.GetInstances(serviceType, key);
        }

        /// <summary>
        /// Retrieve all instances of the specified type registered with the specified key.
        /// </summary>
        /// <typeparam name="TService">The type to return.</typeparam>
        /// <param name="key">The key of the instance to return</param>
        /// <returns>A list of instances of the specified type registered with the specified key.</returns>
        public IEnumerable<TService> GetInstances<TService>(string key) where TService : class
        {
            return GetInstances(typeof(TService), key).Cast<TService>();
        }

        public IEnumerable GetInstances(Type serviceType)
        {
            return GetInstances(serviceType, null);
        }
        /// <summary>
        /// Registers an instance of the specified type with the container.
        /// </summary>
        /// <param name="serviceType">The type to register.</param>
        /// <param name="instance">The instance to register.</param>
        public void RegisterInstance(Type serviceType, object instance)
        {
            CheckDisposed();

            // Adds a single export whose type-identity metadata matches serviceType, so both
            // contract-name and type-based imports find this instance.
            var batch = new CompositionBatch();
            var @export = new Dictionary<string, object>();

            @export.Add(CompositionConstants.ExportTypeIdentityMetadataName, AttributedModelServices.GetTypeIdentity(serviceType));

            batch.AddExport(new Export(AttributedModelServices.GetContractName(serviceType), @export, () => instance));

            Container.Compose(batch);
        }

        /// <summary>
        /// Releases the resources used by the host.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only drops the bootstrapper reference and sets the flag. The disposing argument does not
        /// change what happens.
        /// </summary>
        private void Dispose(bool disposing)
        {
            _bootstrapper = null;
            _disposed = true;
        }
    }
}
