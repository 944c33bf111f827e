using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Linq;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    /// <summary>
    /// This is a base class that may be used in development to assist in defining
    /// property dependencies. Instances of this type are not neccessary to utilize
    /// property dependencies.
    /// </summary>
    internal class TypeDependenciesContainer<TViewModel> : IDependenciesContainer<TViewModel>, IDependenciesContainer
        where TViewModel : ViewModelBase
    {
        /// <summary>
        /// Keyed by root property name, so each property has at most one root.
        /// </summary>
        private IDictionary<string, IDependencyRoot<TViewModel>> _roots = new Dictionary<string, IDependencyRoot<TViewModel>>();

        /// <summary>
        /// Gets the list of roots for the container.
        /// </summary>
        public IList<IDependnecyRoot> Roots
        {
            // ToList makes a snapshot, so roots added later are not included. Dictionary value
            // order is not guaranteed.
            get { return new ReadOnlyCollection<IDependnecyRoot>(_roots.Values.Cast<IDependnecyRoot>().ToList()); }
        }

        /// <summary>
        /// Establishes a property dependency.
        /// </summary>
        /// <typeparam name="TProperty">The type of the root property.</typeparam>
        /// <param name="propertyExpression">The root property expression.</param>
        public IDependencyRoot<TViewModel> OnProperty<TProperty>(Expression<Func<TViewModel, TProperty>> propertyExpression)
        {
            var rootName = PropertyNameHelper.GetPropertyName(propertyExpression);

            IDependencyRoot<TViewModel> root;
            // Calling OnProperty again for the same property returns the existing root, so its
            // dependencies keep accumulating.
            if (!_roots.TryGetValue(rootName, out root))
            {
                var r = new DependencyRoot<TViewModel>();
                r.SetRoot(propertyExpression);

                _roots.Add(rootName, r);
                root = r;
            }

            return root;
        }
    }
}
