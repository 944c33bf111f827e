/*
 * Resolves services from a MEF container by building a contract-based import for a type and an
 * optional key, then querying the container. Single lookups use zero-or-one cardinality:
 * GetInstance throws when nothing matches, while TryGetInstance returns null. Multi lookups use
 * zero-or-more cardinality, but GetInstances still throws when the result is empty. The generic
 * overloads forward to the Type-based ones and cast the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    internal class DefaultMefServiceResolver : IServiceResolver
    {
        private CompositionContainer _container;

        public DefaultMefServiceResolver(CompositionContainer container)
        {
            _container = container;
        }

        public TService GetInstance<TService>() where TService : class
        {
            // The `as` cast yields null, rather than throwing, if the export's value is not a
            // TService.
            return GetInstance(typeof(TService)) as TService;
        }

        public TService GetInstance<TService>(string key) where TService : class
        {
            return GetInstance(typeof(TService), key) as TService;
        }

        public object GetInstance(Type serviceType)
        {
            return GetInstance(serviceType, null);
        }

        public object GetInstance(Type serviceType, string key)
        {
            // With ZeroOrOne cardinality, the container raises a cardinality mismatch when more
            // than one export matches, so this call also fails when there are several candidates.
            var importDef = BuildImportDefinition(serviceType, key, ImportCardinality.ZeroOrOne);
            IEnumerable<Export> exports = _container.GetExports(importDef);

            if (exports != null && exports.Count() > 0)
            {
                // Export.Value creates or fetches the part instance at this point.
                return exports.Single().Value;
            }

            throw new CompositionException("Export not found");
        }

        public TService TryGetInstance<TService>() where TService : class
        {
            return TryGetInstance(typeof(TService), null) as TService;
        }

        public TService TryGetInstance<TService>(string key) where TService : class
        {
            return TryGetInstance(typeof(TService), key) as TService;
        }

        public object TryGetInstance(Type serviceType)
        {
            return TryGetInstance(serviceType, null);
        }

        public object TryGetInstance(Type serviceType, string key)
        {
            var importDef = BuildImportDefinition(serviceType, key, ImportCardinality.ZeroOrOne);

            Object service = null;
            IEnumerable<Export> exports;
            // TryGetExports returns false instead of throwing when the number of matches breaks
            // the cardinality, which leaves service null. Both zero matches and several matches
            // therefore give null.
            if (_container.TryGetExports(importDef, null, out exports))
            {
                if (exports != null && exports.Count() > 0)
                {
                    service = exports.First().Value;
                }
            }

            return service;
        }

        private ImportDefinition BuildImportDefinition(Type serviceType, string key, ImportCardinality cardinality)
        {
            // A null or empty key falls back to the contract name derived from the type. A given
            // key becomes the contract name, and the type identity must still match. Example:
            // GetInstance(typeof(IFoo), "Main") finds only exports named "Main" whose type
            // identity is IFoo's.
            if (string.IsNullOrEmpty(key))
            {
                key = AttributedModelServices.GetContractName(serviceType);
            }

            string typeIdentity = AttributedModelServices.GetTypeIdentity(serviceType);

            return new ContractBasedImportDefinition(
                key,     // Contract name to be imported
                typeIdentity,  // Service type name
                null,   // Additional export metadata to import
                cardinality,  // How many import will be returned
                false,       // Not recomposable
                true,         // Prerequisite import
                CreationPolicy.Any); // Accept exports with any creation policy
        }

	    public IEnumerable<TService> GetInstances<TService>() where TService : class
        {
            // Cast throws InvalidCastException during enumeration if any value is not a TService.
            return GetInstances(typeof(TService), null).Cast<TService>();
        }

        public IEnumerable GetInstances(Type serviceType, string key)
        {
            var importDef = BuildImportDefinition(serviceType, key, ImportCardinality.ZeroOrMore);
            IEnumerable<Export> exports = _container.GetExports(importDef);

            // ZeroOrMore cardinality allows zero matches, but here an empty result is turned into
            // an error.
            if (exports != null && exports.Count() > 0)
            {
                // Select is deferred, so export values are only produced as the caller enumerates
                // them.
                return exports.Select(export => export.Value);
            }

            throw new CompositionException("Export not found");
        }

        public IEnumerable<TService> GetInstances<TService>(string key) where TService : class
        {
            return GetInstances(typeof(TService), key).Cast<TService>();
        }

        public IEnumerable GetInstances(Type serviceType)
        {
	        return GetInstances(serviceType, null);
        }
    }
}
