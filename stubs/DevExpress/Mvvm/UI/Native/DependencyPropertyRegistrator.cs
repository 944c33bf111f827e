// Stands in for DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<T>: registers dependency properties of T
// from property expressions (name and type taken from the expression), with default, change callback and options;
// T is any class, so a plain class can own attached properties.
using System;
using System.Linq.Expressions;
using System.Windows;

namespace DevExpress.Mvvm.UI.Native
{
    public class DependencyPropertyRegistrator<T> where T : class
    {
        public static DependencyPropertyRegistrator<T> New()
        {
            return new DependencyPropertyRegistrator<T>();
        }

        public DependencyPropertyRegistrator<T> OverrideDefaultStyleKey()
        {
            StyleKey.Property.OverrideMetadata(typeof(T), new FrameworkPropertyMetadata(typeof(T)));
            return this;
        }

        public DependencyPropertyRegistrator<T> OverrideMetadata<TProperty>(DependencyProperty property, TProperty defaultValue)
        {
            property.OverrideMetadata(typeof(T), new FrameworkPropertyMetadata(defaultValue));
            return this;
        }

        public DependencyPropertyRegistrator<T> Register<TProperty>(Expression<Func<T, TProperty>> property, out DependencyProperty propertyField)
        {
            return Register(property, out propertyField, default(TProperty));
        }

        public DependencyPropertyRegistrator<T> Register<TProperty>(Expression<Func<T, TProperty>> property, out DependencyProperty propertyField, TProperty defaultValue, FrameworkPropertyMetadataOptions options = FrameworkPropertyMetadataOptions.None)
        {
            propertyField = DependencyProperty.Register(GetName(property), typeof(TProperty), typeof(T), new FrameworkPropertyMetadata(defaultValue, options));
            return this;
        }

        public DependencyPropertyRegistrator<T> Register<TProperty>(Expression<Func<T, TProperty>> property, out DependencyProperty propertyField, TProperty defaultValue, Action<T> changedCallback, FrameworkPropertyMetadataOptions options = FrameworkPropertyMetadataOptions.None)
        {
            return Register(property, out propertyField, defaultValue, (d, e) => changedCallback(d), options);
        }

        public DependencyPropertyRegistrator<T> Register<TProperty>(Expression<Func<T, TProperty>> property, out DependencyProperty propertyField, TProperty defaultValue, Action<T, DependencyPropertyChangedEventArgs> changedCallback, FrameworkPropertyMetadataOptions options = FrameworkPropertyMetadataOptions.None)
        {
            propertyField = DependencyProperty.Register(GetName(property), typeof(TProperty), typeof(T),
                new FrameworkPropertyMetadata(defaultValue, options, (d, e) => changedCallback((T)(object)d, e)));
            return this;
        }

        public DependencyPropertyRegistrator<T> RegisterReadOnly<TProperty>(Expression<Func<T, TProperty>> property, out DependencyPropertyKey propertyKey, out DependencyProperty propertyField, TProperty defaultValue)
        {
            propertyKey = DependencyProperty.RegisterReadOnly(GetName(property), typeof(TProperty), typeof(T), new FrameworkPropertyMetadata(defaultValue));
            propertyField = propertyKey.DependencyProperty;
            return this;
        }

        private static string GetName(LambdaExpression property)
        {
            return ((MemberExpression)property.Body).Member.Name;
        }
    }

    /// <summary>Reaches FrameworkElement's protected DefaultStyleKeyProperty.</summary>
    internal sealed class StyleKey : FrameworkElement
    {
        internal static DependencyProperty Property { get { return DefaultStyleKeyProperty; } }
    }
}
