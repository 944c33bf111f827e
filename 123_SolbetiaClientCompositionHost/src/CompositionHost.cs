/*
 * Wraps a MEF composition container built by a bootstrapper and answers object lookups from it.
 * The constructor runs the bootstrapper once, with the given catalog or, when none is given, a
 * directory catalog over the executing assembly's folder. Lookups go through an IServiceResolver
 * exported from that container, and single-instance lookups fall back to creating the type and
 * filling its imports. RegisterInstance adds a prebuilt object as an export. After Dispose the
 * bootstrapper reference is dropped, and calls that check the disposed flag throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Collections;
using System.Reflection;
using System.ComponentModel.Composition;
using Solbetia.Client.Core.Composite;

namespace Solbetia.Client.CompositionHost
{
    public sealed class CompositionHost : IDisposable
    {
        #region Members
        CompositionHostBootstrapper _bootstrapper;
        bool _disposed = false;
        #endregion

        #region Properties
        CompositionContainer Container { get { return _bootstrapper.Container; } }

        /// <summary>
        /// Resolved from the container on each access, so it needs the bootstrapper to still be
        /// present.
        /// </summary>
        IServiceResolver ServiceResolver { get { return this.Container.GetExportedValue<IServiceResolver>(); } }
        #endregion

        #region Constructors

        public CompositionHost()
            : this(null)
        {
        }

        public CompositionHost(ComposablePartCatalog catalog)
        {
            Initialize(catalog);
        }

        ~CompositionHost()
        {
            Dispose(false);
        }
        
        #endregion

        void Initialize(ComposablePartCatalog catalog)
        {
            if (catalog == null)
            {
                catalog = new DirectoryCatalog(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "*.*");
            }
            _bootstrapper = new CompositionHostBootstrapper();
            _bootstrapper.Catalog = catalog;

            _bootstrapper.Run();
        }

        void CheckDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("The CompositionHost object was disposed and is no longer usable.");
            }
        }

        public object GetInstance(Type type, string key)
        {
            CheckDisposed();
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            // Try to resolve the type and if it can't be resolved satisfy any ImportAttributes 
            // on the object.
            object instance = ServiceResolver.TryGetInstance(type, key);
            // When the resolver returns null, the fallback needs a public parameterless
            // constructor on type and then fills its imports from the container; for example, an
            // unregistered Foo comes back as a new Foo with its imports set.
            if (instance == null)
            {
                instance = Activator.CreateInstance(type);
                AttributedModelServices.ComposeParts(this.Container, instance);
            }
            return instance;
        }

        public object GetInstance(Type type)
        {
            return GetInstance(type, null);
        }

        public TService GetInstance<TService>(string key)
            where TService : class
        {
            // Uses as, so a result of another type comes back as null rather than throwing.
            return GetInstance(typeof(TService), key) as TService;
        }

        public TService GetInstance<TService>()
            where TService : class
        {
            return GetInstance(typeof(TService), null) as TService;
        }

        public IEnumerable<TService> GetInstances<TService>()
            where TService : class
        {
            // Cast is lazy, so an element of another type throws only when it is enumerated.
            return GetInstances(typeof(TService), null).Cast<TService>();
        }

        public IEnumerable GetInstances(Type serviceType, string key)
        {
            return this.ServiceResolver.GetInstances(serviceType, key);
        }

        public IEnumerable<TService> GetInstances<TService>(string key)
            where TService : class
        {
            return GetInstances(typeof(TService), key).Cast<TService>();
        }

        public IEnumerable GetInstances(Type serviceType)
        {
            return GetInstances(serviceType, null);
        }

        public void RegisterInstance(Type serviceType, object instance)
        {
            CheckDisposed();
            CompositionBatch batch = new CompositionBatch();
            Dictionary<string, object> metaData = new Dictionary<string, object>();
            // The type identity metadata is stored with the contract name so that typed imports of
            // serviceType can match this export.
            metaData.Add("ExportTypeIdentity", AttributedModelServices.GetTypeIdentity(serviceType));
            batch.AddExport(
                new Export(
                    AttributedModelServices.GetContractName(serviceType),
                    metaData,
                    () => instance));
            // Compose applies the batch to the live container, so later lookups can find the
            // instance.
            this.Container.Compose(batch);
        }

        #region IDisposable
        public void Dispose()
        {
            this.Dispose(true);
            // Suppresses the finalizer because its work is already done.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            _bootstrapper = null;
            _disposed = true;
        }
        #endregion
    }
}
