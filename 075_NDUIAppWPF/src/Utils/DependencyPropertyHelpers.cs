/*
 * Wraps WPF dependency-property registration so a property can be declared with a strongly typed
 * change handler, and picks an editor template for discovery list items by their view-model type.
 * Each Register overload builds PropertyMetadata only when a handler is given.
 * GetPropertyChangedCallback adapts that handler to WPF's untyped PropertyChangedCallback by
 * casting the sender and both values. DiscoveryItemEditorTemplateSelector holds one template per
 * item kind, assigned from outside, and SelectTemplate returns the template of the first type test
 * that matches.
 */
using NDEngine.Utils;
using NDUIApp.WPF.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace NDUIApp.WPF.Utils
{
    public static class DependencyPropHelper
    {
        /// <summary>
        /// Dependency register
        /// </summary>
        /// <typeparam name="TElement">property owner type</typeparam>
        /// <typeparam name="TProperty">property type</typeparam>
        /// <param name="name">property name</param>
        /// <param name="defaultValue">default value</param>
        /// <param name="changeHandler">External property change call back</param>
        /// <returns> DependencyProperty</returns>
        public static DependencyProperty Register<TElement, TProperty>(string name, TProperty defaultValue, Action<TElement, TProperty, TProperty> changeHandler = null) where TElement : DependencyObject
        {
            // The default value goes into the metadata in both branches; the change callback is
            // attached only when a handler was passed.
            PropertyMetadata metadata;
            if (changeHandler == null)
                metadata = new PropertyMetadata(defaultValue);
            else
                metadata = new PropertyMetadata(defaultValue, GetPropertyChangedCallback(changeHandler));
            // The property is registered with TElement as its owner type; WPF throws if the same
            // name is registered twice on one owner type, so each property should be registered
            // once, typically in a static readonly field.
            return DependencyProperty.Register(name, typeof(TProperty), typeof(TElement), metadata);
        }

        /// <summary>
        /// Dependency register
        /// </summary>
        /// <typeparam name="TElement">property owner type</typeparam>
        /// <typeparam name="TProperty">property type</typeparam>
        /// <param name="name">property name</param>
        /// <param name="changeHandler">External property change call back</param>
        /// <returns> DependencyProperty</returns>
        public static DependencyProperty Register<TElement, TProperty>(string name, Action<TElement, TProperty, TProperty> changeHandler = null) where TElement : DependencyObject
        {
            // With no handler the metadata is null, so WPF creates its own metadata and the
            // default value is the default of TProperty's type.
            PropertyMetadata metadata = changeHandler == null ? null : new PropertyMetadata(GetPropertyChangedCallback(changeHandler));
            return DependencyProperty.Register(name, typeof(TProperty), typeof(TElement), metadata);
        }

        /// <summary>
        /// Attached Dependency register
        /// </summary>
        /// <typeparam name="TOwner">property owner type</typeparam>
        /// <typeparam name="TTarget">target element</typeparam>
        /// <typeparam name="TProperty">property type</typeparam>
        /// <param name="name">property name</param>
        /// <param name="changeHandler">External property change call back</param>
        /// <returns> DependencyProperty</returns>
        public static DependencyProperty RegisterAttached<TOwner, TTarget, TProperty>(string name, Action<TTarget, TProperty, TProperty> changeHandler = null)
            where TTarget : DependencyObject
        {
            PropertyMetadata metadata = changeHandler == null ? null
                : new PropertyMetadata(GetPropertyChangedCallback(changeHandler));
            // Unlike the overloads above, the owner TOwner is kept separate from TTarget, the type
            // of element the attached value is set on; the handler is typed for TTarget because
            // that is the element the callback receives.
            return DependencyProperty.RegisterAttached(name, typeof(TProperty), typeof(TOwner), metadata);
        }

        /// <summary>
        /// The handler receives element, new value, old value, in that order, with the new value
        /// before the old. The element cast assumes the property is only ever set on TElement
        /// instances.
        /// </summary>
        private static PropertyChangedCallback GetPropertyChangedCallback<TElement, TProperty>(Action<TElement, TProperty, TProperty> handler)
            where TElement : DependencyObject =>
            (element, args) => handler((TElement)element, (TProperty)args.NewValue, (TProperty)args.OldValue);
    }


    /// <summary>
    /// Each of the six template properties is meant to be assigned where the selector is declared;
    /// any that is left unset makes SelectTemplate return null for that kind of item.
    /// </summary>
    public class DiscoveryItemEditorTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ScopeSeedDataTemplate { get; set; }
        public DataTemplate ScopeRangeDataTemplate { get; set; }
        public DataTemplate SnmpCredentialDataTemplate { get; set; }

        public DataTemplate CliCredentialDataTemplate { get; set; }

        public DataTemplate SnmpHostCredentialDataTemplate { get; set; }

        public DataTemplate RestAPIKeyDataTemplate { get; set; }
        public  override DataTemplate SelectTemplate(object item, DependencyObject container)
        {

            if (item is ScopeSeedViewModel)
                return ScopeSeedDataTemplate;
            if (item is ScopeRangeViewModel)
                return ScopeRangeDataTemplate;
            // HostBasedSnmpCredentialViewModel derives from SnmpCredentialViewModel, so it must be
            // tested first; swapping these two checks would give host-based items the plain SNMP
            // template.
            if (item is HostBasedSnmpCredentialViewModel)
                return SnmpHostCredentialDataTemplate;
            if (item is SnmpCredentialViewModel)
                return SnmpCredentialDataTemplate;
            if (item is CliCredentialViewModel)
                return CliCredentialDataTemplate;
            if (item is RestAPIKeyModelViewModel)
                return RestAPIKeyDataTemplate;


            // Items of any other type, including null, get no template, which leaves WPF to its
            // default presentation.
            return null;
        }
        }
}
