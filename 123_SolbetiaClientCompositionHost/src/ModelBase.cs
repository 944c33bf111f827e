/*
 * Base for device-backed models: binds a model to an IDevice, maps model properties to device
 * attribute names, and reads or writes attributes through optional converters. Binding checks
 * TModel for a DeviceScopeAttribute to decide whether the model wraps the given device or a named
 * device found from it, then passes the chosen device to BoundObject. Change notifications that
 * arrive with an attribute name are renamed to the mapped model property. Collection properties
 * are built from their DeviceCollectionAttribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Windows.Data;
using System.Globalization;
using NreAPI;

namespace Solbetia.Client.CompositionHost
{
    public abstract class ModelBase<TModel> : BoundObject, IModelBase
        where TModel : class
    {
        #region Members
        private String _deviceName;
        private IDevice _device;
        /// <summary>
        /// True only when TModel carries a DeviceScopeAttribute and binding reached the scope
        /// lookup.
        /// </summary>
        private bool _isScope = false;
        #endregion

        #region Properties

        public IModelBase Parent { get; set; }

        public bool IsScope 
        {
            get { return _isScope; }
        }

        public IDevice Device
        {
            get { return _device; }
        }
        #endregion

        #region Constructors
        public ModelBase()
        {

        }

        public ModelBase(IDevice device)
        {
            // A null device leaves the model unbound, with Device null.
            this.BindToDevice(device);
        }
        #endregion

        #region BoundObject Overrides

        public override void BindToDevice(NreAPI.Device device)
        {
            // Wraps the raw device in a DeviceProxy so that it takes the IDevice binding path,
            // including the scope lookup.
            this.BindToDevice(new DeviceProxy(device));
        }

        public override void RaisePropertyChanged(string propertyName)
        {
            // Renames the attribute name to its mapped model property so that bindings on the
            // model property are notified.
            string modelPropertyName = GetModelPropertyName(propertyName);
            base.RaisePropertyChanged(modelPropertyName);
        }

        private String GetModelPropertyName(String attributeName)
        {
            Type modelType = typeof(TModel);
            PropertyInfo[] properties = modelType.GetProperties();
            Dictionary<PropertyInfo, DeviceAttributeAttribute> mappings = new Dictionary<PropertyInfo, DeviceAttributeAttribute>();
            foreach (PropertyInfo property in properties)
            {
                DeviceAttributeAttribute attr = property.GetCustomAttributes(typeof(DeviceAttributeAttribute), true).FirstOrDefault() as DeviceAttributeAttribute;
                if (attr != null)
                {
                    mappings.Add(property, attr);
                }
            }

            // Example: if Enabled carries [DeviceAttribute("ENABLED")], then "ENABLED" maps to
            // "Enabled"; an unmapped name is returned unchanged, and two properties mapped to the
            // same name throw.
            var modelProperties = mappings.Where(x => x.Value.AttributeName == attributeName).Select(x => x.Key);
            
            if (modelProperties.Count() == 0)
            {
                return attributeName;
            }
            else if (modelProperties.Count() > 1)
            {
                throw new InvalidOperationException(String.Format("Mapping for model property '{0}' was defined more then once.", attributeName));
            }

            return modelProperties.First().Name;
        }

        #endregion

        #region Methods


        private void BindToDevice(IDevice device)
        {
            // Assigned first, so a device without a SourceDevice is still stored, but neither the
            // scope lookup nor the base binding runs.
            _device = device;
            if (device != null && device.SourceDevice != null)
            {
                #region Proccess DeviceScopeAttribute
                Type modelType = typeof(TModel);
                object[] attribs = modelType.GetCustomAttributes(typeof(DeviceScopeAttribute), true);
                DeviceScopeAttribute scopeAttr = attribs.FirstOrDefault() as DeviceScopeAttribute;
                IDevice scope;
                if (scopeAttr != null)
                {
                    // Find is relative to the given device; the model then wraps the found scope
                    // device instead of the one passed in.
                    scope = device.Find(scopeAttr.ScopeName);
                    _deviceName = scopeAttr.ScopeName;
                    _isScope = true;
                }
                else
                {
                    scope = device;
                    _deviceName = scope.Name;
                }
                #endregion

                _device = scope;
                base.BindToDevice(_device.SourceDevice);
            }
        }

        #endregion

        #region Methods

        protected IModelCollection<TItemType> InitializeCollection<TItemType>(string propertyName)
            where TItemType : class
        {
            // propertyName must name a public property of TModel that carries a
            // DeviceCollectionAttribute.
            PropertyInfo prop = typeof(TModel).GetProperty(propertyName);            
            DeviceCollectionAttribute attr = prop.GetCustomAttributes(typeof(DeviceCollectionAttribute), true).FirstOrDefault() as DeviceCollectionAttribute;
            
            // A DeviceName selects a collection under that named child device; otherwise
            // CollectionType must have a value, or Value throws.
            if (!string.IsNullOrEmpty(attr.DeviceName))
            {
                return new ModelCollection<TItemType>(this, prop, attr.DeviceName);
            }
            else
            {
                return new DeviceContentModelCollection<TItemType>(this, prop, attr.CollectionType.Value, attr.AddToScope);
            }
        }

        protected T GetAttribute<T>(string attributeName)
        {
            return this.GetAttribute<T>(attributeName, null);                        
        }

        protected T GetAttribute<T>(string attributeName, IValueConverter converter)
        {
            // Without a converter, Convert.ChangeType turns the raw value into T, so the string
            // "5" becomes the int 5; with a converter, its Convert result is cast to T.
            object attrVal = _device.GetAttribute(attributeName);
            if (converter != null)
                attrVal = converter.Convert(attrVal, typeof(T), null, CultureInfo.CurrentCulture);
            else
                attrVal = Convert.ChangeType(attrVal, typeof(T));
            return (T)attrVal;
        }


        protected void SetAttribute<T>(string attributeName, T value, IValueConverter converter)
        {
            object attrVal;
            if (converter != null)
                attrVal = converter.ConvertBack(value, typeof(string), null, CultureInfo.CurrentCulture);
            else
                attrVal = value == null ? null : value.ToString();
            _device.SetAttribute(attributeName, attrVal);
        }

        protected IDevice Attach(string deviceType)
        {
            return _device.Attach(deviceType);
        }

        protected IDevice Find(string name)
        {
            return _device.Find(name);
        }

        protected internal void Remove()
        {            
            _device.Remove();
        }

        #endregion
    }

}
