// Stands in for pieces of the DevExpress MVVM library that 063 (DevExpress.Xpf.Reports.UserDesigner) names: the typed
// command interface, the POCO view-model and property-grid editor attributes, the POCO view-model source (only its
// assembly is asked for), the mapped-list interface, one item as a sequence (Yield), and the registrator's attached
// properties and metadata overrides with a change callback.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Mvvm
{
    public interface ICommand<T> : ICommand
    {
        bool CanExecute(T param);

        void Execute(T param);
    }
}

namespace DevExpress.Mvvm.DataAnnotations
{
    /// <summary>Marks a class as a POCO view model.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class POCOViewModelAttribute : Attribute
    {
    }

    /// <summary>Names the template (a resource key) the property grid edits a property with.</summary>
    public class PropertyGridEditorAttribute : Attribute
    {
        public object TemplateKey { get; set; }
    }
}

namespace DevExpress.Mvvm.POCO
{
    /// <summary>Stands in for the POCO view-model factory; 063 only asks for the assembly that holds it.</summary>
    public static class ViewModelSource
    {
    }
}

namespace DevExpress.Mvvm.Native
{
    /// <summary>A list kept in step with a source collection through a mapping.</summary>
    public interface IMappedList
    {
    }

    public static class LinqYieldExtensions
    {
        /// <summary>The item as a sequence of one.</summary>
        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }
    }
}

namespace DevExpress.Mvvm.UI.Native
{
    public static class DependencyPropertyRegistratorExtensions
    {
        /// <summary>Overrides the property's default for T and calls back on T when the value changes.</summary>
        public static DependencyPropertyRegistrator<T> OverrideMetadata<T, TProperty>(this DependencyPropertyRegistrator<T> registrator, DependencyProperty property, TProperty defaultValue, Action<T> changedCallback) where T : class
        {
            property.OverrideMetadata(typeof(T), new FrameworkPropertyMetadata(defaultValue, (d, e) => changedCallback((T)(object)d)));
            return registrator;
        }

        /// <summary>Registers an attached property named after its Get accessor (GetX registers X), owned by T.</summary>
        public static DependencyPropertyRegistrator<T> RegisterAttached<T, TProperty>(this DependencyPropertyRegistrator<T> registrator, Expression<Func<DependencyObject, TProperty>> getMethod, out DependencyProperty propertyField, TProperty defaultValue, FrameworkPropertyMetadataOptions options = FrameworkPropertyMetadataOptions.None) where T : class
        {
            string name = ((MethodCallExpression)getMethod.Body).Method.Name;
            if (name.StartsWith("Get")) name = name.Substring(3);
            propertyField = DependencyProperty.RegisterAttached(name, typeof(TProperty), typeof(T), new FrameworkPropertyMetadata(defaultValue, options));
            return registrator;
        }
    }
}
