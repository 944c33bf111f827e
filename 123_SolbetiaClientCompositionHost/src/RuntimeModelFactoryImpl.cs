/*
 * Builds, at run time, a sealed class that implements a public model interface on top of
 * ModelBase<TInterface>, and creates instances bound to an IDevice. Create names the type from the
 * interface, reuses it if the shared dynamic assembly already holds it, and otherwise emits two
 * constructors and one implementation per interface property before baking the type. Each property
 * becomes a lazily built IModelCollection, an accessor routed to the device attribute named by
 * DeviceAttributeAttribute, a read-only Device accessor, or a plain field that raises a property
 * change. ModelCollectionBase supplies the list, enumeration, change forwarding and post-add
 * actions for those collections.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using NreAPI;
using System.Windows.Data;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Collections.Specialized;

namespace Solbetia.Client.CompositionHost
{
    /// <summary>
    /// One instance serves one interface and one device; _typeBuilder is only meaningful during a
    /// Create call that has to generate the type.
    /// </summary>
    internal class RuntimeModelFactoryImpl
    {
        /// <summary>
        /// Static, so every factory instance in the AppDomain emits into the same dynamic module,
        /// and a type built once is found again by name.
        /// </summary>
        private static AssemblyBuilder _asmBuilder;
        private static ModuleBuilder _moduleBuilder;

        // Device given by the client to create a ModelObject
        private IDevice _device;

        // TypeBuilder for the generated Model
        private TypeBuilder _typeBuilder;
        
        // Type that represent our ModelObject interface
        private Type _modelInterfaceType;

        // Type that represent our ModelObject logic facility
        private Type _concreteModelType;

        /// <summary>
        /// Runs once per AppDomain before first use; RunAndSave lets the generated types both
        /// execute and be written out, and the module is defined with the same file name that
        /// SaveAssembly writes.
        /// </summary>
        static RuntimeModelFactoryImpl()
        {
            AssemblyName asmName = new AssemblyName("ModelFactoryAssembly");
            _asmBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(asmName, AssemblyBuilderAccess.RunAndSave);

            _moduleBuilder = _asmBuilder.DefineDynamicModule("ModuleFactory_Module", "test.dll");
        }

        /// <summary>
        /// Writes the dynamic assembly, with the types created so far, to the file named when the
        /// module was defined; possible only because the assembly was defined with RunAndSave.
        /// </summary>
        public static void SaveAssembly()
        {
            _asmBuilder.Save("test.dll");
        }

        /// <summary>
        /// Validates the interface before anything is emitted, so a null, non-interface or
        /// non-public type fails here rather than during generation; the device may be null and is
        /// simply passed to each instance's constructor.
        /// </summary>
        public RuntimeModelFactoryImpl( Type modelType, IDevice device )
        {
            if( modelType == null )
            {
                throw new ArgumentNullException("modelType");
            }

            if( !modelType.IsInterface )
            {
                string msg = string.Format( "Type {0} must be an interface.", modelType.Name );
                throw new ArgumentException(msg);
            }

            // The generated class lives in the separate dynamic assembly, which can only implement
            // an interface visible to it.
            if( !modelType.IsPublic )
            {
                string msg = string.Format("Type {0} must be public.", modelType.Name);
                throw new ArgumentException( msg );
            }

            _modelInterfaceType = modelType;

            _concreteModelType = GetConcreteModelType();

            _device = device;
        }

        /// <summary>
        /// The type name is derived from the interface's namespace and name, so a type generated
        /// earlier is reused.
        /// </summary>
        public object Create()
        {
            string typeName = GetTypeName();

            // The lookup by name in the shared assembly acts as the cache: a second factory for
            // the same interface finds the already baked type and skips all emission.
            Type type = _asmBuilder.GetType( typeName );

            if( type == null )
            {
                // Order matters: the TypeBuilder must exist before constructors and properties are
                // added, and CreateType may run only after both, since no members can be added
                // once the type is baked.
                _typeBuilder = GenerateNewType( typeName );

                // Build constructors
                GenerateConstructors();

                GenerateInterfaceProperties();

                type = _typeBuilder.CreateType();
            }

            // Create the new instance
            return Activator.CreateInstance( type, _device );
        }

        /// <summary>
        /// For example, interface Ns.IPort gives "Ns.IPort_generated".
        /// </summary>
        private string GetTypeName()
        {
            string ns = _modelInterfaceType.Namespace;
            // An interface in the global namespace gets no prefix, so IPort becomes
            // IPort_generated.
            return string.Format( "{0}{1}_generated", string.IsNullOrEmpty( ns ) ? "" : ns + ".", _modelInterfaceType.Name );
        }

        /// <summary>
        /// The property methods emitted later satisfy the interface through the runtime's implicit
        /// mapping of public virtual methods by name and signature.
        /// </summary>
        private TypeBuilder GenerateNewType( string typeName )
        {
            // The generated class should be sealed
            TypeBuilder tb = _moduleBuilder.DefineType(typeName, TypeAttributes.Sealed, _concreteModelType);

            // Add our interface to the inheritance list
            tb.AddInterfaceImplementation(_modelInterfaceType);

            return tb;
        }

        private void GenerateInterfaceProperties()
        {
            // On an interface type this returns only the properties declared directly on it, not
            // those of interfaces it extends.
            var properties = _modelInterfaceType.GetProperties();
            foreach (var propInfo in properties)
            {
                // Collections are handled first and skip the rest of the loop, so they never reach
                // the attribute, Device or transient branches.
                if( IsPropertyTypeIsACollection( propInfo.PropertyType ) )
                {
                    GenerateCollection( propInfo );
                    continue;
                }
                
                var deviceAttribute = GetDeviceAttributeAttribute( propInfo );

                // The branches below attach only the accessors the interface itself declares.
                PropertyBuilder pb = _typeBuilder.DefineProperty( propInfo.Name, PropertyAttributes.None, propInfo.PropertyType, null );

                if( deviceAttribute != null )
                {
                    // The property is tied to a Device attribute

                    if (propInfo.CanRead)
                    {
                        MethodBuilder getMethod = BuildGetMethod(propInfo, deviceAttribute);
                        pb.SetGetMethod(getMethod);
                    }

                    if (propInfo.CanWrite)
                    {
                        MethodBuilder setMethod = BuildSetMethod(propInfo, deviceAttribute);
                        pb.SetSetMethod(setMethod);
                    }
                }
                else if (propInfo.PropertyType == typeof(IDevice) && propInfo.Name == "Device")
                { 
                    if( propInfo.CanWrite )
                    {
                        // Checked before the getter, so an interface declaring a Device setter
                        // makes Create fail whatever its getter.
                        throw new NotSupportedException("Setter for Device property is not supported.");
                    }

                    if( propInfo.CanRead )
                    {
                        MethodBuilder getMethod = GenerateDeviceGetterMethod(propInfo);
                        pb.SetGetMethod(getMethod);
                    }
                }
                else
                {
                    // This is a transient property

                    string fieldName = FormatFieldName(propInfo.Name);

                    // Add a private field to keep track of transient state
                    FieldBuilder fb = _typeBuilder.DefineField(fieldName, propInfo.PropertyType, FieldAttributes.Private);

                    // A transient value lives only in a private field of the generated object,
                    // e.g. property Selected gets field _selected, which holds the type's default
                    // until first set.
                    if (propInfo.CanRead)
                    {
                        MethodBuilder getMethod = BuildTransientGetMethod(propInfo, fb);
                        pb.SetGetMethod(getMethod);
                    }

                    if (propInfo.CanWrite)
                    {
                        MethodBuilder setMethod = BuildTransientSetMethod(propInfo, fb);
                        pb.SetSetMethod(setMethod);
                    }
                }
            }
        }

        private void GenerateCollection( PropertyInfo propInfo )
        {
            // IsPropertyTypeIsACollection has already ensured IModelCollection<T>, so index 0 is
            // T.
            Type genericArg = propInfo.PropertyType.GetGenericArguments()[0];

            if( !genericArg.IsInterface )
            {
                string msg = string.Format("Generic argument '{0}' must be an interface.", genericArg.Name);
                throw new NotSupportedException(msg);
            }

            // The presence of DeviceCollectionAttribute alone selects the lazily created
            // collection; none of its members are read here.
            var deviceCollectionAttribute = propInfo.GetCustomAttributes(typeof(DeviceCollectionAttribute), true).FirstOrDefault() as DeviceCollectionAttribute;

            if (deviceCollectionAttribute != null)
            {
                // Rejecting a setter means the backing field is only ever written by the generated
                // getter.
                if (propInfo.CanWrite)
                {
                    throw new NotSupportedException("Setters in generic collection are not supported.");
                }

                // Backing field named like the property, e.g. Ports gives _ports; it stays null
                // until the getter's first call.
                FieldBuilder fb = _typeBuilder.DefineField(FormatFieldName(propInfo.Name), propInfo.PropertyType, FieldAttributes.Private);
                PropertyBuilder pb = _typeBuilder.DefineProperty(propInfo.Name, PropertyAttributes.None, propInfo.PropertyType, null);

                MethodBuilder getMethod = GenerateCollectionProperty( fb, propInfo );
                pb.SetGetMethod(getMethod);

                return;
            }

            // deviceCollectionAttribute is null

            {
                // We can't create the collection.

                string msg = string.Format("Generic argument '{0}' must define a DeviceNameAttribute attribute.", genericArg.Name);
                // Reaching here means the property carried no DeviceCollectionAttribute, so Create
                // fails for the whole interface.
                throw new InvalidOperationException(msg);
            }
        }

        /// <summary>
        /// Emits a getter equivalent to: if (_field == null) _field =
        /// this.InitializeCollection&lt;T&gt;(name); return _field; the collection is built on the
        /// first read and the same instance is returned after that.
        /// </summary>
        private MethodBuilder GenerateCollectionProperty( FieldBuilder collectionField, PropertyInfo propInfo )
        {
            Type genericArg = propInfo.PropertyType.GetGenericArguments()[0];

            // There is no setter
            MethodBuilder getter =  _typeBuilder.DefineMethod("get_" + propInfo.Name, MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Final | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.VtableLayoutMask | MethodAttributes.SpecialName, propInfo.PropertyType, Type.EmptyTypes);

            ILGenerator il = getter.GetILGenerator();

            // Local 0 holds the value to return, local 1 the result of the null test.
            il.DeclareLocal(propInfo.PropertyType);
            il.DeclareLocal( typeof(bool) );

            // if( this._collectionField == null )
            {
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldfld, collectionField);

                il.Emit(OpCodes.Ldnull);
                // Two comparisons turn the test into 'field is not null': a null field gives ceq
                // 1, then 1 == 0 gives 0, so no branch and the collection is created; a set field
                // gives 0, then 1, and jumps past the assignment.
                il.Emit(OpCodes.Ceq);
                il.Emit(OpCodes.Ldc_I4_0);
                il.Emit(OpCodes.Ceq);
                il.Emit(OpCodes.Stloc_1);
                il.Emit(OpCodes.Ldloc_1);

                Label labelSkipAssign = il.DefineLabel();
                il.Emit(OpCodes.Brtrue_S, labelSkipAssign);
                {
                    // _collectionField = InitializeCollection<T>(propInfo.Name)
                    il.Emit(OpCodes.Ldarg_0);

                    // this.InitializeCollection<T>(
                    il.Emit(OpCodes.Ldarg_0);

                    // "propInfo.Name"
                    il.Emit(OpCodes.Ldstr, propInfo.Name);

                    Type modelBaseType = typeof( ModelBase<> ).MakeGenericType( new Type[] { _modelInterfaceType });;
                    
                    // Looked up as a non-public instance method of ModelBase<TInterface>, the
                    // generated type's base class, then closed over the item interface, e.g.
                    // InitializeCollection<IPort> for IModelCollection<IPort>.
                    var modelMethod = modelBaseType.GetMethod("InitializeCollection", BindingFlags.NonPublic | BindingFlags.Instance);

                    var genericModelCreateCollectionMethodInfo = modelMethod.MakeGenericMethod( new Type []{ genericArg } );

                    // Stack before the call: this (kept for stfld), this (call target), the
                    // property name; the call consumes the last two and leaves the collection for
                    // stfld to store.
                    il.Emit(OpCodes.Call, genericModelCreateCollectionMethodInfo );

                    il.Emit(OpCodes.Stfld, collectionField);
                }

                il.MarkLabel(labelSkipAssign);
            }

            {
                // Return the _collectionField
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldfld, collectionField);
                // The field value passes through local 0 before returning; the result is the same
                // as returning the field directly.
                il.Emit(OpCodes.Stloc_0);
                il.Emit(OpCodes.Ldloc_0);
                il.Emit(OpCodes.Ret);
            }

            return getter;
        }

        /// <summary>
        /// Only the exact generic IModelCollection&lt;T&gt; counts; a type that merely implements
        /// it, or a non-generic collection, is treated as an ordinary property.
        /// </summary>
        private bool IsPropertyTypeIsACollection( Type propertyType )
        {
            // Check if the property is a collection
            // IModelCollection<T>
            if( propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof( IModelCollection < > ) )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Emits two public constructors: (IDevice) forwards its argument to the base
        /// ModelBase(IDevice) constructor, and the parameterless one calls the first with null.
        /// Create goes through the (IDevice) one via Activator.
        /// </summary>
        private void GenerateConstructors()
        {
            var typeConstructor = _typeBuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new Type[] { typeof(IDevice) });
            var il = typeConstructor.GetILGenerator();

            // Only a public base constructor taking exactly one IDevice is matched.
            var baseConstructorInfo = _concreteModelType.GetConstructor(BindingFlags.Public | BindingFlags.Instance, null, new Type[] { typeof(IDevice) }, null);

            // Call the ModelBase( IDevice ) constructor
            il.Emit(OpCodes.Ldarg_0); // "this"
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, baseConstructorInfo);
            il.Emit(OpCodes.Ret);

            // Define an empty constructor
            var emptyTypeConstructor = _typeBuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, Type.EmptyTypes);
            var emptyTypeILGen = emptyTypeConstructor.GetILGenerator();

            // Call the generated ( IDevice ) constructor with a null device
            emptyTypeILGen.Emit(OpCodes.Ldarg_0); // "this"
            emptyTypeILGen.Emit(OpCodes.Ldnull);
            emptyTypeILGen.Emit(OpCodes.Call, typeConstructor);
            emptyTypeILGen.Emit(OpCodes.Ret);
        }

        /// <summary>
        /// The emitted getter returns whatever the base class's non-public Device property returns.
        /// </summary>
        private MethodBuilder GenerateDeviceGetterMethod( PropertyInfo propInfo )
        {
            // There is no setter
            MethodBuilder getter = _typeBuilder.DefineMethod("get_" + propInfo.Name, MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Final | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.VtableLayoutMask | MethodAttributes.SpecialName, propInfo.PropertyType, Type.EmptyTypes);

            ILGenerator il = getter.GetILGenerator();

            il.Emit(OpCodes.Ldarg_0);

            MethodInfo deviceGetter = _concreteModelType.GetProperty("Device", BindingFlags.NonPublic | BindingFlags.Instance).GetGetMethod(true);
            il.EmitCall(OpCodes.Call, deviceGetter, null);

            il.Emit(OpCodes.Ret);

            return getter;
        }

        private MethodBuilder BuildGetMethod( PropertyInfo propInfo, DeviceAttributeAttribute deviceAttribute )
        {
            // FamANDAssem and Family together equal Public (2 | 4 = 6) and VtableLayoutMask equals
            // NewSlot, so each accessor built here and in the other builders is public, virtual,
            // final, newslot, hide-by-sig and special-name, which lets it implement the interface
            // accessor of the same name.
            MethodBuilder getter =  _typeBuilder.DefineMethod("get_" + propInfo.Name, MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Final | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.VtableLayoutMask | MethodAttributes.SpecialName, propInfo.PropertyType, Type.EmptyTypes);

            ILGenerator il = getter.GetILGenerator();

            // Resolves the base class's generic GetAttribute(string, IValueConverter) and closes
            // it over the property type, e.g. GetAttribute<int> for an int property, so the call
            // returns that type directly.
            MethodInfo concreteGetMethod = _concreteModelType.GetMethod("GetAttribute", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new Type[] { typeof(string), typeof(IValueConverter) }, null);
            MethodInfo genericConcreteGetMethodInfo = concreteGetMethod.MakeGenericMethod(new Type[] { propInfo.PropertyType });

            il.Emit(OpCodes.Ldarg_0);

            il.Emit(OpCodes.Ldstr, deviceAttribute.AttributeName);

            if (deviceAttribute.ConverterType != null)
            {
                // The constructor call is emitted into the getter body, so each read creates a new
                // converter instance; without ConverterType, null is passed instead.
                ConstructorInfo ci = deviceAttribute.ConverterType.GetConstructor(Type.EmptyTypes);
                il.Emit(OpCodes.Newobj,ci);
            }
            else
            {
                il.Emit(OpCodes.Ldnull);
            }

            il.EmitCall(OpCodes.Call, genericConcreteGetMethodInfo, null);
            il.Emit(OpCodes.Ret);

            return getter;
        }

        private MethodBuilder BuildTransientGetMethod( PropertyInfo propInfo, FieldBuilder fb )
        {
            MethodBuilder getter = _typeBuilder.DefineMethod("get_" + propInfo.Name, MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Final | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.VtableLayoutMask | MethodAttributes.SpecialName, propInfo.PropertyType, Type.EmptyTypes);

            ILGenerator il = getter.GetILGenerator();

            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, fb);
            il.Emit(OpCodes.Ret);

            return getter;
        }

        /// <summary>
        /// Emits set_X(value) as this.SetAttribute&lt;T&gt;(attributeName, value, converter),
        /// pushing the stack in argument order: this, name, value, then the converter or null.
        /// </summary>
        private MethodBuilder BuildSetMethod( PropertyInfo propInfo, DeviceAttributeAttribute deviceAttribute )
        {
            // Build parameters
            MethodBuilder setter = _typeBuilder.DefineMethod("set_" + propInfo.Name, MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Final | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.VtableLayoutMask | MethodAttributes.SpecialName, (Type)null, new Type[] { propInfo.PropertyType });

            // Name the input argument
            setter.DefineParameter(1, ParameterAttributes.None, "value");

            ILGenerator il = setter.GetILGenerator();

            il.Emit(OpCodes.Ldarg_0); // load "this"
            il.Emit(OpCodes.Ldstr, deviceAttribute.AttributeName);
            il.Emit(OpCodes.Ldarg_1);

            
            if( deviceAttribute.ConverterType != null )
            {
                // These checks run when the type is generated, so a non-public converter or one
                // without a public parameterless constructor makes Create throw rather than a
                // later property write.
                if( !deviceAttribute.ConverterType.IsPublic )
                {
                    string msg = string.Format( "Class {0} need to be instantiated but it is not accessible. Make sure that the class is public.", deviceAttribute.ConverterType.Name );
                    throw new MethodAccessException(msg);
                }

                ConstructorInfo ci = deviceAttribute.ConverterType.GetConstructor(BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);

                if( ci == null )
                {
                    throw new InvalidOperationException( "Converter must have a default constructor.");
                }

                il.Emit( OpCodes.Newobj, ci );
            }
            else
            {
                il.Emit( OpCodes.Ldnull );
            }


            // Looked up by name alone and closed over the property type; callvirt dispatches
            // through any override of the resolved method.
            MethodInfo concreteSetMethod = _concreteModelType.GetMethod("SetAttribute", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            MethodInfo genericConcreteSetMethodInfo = concreteSetMethod.MakeGenericMethod(new Type[] { propInfo.PropertyType });
            il.EmitCall(OpCodes.Callvirt, genericConcreteSetMethodInfo, null);
            il.Emit(OpCodes.Ret);

            return setter;
        }

        /// <summary>
        /// Stores the value in the backing field and then raises the property change, so bindings
        /// see transient updates although nothing reaches the device; the change is raised on every
        /// set, even with an unchanged value.
        /// </summary>
        private MethodBuilder BuildTransientSetMethod( PropertyInfo propInfo, FieldBuilder fb )
        {
            // Build parameters
            MethodBuilder setter = _typeBuilder.DefineMethod("set_" + propInfo.Name, MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Final | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.VtableLayoutMask | MethodAttributes.SpecialName, (Type)null, new Type[] { propInfo.PropertyType });

            // Name the input argument
            setter.DefineParameter(1, ParameterAttributes.None, "value");

            ILGenerator il = setter.GetILGenerator();

            // The field is not bound to something
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Stfld, fb);

            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldstr, propInfo.Name);
            // OnPropertyChanged is found by reflection on BoundObject, matching public and
            // non-public instance methods by name.
            il.Emit(OpCodes.Callvirt, typeof(BoundObject).GetMethod("OnPropertyChanged", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));

            il.Emit(OpCodes.Ret);

            return setter;
        }

        /// <summary>
        /// Returns the first DeviceAttributeAttribute on the property, or null when there is none
        /// or propInfo is null; null sends the property to the Device or transient branch.
        /// </summary>
        private DeviceAttributeAttribute GetDeviceAttributeAttribute( PropertyInfo propInfo )
        {
            if( propInfo != null )
            {
                // Get the DevieAttribute
                return propInfo.GetCustomAttributes(typeof(DeviceAttributeAttribute), true).Cast<DeviceAttributeAttribute>().FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Lower-cases the first character and prefixes an underscore, e.g. SelectedItem gives
        /// _selectedItem; property names are never empty, so index 0 exists.
        /// </summary>
        private string FormatFieldName( string propertyName )
        {
            char c = propertyName[0];
            c = Char.ToLower(c);

            string res = c + propertyName.Substring(1);

            res = "_" + res;

            return res;
        }

        /// <summary>
        /// ModelBase closed over the model interface itself, e.g. ModelBase&lt;IPort&gt; for IPort;
        /// the constructor, Device, GetAttribute, SetAttribute and InitializeCollection lookups all
        /// target this type.
        /// </summary>
        private Type GetConcreteModelType()
        {
            Type t = typeof(ModelBase<>).MakeGenericType( new Type[]{_modelInterfaceType});

            return t;
        }

    }

    /// <summary>
    /// A derived class must assign Items, normally in its constructor, because enumeration and
    /// indexing read the inner list directly and _innerList is null until then; the list's change
    /// notifications are re-raised with this collection as sender.
    /// </summary>
    internal abstract class ModelCollectionBase<TItemType> : IModelCollection<TItemType> where TItemType : class
    {
        IModelBase _owner;
        PropertyInfo _propInfo;
        IList<TItemType> _innerList;
        string _itemDeviceName;

        public abstract TItemType Add();

        List<Actions.IPostAddAction> _postAddActions = new List<Actions.IPostAddAction>();

        /// <summary>
        /// The item's device name comes from TItemType's DeviceNameAttribute and stays null without
        /// it; post-add actions are created once here, so every Add on this collection reuses the
        /// same action instances.
        /// </summary>
        public ModelCollectionBase( IModelBase owner, PropertyInfo propInfo )
        {
            _owner = owner;
            _propInfo = propInfo;

            // Get the name of the TItemType
            DeviceNameAttribute nameAttribute = typeof(TItemType).GetCustomAttributes(typeof(DeviceNameAttribute), true).FirstOrDefault() as DeviceNameAttribute;

            if( nameAttribute != null )
            {
                _itemDeviceName = nameAttribute.Name;
            }

            CollectPostAddActions();
        }

        private void CollectPostAddActions()
        {
            // Only attributes declared on this property count (inherit false); each ActionType is
            // created through its public parameterless constructor.
            var actions = _propInfo.GetCustomAttributes(typeof(PostAddActionAttribute), false ).Cast<PostAddActionAttribute>();

            foreach( var attr in actions )
            {
                var action = Activator.CreateInstance(attr.ActionType) as Actions.IPostAddAction;

                _postAddActions.Add(action);
            }
        }

        /// <summary>
        /// Runs each collected action in list order with the new device and the owner's device; a
        /// derived Add calls this after attaching the device.
        /// </summary>
        protected virtual void PostAdd( IDevice newDevice )
        {
            foreach( var action in _postAddActions )
            {
                action.OnPostAdd( newDevice, this.Owner.Device );
            }
        }

        /// <summary>
        /// Only items whose runtime type derives from ModelBase&lt;TItemType&gt; are removed; any
        /// other item, or null, is ignored without error.
        /// </summary>
        public virtual void Remove(TItemType item)
        {
            var mo = item as ModelBase<TItemType>;

            if( mo != null )
            {
                mo.Remove();
            }
        }

        public IEnumerator<TItemType> GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Forwards the inner list's event, substituting this collection as sender.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaiseCollectionChanged(e);
        }

        protected virtual void RaiseCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, e);
            }
        }

        protected IModelBase Owner { get { return _owner; } }

        protected string ItemDeviceName { get { return _itemDeviceName; } }

        protected IList<TItemType> Items
        {
            get
            {
                return _innerList;
            }

            // Moves the CollectionChanged subscription from the old list to the new one; assigning
            // the same list is skipped, so the handler is never attached twice and a replaced list
            // no longer raises events here.
            set
            {
                if( _innerList != value )
                {
                    INotifyCollectionChanged icc = _innerList as INotifyCollectionChanged;

                    if( icc != null )
                    {
                        icc.CollectionChanged -= OnCollectionChanged;
                    }

                    icc = value as INotifyCollectionChanged;
                    if( icc != null )
                    {
                        icc.CollectionChanged += OnCollectionChanged;
                    }

                    _innerList = value;
                }
            }
        }

        /// <summary>
        /// Read-only; an out-of-range index is handled by the inner list's own indexer.
        /// </summary>
        public TItemType this[int index]
        {
            get
            {
                return _innerList[index];
            }
        }
    }
}
