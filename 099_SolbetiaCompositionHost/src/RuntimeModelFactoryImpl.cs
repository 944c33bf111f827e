/*
 * Builds at run time a sealed class that derives from ModelBase<TInterface> and implements a
 * public model interface, then creates an instance over a device. Create looks the generated type
 * up by name in one dynamic assembly shared across the AppDomain, and only on a miss emits
 * constructors and one property per interface property. Attributes decide how each property is
 * wired. Device attributes and device properties go through ModelBase's generic Get/Set helpers,
 * IModelCollection properties lazily fill a backing field, and a read-only IDevice named Device
 * forwards to the base. Any other property becomes a field-backed property that raises change
 * notifications.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Data;
using NreAPI;
using Solbetia.CompositionHost.Actions;

namespace Solbetia.CompositionHost
{
    internal class RuntimeModelFactoryImpl
    {
        /// <summary>
        /// These builders are static, so every factory instance writes into the same assembly and
        /// module; a type generated by one factory is found by later factories for the same
        /// interface.
        /// </summary>
        private static AssemblyBuilder _asmBuilder;
        private static ModuleBuilder _moduleBuilder;
        /// <summary>
        /// Handed to the generated constructor, and also queried while building device-property
        /// accessors, so it must be non-null whenever the interface uses DevicePropertyAttribute
        /// and the type is not yet cached.
        /// </summary>
        private IDevice _device;
        /// <summary>
        /// Assigned by Create just before GenerateConstructors and GenerateProperties, which both
        /// add members to it; it stays null until a type actually has to be generated.
        /// </summary>
        private TypeBuilder _typeBuilder;
        private Type _modelInterfaceType;
        /// <summary>
        /// Always ModelBase&lt;_modelInterfaceType&gt;; the generated type's base class and the
        /// place where the base constructor and the Get/Set/Initialize helpers are looked up by
        /// reflection.
        /// </summary>
        private Type _concreteModelType;

        /// <summary>
        /// Runs once per AppDomain; RunAndSave lets generated types execute at once and also be
        /// written out later by SaveAssembly.
        /// </summary>
        static RuntimeModelFactoryImpl()
        {
            AssemblyName asmName = new AssemblyName("ModelFactoryAssembly");
            _asmBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(asmName, AssemblyBuilderAccess.RunAndSave);
            _moduleBuilder = _asmBuilder.DefineDynamicModule("ModuleFactory_Module", "test.dll");
        }

        /// <summary>
        /// Writes the shared dynamic assembly, with the types generated so far, to the module's
        /// file name; this is only allowed because the assembly was defined with RunAndSave.
        /// </summary>
        public static void SaveAssembly()
        {
            _asmBuilder.Save("test.dll");
        }

        /// <summary>
        /// Rejects bad input before any generation: null throws ArgumentNullException, and a class
        /// or a non-public interface throws ArgumentException. The device itself is stored without
        /// a null check.
        /// </summary>
        public RuntimeModelFactoryImpl(Type modelType, IDevice device)
        {
            if (modelType == null)
            {
                throw new ArgumentNullException("modelType");
            }
            else if (!modelType.IsInterface)
            {
                throw new ArgumentException(string.Format("Type {0} must be an interface.", modelType.Name));
            }
            else if (!modelType.IsPublic)
            {
                throw new ArgumentException(string.Format("Type {0} must be public.", modelType.Name));
            }

            _modelInterfaceType = modelType;
            _concreteModelType = GetConcreteModelType();
            _device = device;
        }

        /// <summary>
        /// Example: for interface Models.IPump, the first Create defines Models.IPump_generated;
        /// later Creates, even from other factory instances, skip generation and only instantiate
        /// it. The device-property checks against _device therefore run only when the type is first
        /// built.
        /// </summary>
        public object Create()
        {
            // check for the existence of type for caching purpose.
            string typeName = GetTypeName();
            // Types are cached by the interface's namespace and name.
            Type typeRuntime = _asmBuilder.GetType(typeName);

            if (typeRuntime == null)
            {
                // Order matters: the builder must exist before constructors and properties are
                // added, and CreateType comes last because a TypeBuilder takes no new members
                // after it.
                _typeBuilder = GenerateNewType(typeName);
                GenerateConstructors();
                GenerateProperties();
                typeRuntime = _typeBuilder.CreateType();
            }

            // Passing _device as the single argument selects the generated (IDevice) constructor,
            // which hands the device to ModelBase.
            return Activator.CreateInstance(typeRuntime, _device);
        }

        /// <summary>
        /// For example, namespace Models with interface IPump gives "Models.IPump_generated", and
        /// an interface in the global namespace gives "IPump_generated" with no leading dot.
        /// </summary>
        private string GetTypeName()
        {
            // format <interface namespace>.<interface name>_generated
            string ns = _modelInterfaceType.Namespace;
            return string.Format("{0}{1}_generated", string.IsNullOrEmpty(ns) ? "" : ns + ".", _modelInterfaceType.Name);
        }

        private TypeBuilder GenerateNewType(string typeName)
        {
            // AddInterfaceImplementation makes the runtime match each interface accessor to the
            // public virtual get_/set_ method with the same name and signature that
            // GenerateProperties defines later.
            var typeBuilder = _moduleBuilder.DefineType(typeName, TypeAttributes.Sealed, _concreteModelType);
            typeBuilder.AddInterfaceImplementation(_modelInterfaceType);
            return typeBuilder;
        }

        private void GenerateProperties()
        {
            // Each interface property takes exactly one branch: collection first, then both
            // attributes (error), device attribute, device property, the Device forwarder, and
            // finally a transient field.
            var properties = _modelInterfaceType.GetProperties();
            foreach (PropertyInfo propInfo in properties)
            {
                // IModelCollection<T> properties skip the attribute checks below entirely;
                // GenerateCollection decides their wiring.
                if (IsPropertyTypeIsACollection(propInfo.PropertyType))
                {
                    GenerateCollection(propInfo);
                }
                else
                {
                    // Accessors are attached only for CanRead/CanWrite, so the generated property
                    // has the same get/set shape as the interface property.
                    var propertyBuilder = _typeBuilder.DefineProperty(propInfo.Name, PropertyAttributes.None, propInfo.PropertyType, null);

                    var deviceAttribute = GetDeviceAttributeAttribute(propInfo);
                    var deviceProperty = GetDevicePropertyAttribute(propInfo);

                    // A property carrying both mapping attributes is rejected rather than letting
                    // one of them win.
                    if (deviceAttribute != null && deviceProperty != null)
                    {
                        throw new RuntimeModelGenerationException(
                            string.Format("Property {0} on interface {1} defined both DeviceAttributeAttribute and DevicePropertyAttribute attributes, which are mutually exclusive. Remove one of the attributes are try again.", propInfo.Name, _modelInterfaceType.Name));
                    }
                    else if (deviceAttribute != null)
                    {
                        // Device attributes are mapped straight to ModelBase's
                        // GetAttribute/SetAttribute helpers, with no check that the attribute
                        // exists on the device.
                        if (propInfo.CanRead)
                        {
                            var getterMethod = BuildAttributeGetMethod(propInfo, deviceAttribute);
                            propertyBuilder.SetGetMethod(getterMethod);
                        }

                        if (propInfo.CanWrite)
                        {
                            var setterMethod = BuildAttributeSetMethod(propInfo, deviceAttribute);
                            propertyBuilder.SetSetMethod(setterMethod);
                        }
                    }
                    else if (deviceProperty != null)
                    {
                        // Device properties are checked against _device by the builders, so a
                        // missing, write-only or read-only device property stops generation
                        // instead of failing on first use.
                        if (propInfo.CanRead)
                        {
                            var getterMethod = BuildPropertyGetMethod(propInfo, deviceProperty);
                            propertyBuilder.SetGetMethod(getterMethod);
                        }

                        if (propInfo.CanWrite)
                        {
                            var setterMethod = BuildPropertySetMethod(propInfo, deviceProperty);
                            propertyBuilder.SetSetMethod(setterMethod);
                        }
                    }
                    else if (propInfo.PropertyType == typeof(IDevice) && propInfo.Name == "Device")
                    {
                        // If property is type IDevice and is named Device, the getter just returns
                        // the Device of the base model.
                        if (propInfo.CanWrite)
                        {
                            // A settable Device property aborts generation; only a getter is ever
                            // emitted for it.
                            throw new NotSupportedException("Setter for Device property is not supported.");
                        }

                        if (propInfo.CanRead)
                        {
                            var getterMethod = GenerateDeviceGetterMethod(propInfo);
                            propertyBuilder.SetGetMethod(getterMethod);
                        }
                    }
                    else
                    {
                        // Transient example: property "Speed" gets private field "_speed", so its
                        // value lives only in the model instance and never reaches the device.
                        string fieldName = FormatFieldName(propInfo.Name);
                        var fieldBuilder = _typeBuilder.DefineField(fieldName, propInfo.PropertyType, FieldAttributes.Private);

                        // If the property is has no attribute, it's transient. Its get/ set methods are just pure calls to their underlying fields.
                        if (propInfo.CanRead)
                        {
                            var getterMethod = BuildTransientGetMethod(propInfo, fieldBuilder);
                            propertyBuilder.SetGetMethod(getterMethod);
                        }

                        if (propInfo.CanWrite)
                        {
                            var setterMethod = BuildTransientSetMethod(propInfo, fieldBuilder);
                            propertyBuilder.SetSetMethod(setterMethod);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accepts only IModelCollection&lt;TItem&gt; where TItem is an interface, the property
        /// carries DeviceCollectionAttribute and the property has no setter; any other case throws.
        /// </summary>
        private void GenerateCollection(PropertyInfo propInfo)
        {
            // Collections must be generic
            var genericType = propInfo.PropertyType.GetGenericArguments()[0];
            if (!genericType.IsInterface)
            {
                throw new NotSupportedException(string.Format("Generic argument '{0}' must be an interface.", genericType.Name));
            }

            var attrib = propInfo.GetCustomAttributes(typeof(DeviceCollectionAttribute), true).FirstOrDefault();
            if (attrib is DeviceCollectionAttribute)
            {
                if (propInfo.CanWrite)
                {
                    throw new NotSupportedException("Setters in generic collection are not supported.");
                }

                string fieldName = FormatFieldName(propInfo.Name);
                // The backing field stays null until the generated getter is first called.
                var fieldBuilder = _typeBuilder.DefineField(fieldName, propInfo.PropertyType, FieldAttributes.Private);

                // For the property, it will initialize our collection on the first call and lazy-load them from then on.
                var propertyBuilder = _typeBuilder.DefineProperty(propInfo.Name, PropertyAttributes.None, propInfo.PropertyType, null);
                var getterMethod = GenerateCollectionProperty(fieldBuilder, propInfo);
                propertyBuilder.SetGetMethod(getterMethod);
            }
            else
            {
                throw new InvalidOperationException(string.Format("Generic argument '{0}' must define a DeviceNameAttribute attribute.", genericType.Name));
            }
        }

        /// <summary>
        /// Emits a lazy getter equivalent to: if (_field == null) _field =
        /// InitializeCollection&lt;TItem&gt;("PropName"); return _field; so every call after the
        /// first returns the same collection instance.
        /// </summary>
        private MethodBuilder GenerateCollectionProperty(FieldBuilder collectionField, PropertyInfo propInfo)
        {
            // Public, Virtual, NewSlot and Final are the flags the runtime needs to accept this
            // method as the implementation of the interface accessor; without Virtual the type
            // fails to load for lack of an implementation.
            const MethodAttributes getSetAttr =
               MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig |
               MethodAttributes.Virtual | MethodAttributes.NewSlot | MethodAttributes.Final;

            var mb = _typeBuilder.DefineMethod("get_" + propInfo.Name, getSetAttr, propInfo.PropertyType, Type.EmptyTypes);
            var il = mb.GetILGenerator();

            var collectionTypeLocal = il.DeclareLocal(propInfo.PropertyType);
            // Local 1 holds the "already initialized" flag; local 0 holds the value that is
            // returned.
            var nullCheckLocal = il.DeclareLocal(typeof(bool));
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, collectionField);
            // The two Ceq steps invert the null test: a null field gives 1 then 0, so the branch
            // is not taken and initialization runs; a set field gives 0 then 1 and jumps straight
            // to the return.
            il.Emit(OpCodes.Ldnull);
            il.Emit(OpCodes.Ceq);
            il.Emit(OpCodes.Ldc_I4_0);
            il.Emit(OpCodes.Ceq);
            il.Emit(OpCodes.Stloc_1);

            il.Emit(OpCodes.Ldloc_1);
            var jmpLabel = il.DefineLabel();
            // The short branch form is enough because it only skips the few instructions of the
            // initialization block.
            il.Emit(OpCodes.Brtrue_S, jmpLabel);

            // Get generic argument from IModelCollection<ModelType>
            var genericArg = propInfo.PropertyType.GetGenericArguments()[0];

            // collect our ModelBase<TModelType>.InitializeCollection<GenericArgType>
            var method = typeof(ModelBase<>).MakeGenericType(_modelInterfaceType).GetMethod("InitializeCollection", BindingFlags.NonPublic | BindingFlags.Instance)
                .MakeGenericMethod(genericArg);
            
            // field = InitializeCollection();
            il.Emit(OpCodes.Ldarg_0);
            // The second `this` is the receiver of the InitializeCollection call; the first stays
            // on the stack as the target object for Stfld, which stores the returned collection.
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldstr, propInfo.Name);
            il.Emit(OpCodes.Call, method);
            il.Emit(OpCodes.Stfld, collectionField);

            // return field
            il.MarkLabel(jmpLabel);
            // Both paths join here and reload the field, so the getter returns the stored instance
            // whether or not it was just created.
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, collectionField);
            il.Emit(OpCodes.Stloc_0);
            il.Emit(OpCodes.Ldloc_0);
            il.Emit(OpCodes.Ret);
            return mb;
        }

        private bool IsPropertyTypeIsACollection(Type propertyType)
        {
            // Only closed generics of IModelCollection<> count; a property typed as List<T> or
            // another collection interface is treated as an ordinary property.
            if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(IModelCollection<>))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Defines two public constructors. The (IDevice) one calls ModelBase's public instance
        /// (IDevice) constructor, and the parameterless one passes null to the first, so both run
        /// the base constructor.
        /// </summary>
        private void GenerateConstructors()
        {
            // Create a constructor that takes in an IDevice.
            const MethodAttributes attr = MethodAttributes.Public;
            var constructor1 = _typeBuilder.DefineConstructor(attr, CallingConventions.Standard, new Type[] { typeof(IDevice) });
            var ctor1Il = constructor1.GetILGenerator();

            // Get the base constructor.
            const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public;
            // ModelBase<T> must have a public instance constructor taking IDevice; it is the only
            // base constructor the generated type calls.
            var baseConstructor = _concreteModelType.GetConstructor(bindingFlags, null, new Type[] { typeof(IDevice) }, null);
            
            // Call the base constructor.
            ctor1Il.Emit(OpCodes.Ldarg_0);
            ctor1Il.Emit(OpCodes.Ldarg_1);
            ctor1Il.Emit(OpCodes.Call, baseConstructor);
            ctor1Il.Emit(OpCodes.Ret);

            // Create a no parameter constructor that passes a null device
            // to the first constructor.
            var constructor2 = _typeBuilder.DefineConstructor(attr, CallingConventions.Standard, Type.EmptyTypes);
            var ctor2Il = constructor2.GetILGenerator();
            ctor2Il.Emit(OpCodes.Ldarg_0);
            ctor2Il.Emit(OpCodes.Ldnull);
            // The parameterless constructor chains through constructor1 rather than calling the
            // base directly, so the two constructors share one initialization path.
            ctor2Il.Emit(OpCodes.Call, constructor1);
            ctor2Il.Emit(OpCodes.Ret);
        }
    
        /// <summary>
        /// The emitted body is `return base.Device;`. The non-virtual Call binds to ModelBase's
        /// getter, so the generated accessor never calls itself.
        /// </summary>
        private MethodBuilder GenerateDeviceGetterMethod(PropertyInfo propInfo)
        {
            // Generate Get (map it to base.Device which is aware of its attach tree).
            const MethodAttributes getSetAttr =
                MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig |
                MethodAttributes.Virtual | MethodAttributes.NewSlot | MethodAttributes.Final;

            var mb = _typeBuilder.DefineMethod("get_" + propInfo.Name, getSetAttr, propInfo.PropertyType, Type.EmptyTypes);
            var il = mb.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            // Binds to ModelBase's Device property, so the interface getter only re-exposes it.
            var baseMethod = _concreteModelType.GetProperty("Device", BindingFlags.Instance | BindingFlags.Public).GetGetMethod(true);
            il.EmitCall(OpCodes.Call, baseMethod, null);
            il.Emit(OpCodes.Ret);
            return mb;
        }

        /// <summary>
        /// The emitted body is `return GetAttribute&lt;TProp&gt;("attrName", converter);`, where
        /// converter is `new ConverterType()` when one is declared and null otherwise; a fresh
        /// converter is built on every get.
        /// </summary>
        private MethodBuilder BuildAttributeGetMethod(PropertyInfo propInfo, DeviceAttributeAttribute deviceAttribute)
        {
            const MethodAttributes getSetAttr =
                MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig |
                MethodAttributes.Virtual | MethodAttributes.NewSlot | MethodAttributes.Final;

            var propertyName = propInfo.Name;
            var propertyType = propInfo.PropertyType;
            var attributeName = deviceAttribute.AttributeName;

            var mb = _typeBuilder.DefineMethod("get_" + propertyName, getSetAttr, propertyType, Type.EmptyTypes);
            var il = mb.GetILGenerator();
            // The helper is found by its exact parameter list (string, IValueConverter) and then
            // closed over the property's own type, so the helper returns the property type
            // directly.
            var methodInfo = _concreteModelType.GetMethod("GetAttribute", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new Type[] { typeof(string), typeof(IValueConverter) }, null).MakeGenericMethod(propertyType);

            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldstr, attributeName);
            if (deviceAttribute.ConverterType != null)
            {
                var converterCtor = deviceAttribute.ConverterType.GetConstructor(Type.EmptyTypes);
                il.Emit(OpCodes.Newobj, converterCtor);
            }
            else
            {
                il.Emit(OpCodes.Ldnull);
            }
            il.EmitCall(OpCodes.Call, methodInfo, null);
            il.Emit(OpCodes.Ret);
            return mb;
        }

        /// <summary>
        /// Throws RuntimeModelGenerationException when the named property is not on _device or is
        /// not readable. Otherwise it emits `return GetProperty&lt;TProp&gt;("name", converter);`
        /// with the same per-call converter construction as the attribute getter.
        /// </summary>
        private MethodBuilder BuildPropertyGetMethod(PropertyInfo propInfo, DevicePropertyAttribute deviceProperty)
        {
            if(!_device.IsPropertyExist(deviceProperty.PropertyName))
            {
                throw new RuntimeModelGenerationException(
                    string.Format("Model interface property '{0}' declared a device property with the name '{1}', but the property couldn't be found on the device.", propInfo.Name, deviceProperty.PropertyName));
            }
            else if(!_device.IsPropertyReadable(deviceProperty.PropertyName))
            {
                throw new RuntimeModelGenerationException(
                    string.Format("Cannot generate getter for property '{0}'. The device property '{1}' is write-only.", propInfo.Name, deviceProperty.PropertyName));
            }

                const MethodAttributes getSetAttr =
                MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig |
                MethodAttributes.Virtual | MethodAttributes.NewSlot | MethodAttributes.Final;

            var propertyName = propInfo.Name;
            var propertyType = propInfo.PropertyType;
            // Despite its name, this holds the device property name taken from
            // DevicePropertyAttribute.
            var attributeName = deviceProperty.PropertyName;

            var mb = _typeBuilder.DefineMethod("get_" + propertyName, getSetAttr, propertyType, Type.EmptyTypes);
            var il = mb.GetILGenerator();
            var methodInfo = _concreteModelType.GetMethod("GetProperty", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new Type[] { typeof(string), typeof(IValueConverter) }, null).MakeGenericMethod(propertyType);

            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldstr, attributeName);
            if (deviceProperty.ConverterType != null)
            {
                var converterCtor = deviceProperty.ConverterType.GetConstructor(Type.EmptyTypes);
                il.Emit(OpCodes.Newobj, converterCtor);
            }
            else
            {
                il.Emit(OpCodes.Ldnull);
            }
            il.EmitCall(OpCodes.Call, methodInfo, null);
            il.Emit(OpCodes.Ret);
            return mb;
        }

        /// <summary>
        /// Requires the device property to exist and be writable. It then emits
        /// `SetProperty&lt;TProp&gt;("name", value, converter);`, pushing this, name, value and
        /// converter in that order, which must match the base helper's parameter order.
        /// </summary>
        private MethodBuilder BuildPropertySetMethod(PropertyInfo propInfo, DevicePropertyAttribute deviceProperty)
        {
            if (!_device.IsPropertyExist(deviceProperty.PropertyName))
            {
                throw new RuntimeModelGenerationException(
                    string.Format("Model interface property '{0}' declared a device property with the name '{1}', but the property couldn't be found on the device.", propInfo.Name, deviceProperty.PropertyName));
            }
            else if(!_device.IsPropertyWriteable(deviceProperty.PropertyName))
            {
                throw new RuntimeModelGenerationException(
                    string.Format("Cannot generate getter for property '{0}'. The device property '{1}' is read-only.", propInfo.Name, deviceProperty.PropertyName));
            }

            const MethodAttributes getSetAttr =
                MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig |
                MethodAttributes.Virtual | MethodAttributes.NewSlot | MethodAttributes.Final;

            var propertyName = propInfo.Name;
            var propertyType = propInfo.PropertyType;
            var attributeName = deviceProperty.PropertyName;

            var mb = _typeBuilder.DefineMethod("set_" + propertyName, getSetAttr, null, new Type[] { propertyType });
            mb.DefineParameter(1, ParameterAttributes.None, "value");
            var il = mb.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldstr, attributeName);
            il.Emit(OpCodes.Ldarg_1);
            if (deviceProperty.ConverterType != null)
            {
                // The converter must be public and have a public parameterless constructor;
                // checking both here makes generation fail instead of the emitted newobj failing
                // later.
                if (!deviceProperty.ConverterType.IsPublic)
                {
                    throw new MethodAccessException(string.Format("Class {0} need to be instantiated but it is not accessible. Make sure that the class is public.",
                        deviceProperty.ConverterType.Name));
                }

                var bindings = BindingFlags.Public | BindingFlags.Instance;
                var converterCtor = deviceProperty.ConverterType.GetConstructor(bindings, null, Type.EmptyTypes, null);
                if (converterCtor == null)
                {
                    throw new InvalidOperationException("Converter must have a default constructor.");
                }

                il.Emit(OpCodes.Newobj, converterCtor);
            }
            else
            {
                il.Emit(OpCodes.Ldnull);
            }

            // SetProperty is looked up by name only and then closed over the property type, so
            // that the value argument keeps its declared type.
            var methodInfo = _concreteModelType.GetMethod("SetProperty", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).MakeGenericMethod(propertyType);
            il.EmitCall(OpCodes.Callvirt, methodInfo, null);
            il.Emit(OpCodes.Ret);
            return mb;
        }

        /// <summary>
        /// Transient getter: returns the backing field with no device access and no notification.
        /// </summary>
        private MethodBuilder BuildTransientGetMethod(PropertyInfo propInfo, FieldBuilder fb)
        {
            const MethodAttributes getSetAttr =
                MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig |
                MethodAttributes.Virtual | MethodAttributes.NewSlot | MethodAttributes.Final;

            var mb = _typeBuilder.DefineMethod("get_" + propInfo.Name, getSetAttr, propInfo.PropertyType, Type.EmptyTypes);
            var il = mb.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, fb);    // Must ldarg.0 (this) to utilize this field
            il.Emit(OpCodes.Ret);
            return mb;
        }

        /// <summary>
        /// Mirrors BuildPropertySetMethod but targets ModelBase's SetAttribute&lt;T&gt; and does no
        /// existence or writability check against the device.
        /// </summary>
        private MethodBuilder BuildAttributeSetMethod(PropertyInfo propInfo, DeviceAttributeAttribute deviceAttribute)
        {
            const MethodAttributes getSetAttr =
                MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig |
                MethodAttributes.Virtual | MethodAttributes.NewSlot | MethodAttributes.Final;

             var propertyName = propInfo.Name;
            var propertyType = propInfo.PropertyType;
            var attributeName = deviceAttribute.AttributeName;

            var mb = _typeBuilder.DefineMethod("set_" + propertyName, getSetAttr, null, new Type[] { propertyType });
            mb.DefineParameter(1, ParameterAttributes.None, "value");
            var il = mb.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldstr, attributeName);
            il.Emit(OpCodes.Ldarg_1);
            if (deviceAttribute.ConverterType != null)
            {
                if (!deviceAttribute.ConverterType.IsPublic)
                {
                    throw new MethodAccessException(string.Format("Class {0} need to be instantiated but it is not accessible. Make sure that the class is public.",
                        deviceAttribute.ConverterType.Name));
                }

                var bindings = BindingFlags.Public | BindingFlags.Instance;
                var converterCtor = deviceAttribute.ConverterType.GetConstructor(bindings, null, Type.EmptyTypes, null);
                if (converterCtor == null)
                {
                    throw new InvalidOperationException("Converter must have a default constructor.");
                }

                il.Emit(OpCodes.Newobj, converterCtor);
            }
            else
            {
                il.Emit(OpCodes.Ldnull);
            }

            // Looked up by name only and closed over the property type; the arguments on the stack
            // are this, attribute name, value and converter.
            var methodInfo = _concreteModelType.GetMethod("SetAttribute", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic).MakeGenericMethod(propertyType);
            il.EmitCall(OpCodes.Callvirt, methodInfo, null);
            il.Emit(OpCodes.Ret);
            return mb;
        }

        /// <summary>
        /// Transient setter: stores the value, then calls OnPropertyChanged(propertyName). A
        /// notification fires on every set, even when the new value equals the old one.
        /// </summary>
        private MethodBuilder BuildTransientSetMethod(PropertyInfo propInfo, FieldBuilder fb)
        {
            const MethodAttributes getSetAttr =
                MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig |
                MethodAttributes.Virtual | MethodAttributes.NewSlot | MethodAttributes.Final;

            var mb = _typeBuilder.DefineMethod("set_" + propInfo.Name, getSetAttr, null, new Type[] { propInfo.PropertyType });
            mb.DefineParameter(1, ParameterAttributes.None, "value");
            var il = mb.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);   // this
            il.Emit(OpCodes.Ldarg_1);   // value
            il.Emit(OpCodes.Stfld, fb); // Still setting private field....

            il.Emit(OpCodes.Ldarg_0);   // this
            il.Emit(OpCodes.Ldstr, propInfo.Name);
            // OnPropertyChanged is taken from BoundObject and called on `this`, which relies on
            // ModelBase<T> deriving from BoundObject.
            il.Emit(OpCodes.Callvirt, typeof(BoundObject).GetMethod("OnPropertyChanged", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic));
            il.Emit(OpCodes.Ret);
            return mb;
        }

        /// <summary>
        /// Returns the first DeviceAttributeAttribute found, inherited ones included, or null when
        /// there is none or propInfo is null.
        /// </summary>
        private DeviceAttributeAttribute GetDeviceAttributeAttribute(PropertyInfo propInfo)
        {
            if (propInfo != null)
            {
                return propInfo.GetCustomAttributes(typeof(DeviceAttributeAttribute), true).Cast<DeviceAttributeAttribute>().FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Same lookup as GetDeviceAttributeAttribute, for DevicePropertyAttribute.
        /// </summary>
        private DevicePropertyAttribute GetDevicePropertyAttribute(PropertyInfo propInfo)
        {
            if (propInfo != null)
            {
                return propInfo.GetCustomAttributes(typeof(DevicePropertyAttribute), true).Cast<DevicePropertyAttribute>().FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Only the first character is lowered and an underscore is prepended: "Speed" gives
        /// "_speed", "IPAddress" gives "_iPAddress".
        /// </summary>
        private string FormatFieldName(string propertyName)
        {
            // First letter of the field should be lower-case
            char first = propertyName[0];
            first = char.ToLower(first);
            var formatted = string.Concat(first.ToString(), propertyName.Substring(1));
            return "_" + formatted;
        }

        /// <summary>
        /// Closes ModelBase&lt;&gt; over the model interface, so each interface gets its own base
        /// type.
        /// </summary>
        private Type GetConcreteModelType()
        {
            return typeof(ModelBase<>).MakeGenericType(_modelInterfaceType);
        }
    }
}
