/*
 * Base for model objects bound to a device. Each model holds an IDevice, reads and writes device
 * attributes and properties through optional value converters, and builds its collection
 * properties from DeviceCollectionAttribute. Binding may be redirected to a child scope device
 * named by DeviceScopeAttribute on TModel, which also flags the model as a scope. Change
 * notifications raised under a device attribute name are renamed to the model property that
 * carries the matching DeviceAttributeAttribute. Parent links set by the collection factory let
 * collections climb to an enclosing scope.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;

using ElterixAPI;
using NreAPI;

namespace Solbetia.CompositionHost
{
    public abstract class ModelBase<TModel> : BoundObject, IModelBase where TModel : class
    {
        private string _deviceName;

        private IDevice _device;

        private bool _isScope = false;

        public IModelBase Parent
        {
            get;
            set;
        }

        public bool IsScope
        {
            get { return _isScope; }
        }

        public IDevice Device
        {
            get { return _device; }
        }

        /// <summary>
        /// Leaves the model unbound: Device stays null until a binding call, and the accessors
        /// below dereference it without checks.
        /// </summary>
        public ModelBase() : base()
        {

        }

        public ModelBase(IDevice device) : this()
        {
            BindToDevice(device);
        }

        /// <summary>
        /// Routes a raw device through the proxy-based overload so it gets the same scope handling.
        /// </summary>
        public override void BindToDevice(Device device)
        {
            BindToDevice(new DeviceProxy(device));
        }
		/// <summary>
		/// Renames before notifying, so a change reported under a device attribute name reaches
		/// listeners under the model property name. Unmapped names pass through unchanged.
		/// </summary>
		public override void RaisePropertyChanged(string propertyName)
        {

            string mappedPropertyName = GetModelPropertyName(propertyName);
            base.RaisePropertyChanged(mappedPropertyName);
        }

        /// <summary>
        /// Scans TModel's public properties on every call, keeps those that carry
        /// DeviceAttributeAttribute, and picks the ones whose AttributeName equals the given name.
        /// Example: if property Enabled carries DeviceAttribute("ENABLED"), a change for "ENABLED"
        /// is raised as "Enabled". Zero matches return the input unchanged, and two or more throw
        /// InvalidOperationException.
        /// </summary>
        private string GetModelPropertyName(string attributeName)
        {
            PropertyInfo[] props = typeof(TModel).GetProperties();

            var exposdProperties = new System.Collections.Generic.Dictionary<PropertyInfo, DeviceAttributeAttribute>();

            foreach (PropertyInfo prop in props)
            {
                var attr = prop.GetCustomAttributes(typeof(DeviceAttributeAttribute), true).FirstOrDefault() as DeviceAttributeAttribute;
                if (attr != null)
                {
                    exposdProperties.Add(prop, attr);
                }
            }

            // The query is deferred, so each Count and First below reruns the filter over the
            // dictionary.
            var attributeProeprties =
                from prop in exposdProperties
                where prop.Value.AttributeName == attributeName
                select prop.Key;

            if (attributeProeprties.Count() == 0)
            {
            	// not mapped
            	return attributeName;
            }
            if (attributeProeprties.Count() > 1)
            {
                throw new InvalidOperationException(
                    string.Format("Mapping for model property '{0}' was defined more then once.", attributeName)
                );
            }
            return attributeProeprties.First().Name;
        }

        /// <summary>
        /// The device is stored first, so Device is set even when it is null or has no source
        /// device; in those cases nothing is bound to the base.
        /// </summary>
        private void BindToDevice(IDevice device)
        {
            _device = device;
            if (device != null)
            {
                if (device.SourceDevice != null)
                {

					// With DeviceScopeAttribute on TModel, the model binds to the child found
					// under the scope name instead of the given device. Through DeviceProxy a
					// missing child makes Find throw.
					var scopeAttr = typeof(TModel).GetCustomAttributes(typeof(DeviceScopeAttribute), true).FirstOrDefault() as DeviceScopeAttribute;
                    IDevice deviceToBind;

                    if (scopeAttr != null)
                    {
                        deviceToBind = device.Find(scopeAttr.ScopeName);

                        _deviceName = scopeAttr.ScopeName;
                        _isScope = true;
                    }
                    else
                    {
                        deviceToBind = device;
                        _deviceName = deviceToBind.Name;
                    }

                    // link to the device

                    _device = deviceToBind;

                    // The base binding receives the raw device behind the chosen proxy, not the
                    // proxy itself.
                    base.BindToDevice(_device.SourceDevice);
                }
            }
        }

        /// <summary>
        /// The named property must exist on TModel and carry DeviceCollectionAttribute, because
        /// both lookups are dereferenced unchecked. A non-empty DeviceName yields a collection over
        /// that named child device. Otherwise CollectionType must be set; it selects site content
        /// or physical children, and AddToScope is passed on for Add.
        /// </summary>
        protected IModelCollection<TItemType> InitializeCollection<TItemType>(
            string propertyName) 
            where TItemType : class
        {
            PropertyInfo pi = typeof(TModel).GetProperty(propertyName);
            
            DeviceCollectionAttribute attribute = pi.GetCustomAttributes(typeof(DeviceCollectionAttribute), true).FirstOrDefault() as DeviceCollectionAttribute;

            if (!string.IsNullOrEmpty(attribute.DeviceName))
            {
                return new ModelCollection<TItemType>(this, pi, attribute.DeviceName);
            }
            else
            {
                return new DeviceContentModelCollection<TItemType>(this, pi, attribute.CollectionType.Value, attribute.AddToScope);
            }
        }

        protected T GetAttribute<T>(string attributeName)
        {
            return GetAttribute<T>(attributeName, null);
        }

        /// <summary>
        /// With a converter, the raw attribute value goes to Convert unchanged, so a null value
        /// must be handled by the converter. Without one, null or whitespace strings become
        /// default(T), for example 0 for int, and anything else goes through Convert.ChangeType, so
        /// "12" read as int gives 12.
        /// </summary>
        protected T GetAttribute<T>(string attributeName, IValueConverter converter)
        {
            object value = _device.GetAttribute(attributeName);
            if (converter != null)
            {
                value = converter.Convert(value, typeof(T), null, CultureInfo.CurrentCulture);
            }
            else
            {
                if (value == null || (value is string && string.IsNullOrWhiteSpace(value as string)))
                {
                    value = default(T);
                }
                else
                {
                    value = Convert.ChangeType(value, typeof(T));
                }

            }

            return (T)value;
        }

        /// <summary>
        /// Writes back as a string. A converter's ConvertBack is asked for a string target;
        /// otherwise value.ToString() is used and null stays null. Example: with
        /// YesNoToBooleanConverter, true is written as "YES".
        /// </summary>
        protected void SetAttribute<T>(string attributeName, T value, IValueConverter converter)
        {
            object realValue;

            if (converter != null)
            {
                realValue = converter.ConvertBack(value, typeof(string), null, CultureInfo.CurrentCulture);
            }
            else
            {
                if (value != null)
                {
                    realValue = value.ToString();
                }
                else
                {
                    realValue = null;
                }
            }

            _device.SetAttribute(attributeName, realValue);
        }

        /// <summary>
        /// Unlike GetAttribute, null and blank values get no default here. Without a converter the
        /// value goes straight to Convert.ChangeType, which returns null for a reference type T and
        /// throws for a value type.
        /// </summary>
        protected T GetProperty<T>(string propertyName, IValueConverter converter)
        {
            object value = _device.GetProperty(propertyName);
            if (converter != null)
            {
                value = converter.Convert(value, typeof(T), null, CultureInfo.CurrentCulture);
            }
            else
            {
                value = Convert.ChangeType(value, typeof(T));
            }

            return (T)value;
        }

        /// <summary>
        /// Produces the string exactly as SetAttribute does, then hands it to the device's
        /// SetProperty, so the target property has to accept a string or the converter's result.
        /// </summary>
        protected void SetProperty<T>(string propertyName, T value, IValueConverter converter)
        {
            object realValue;

            if (converter != null)
            {
                realValue = converter.ConvertBack(value, typeof(string), null, CultureInfo.CurrentCulture);
            }
            else
            {
                if (value != null)
                {
                    realValue = value.ToString();
                }
                else
                {
                    realValue = null;
                }
            }

            _device.SetProperty(propertyName, realValue);
        }

        protected IDevice Attach(string deviceType)
        {
            return _device.Attach(deviceType);
        }

        protected IDevice Find(string name)
        {
            return _device.Find(name);
        }

        /// <summary>
        /// Removes the bound device; ModelCollectionBase.Remove calls this for items deriving from
        /// ModelBase.
        /// </summary>
        protected internal void Remove ()
        {
            _device.Remove();
        }
    }
}
