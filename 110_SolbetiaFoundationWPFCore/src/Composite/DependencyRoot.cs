using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    /// <summary>
    /// Holds one root property and the names of the properties it depends on.
    /// </summary>
    internal class DependencyRoot<TViewModel> : IDependencyRoot<TViewModel>, IDependnecyRoot
        where TViewModel : ViewModelBase
    {
        private LambdaExpression _root;
        private string _rootName;
        private List<string> _dependencies = new List<string>();

        /// <summary>
        /// Gets the name of the dependency root.
        /// </summary>
        public string Name
        {
            get { return _rootName; }
        }
        /// <summary>
        /// Gets the list of dependency names for the root.
        /// </summary>
        public IList<string> Dependencies
        {
            // The read-only wrapper is built over the live list, so later DependsOn calls show up
            // in it.
            get { return new ReadOnlyCollection<string>(_dependencies); }
        }

        /// <summary>
        /// Establishes a dependency root.
        /// </summary>
        /// <typeparam name="TProperty">The type of the root property.</typeparam>
        /// <param name="propertyExpression">The root property expression.</param>
        internal void SetRoot<TProperty>(Expression<Func<TViewModel, TProperty>> propertyExpression)
        {
            if (propertyExpression == null)
                throw new ArgumentNullException("propertyExpression");

            _root = propertyExpression;
            // Name stays null until SetRoot runs.
            _rootName = PropertyNameHelper.GetPropertyName(propertyExpression);
        }

        /// <summary>
        /// Establishes a property dependency.
        /// </summary>
        /// <typeparam name="TProperty">The type of the dependent property.</typeparam>
        /// <param name="propertyExpression">The dependent property expression.</param>
        public IDependencyRoot<TViewModel> DependsOn<TProperty>(Expression<Func<TViewModel, TProperty>> propertyExpression)
        {
            if (propertyExpression == null)
                throw new ArgumentNullException("dependsOn");

            var dependencyName = PropertyNameHelper.GetPropertyName(propertyExpression);
            // Self-dependency is checked by name, so x => x.A and any other expression that yields
            // "A" count as the same property.
            if (dependencyName == _rootName)
                throw new ArgumentException("Property cannot be dependent on itself.");
            // A repeated name is ignored, so each dependency appears once, in the order it was
            // first added.
            if (!_dependencies.Contains(dependencyName))
                _dependencies.Add(dependencyName);

            // Returning this allows chaining, e.g. OnProperty(x => x.Total).DependsOn(x =>
            // x.Price).DependsOn(x => x.Quantity).
            return this;
        }
    }
}
