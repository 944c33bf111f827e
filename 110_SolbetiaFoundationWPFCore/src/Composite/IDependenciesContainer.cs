/*
 * Contracts for declaring which view model properties depend on others. OnProperty starts a root
 * and DependsOn chains its sources; the non-generic side exposes each root's Name and
 * Dependencies, which ViewModelBase searches to re-raise dependent properties.
 */
using System;
using System.Collections.Generic;

namespace Solbetia.Foundation.WPF.Core.Composite 
{
    internal interface IDependenciesContainer 
    {
        IList<IDependnecyRoot> Roots { get; }
    }

    public interface IDependenciesContainer<TViewModel> where TViewModel : ViewModelBase 
    {
        IDependencyRoot<TViewModel> OnProperty<TProperty>(System.Linq.Expressions.Expression<System.Func<TViewModel, TProperty>> propertyExpression);
    }

    public interface IDependencyRoot<TViewModel> where TViewModel : ViewModelBase 
    {
        /// <summary>
        /// Returns a root, so several DependsOn calls can be chained on one property.
        /// </summary>
        IDependencyRoot<TViewModel> DependsOn<TProperty>(System.Linq.Expressions.Expression<System.Func<TViewModel, TProperty>> propertyExpression);
    }

    public interface IDependnecyRoot 
    {
        string Name { get; }
        /// <summary>
        /// Names of the properties whose change should also raise the property called Name.
        /// </summary>
        IList<string> Dependencies { get; }
    }
}
