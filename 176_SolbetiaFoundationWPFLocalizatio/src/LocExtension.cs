/*
 * Localizes a XAML property value by key. At parse time ProvideValue builds a one-way MultiBinding
 * with this object as its converter; its children are the key, the shared resource manager's
 * CurrentCulture and any format arguments. Whenever any child changes, including the culture,
 * Convert asks the resource manager for the key's string in the assembly named by the XAML base
 * URI, then turns it into the target type. Parsing also binds the root element's FlowDirection to
 * the culture unless it was set locally. The shared ResourceManager must be assigned before any
 * instance is constructed outside the designer.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Solbetia.Foundation.WPF.Core;
using System.Xaml;
using System.Reflection;
using System.ComponentModel;

namespace Solbetia.Foundation.WPF.Localization
{
    public class LocExtension : ResourceManagerExtension, IMultiValueConverter
    {
        object _key;
        string _executingAssemblyName;

        /// <summary>
        /// Passing null selects the IList overload, so no format arguments are added.
        /// </summary>
        public LocExtension(object key)
            : this(key, null)
        {
            _key = key;
        }

        /// <summary>
        /// The single argument is always wrapped in a list, so even a null arg1 counts as one
        /// format argument and reaches Convert.
        /// </summary>
        public LocExtension(object key, object arg1)
            : this(key, new List<object> { arg1 })
        {
            _key = key;
        }

        public LocExtension(object key, object arg1, object arg2)
            : this(key, new List<object> { arg1, arg2 })
        {
        }

        public LocExtension(object key, object arg1, object arg2, object arg3)
            : this(key, new List<object> { arg1, arg2, arg3 })
        {
        }

        public LocExtension(object key, object arg1, object arg2, object arg3, object arg4)
            : this(key, new List<object> { arg1, arg2, arg3, arg4 })
        {
        }

        public LocExtension(object key, object arg1, object arg2, object arg3, object arg4, object arg5)
            : this(key, new List<object> { arg1, arg2, arg3, arg4, arg5 })
        {
        }

        /// <summary>
        /// Format arguments in order; each becomes a MultiBinding child after the key and culture,
        /// so Convert sees them from index 2.
        /// </summary>
        List<object> _arguments = new List<object>();
        /// <summary>
        /// Keeps a reference to each BindingHelper made for a MultiBinding argument for the life of
        /// this extension.
        /// </summary>
        List<BindingHelper> _adapters = new List<BindingHelper>();

        public LocExtension(object key, IList<object> arguments)
        {
            // Outside the designer a missing shared resource manager fails here, at construction,
            // before any binding is built.
            if (ResourceManagerExtension.ResourceManager == null && !UIHelper.IsInDesignMode())
                throw new ArgumentException(
                    "Missing implementation of IResourceManager interface. Please provide implementation via ImplementationFactory.Implementation property.");

            _key = key;
            Prefix = Postfix = String.Empty;

            if (arguments != null)
                _arguments.AddRange(arguments);
        }

        public string Prefix { get; set; }

        public string Postfix { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The designer gets a placeholder: the bound path, a generic bound marker, or the key
            // itself between asterisks.
            if (UIHelper.IsInDesignMode())
            {
                var bindingKey = _key as Binding;

                if (bindingKey != null)
                {
                    if (bindingKey.Path != null)
                        return String.Format("* Bound to [{0}] *", bindingKey.Path.Path);

                    return "* Bound value *";
                }
                return String.Format("* {0} *", _key);
            }

            // Computed once per instance from the XAML base URI and reused by every later Convert
            // call.
            if (_executingAssemblyName == null)
            {
                var uriContext = serviceProvider.GetService(typeof(IUriContext)) as IUriContext;
                _executingAssemblyName = FindExecutingAssemblyName(uriContext.BaseUri);
            }

            var rootObject = ((IRootObjectProvider)serviceProvider.GetService(typeof(IRootObjectProvider))).RootObject as FrameworkElement;
            // Only a FlowDirection that was not set locally on the root is replaced, so an
            // explicit value in XAML takes precedence.
            if (rootObject != null && DoesElementHasDefaultValue(rootObject))
            {
                BindingOperations.SetBinding(rootObject, FrameworkElement.FlowDirectionProperty, new Binding("CurrentCulture")
                {
                    Source = ResourceManagerExtension.ResourceManager,
                    Mode = BindingMode.OneWay,
                    Converter = new FlowDirectionConverter()
                });
            }

            var binding = new System.Windows.Data.MultiBinding();
            binding.Converter = this;
            binding.Mode = BindingMode.OneWay;
            // Child order is fixed, and Convert depends on it: the key is at 0, the culture at 1
            // and the arguments from 2. Convert never reads the culture value, but its binding
            // makes the text re-evaluate when CurrentCulture changes.
            binding.Bindings.Add(BuildArgumentBinding(_key));
            var cultureBinding = new Binding("CurrentCulture");
            cultureBinding.Source = ResourceManagerExtension.ResourceManager;
            binding.Bindings.Add(cultureBinding);

            if (_arguments.Count > 0)
            {
                foreach (var argument in _arguments)
                {
                    binding.Bindings.Add(BuildArgumentBinding(argument));
                }
            }

            return binding.ProvideValue(serviceProvider);
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var message = String.Empty;
            
            // Example: key, culture and two arguments give four values, so values 2 and 3 become
            // the format arguments. With only two values an empty array is passed. The culture
            // always comes from the resource manager, not from values[1].
            if (values.Length > 2)
            {
                var _additionalParameters = new object[values.Length - 2];

                Array.Copy(values, 2, _additionalParameters, 0, values.Length - 2);

                message = ResourceManagerExtension.ResourceManager.GetLocalizedString(
                    values[0] as string ?? String.Empty, _executingAssemblyName, ResourceManagerExtension.ResourceManager.CurrentCulture, Prefix,
                    Postfix,
                    _additionalParameters);
            }
            else
                message = ResourceManagerExtension.ResourceManager.GetLocalizedString(
                    values[0] as string ?? String.Empty, _executingAssemblyName, ResourceManagerExtension.ResourceManager.CurrentCulture, Prefix,
                    Postfix,
                    new object[0]);

            // For other target types the text is parsed by the type's TypeConverter with invariant
            // culture; text the converter rejects yields null.
            if (targetType != typeof(string) && targetType != typeof(object)) //dont convert if it is string
            {
                var converter = TypeDescriptor.GetConverter(targetType);

                if (!converter.IsValid(message))
                {
                    return null;
                }

                return converter.ConvertFromInvariantString(message);
            }

            return message;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Reverse conversion is unsupported because the MultiBinding is one-way.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Turns the key or one argument into a MultiBinding child. A Binding is used as is. A
        /// MultiBinding is bound onto a BindingHelper and read back through a plain Binding to its
        /// Value. Any other value becomes a binding whose source is the value itself.
        /// </summary>
        BindingBase BuildArgumentBinding(object argument)
        {
            if (argument as Binding != null)
                return argument as Binding;

            if (argument as System.Windows.Data.MultiBinding != null)
            {
                var helper = new BindingHelper();
                BindingOperations.SetBinding(helper, BindingHelper.ValueProperty, argument as System.Windows.Data.MultiBinding);

                var binding = new Binding();
                binding.Source = helper;
                binding.Path = new System.Windows.PropertyPath(BindingHelper.ValueProperty);

                _adapters.Add(helper);
                return binding;
            }

            return new Binding() { Source = argument };
        }

        /// <summary>
        /// True when the base value of FlowDirection does not come from a local value on the
        /// element, for example when it is inherited or default.
        /// </summary>
        bool DoesElementHasDefaultValue(FrameworkElement element)
        {
            return
                DependencyPropertyHelper.GetValueSource(element, FrameworkElement.FlowDirectionProperty).BaseValueSource !=
                BaseValueSource.Local;
        }

        string FindExecutingAssemblyName(Uri UriContext)
        {
            return UriContext.Segments[1].Split(new[] { ';' })[0];
        }

        /// <summary>
        /// A dependency object whose string Value is the target of a MultiBinding argument, so a
        /// plain Binding can read the combined result.
        /// </summary>
        class BindingHelper : DependencyObject
        {
            public static readonly DependencyProperty ValueProperty =
                DependencyProperty.Register("Value", typeof(string), typeof(BindingHelper), new PropertyMetadata(String.Empty));
        }
    }
}
