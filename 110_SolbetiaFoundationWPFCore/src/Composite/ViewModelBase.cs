/*
 * Base view model that wraps an optional model object and adds change notification with dirty
 * tracking, undo recording, dependent-property propagation and per-property validation. Setters go
 * through SetProperty: the name is resolved, the cancelable PropertyChanging is raised, an undo
 * action is recorded when a UI transaction is open, the value is stored and RaisePropertyChanged
 * runs. RaisePropertyChanged sets IsDirty according to AffectIsDirty, then re-raises the
 * properties registered as dependents in the static per-type table. Collection and model changes
 * arrive through weak-event listeners and are handled in ReceiveWeakEventCore.
 * SuspendChangeTracking holds back dirty marking while a counter is above zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.ViewModel;
using System.ComponentModel;
using System.Collections.Specialized;
using Solbetia.Foundation.WPF.Core;

using System.ComponentModel.Composition;

namespace Solbetia.Foundation.WPF.Core.Composite 
{

    /// <summary>
    /// Transient fields are marked NonSerialized and rebuilt in OnDeserialized; the model and the
    /// tracking flags are serialized with the object.
    /// </summary>
    [Serializable]
    public abstract class ViewModelBase : NotificationObject, IWeakEventListener, IDataErrorInfo, ICloneSerializeCallback 
    {

        /// <summary>
        /// 	When deserializing the object, we should not recreate service resolver and undo manager, so they 
        /// 	should be marked with [NonSerialized]. However, when obtaining service resolver instance from
        /// 	ServiceResolver.Current, the object will have itself attached ready to be serialized. 
        /// 	So, to let object know that we don't want to serialize service resolver, the [SerializeByRef]
        /// 	attribute is being applied.
        /// </summary>
        [NonSerialized]
        [Import]
        [SerializeByRef]
        private IServiceResolver _serviceResolver;
        /// <summary>
        /// Read by IsInUITransaction to decide whether changes are recorded; after deserialization
        /// it is fetched again from ServiceResolver.Current when still null.
        /// </summary>
        [NonSerialized]
        [Import]
        [SerializeByRef]
        private IUndoRedoManager _undoEngine;
        /// <summary>
        /// Mirrors whether _errors held any entry after the last ValidateProperty call.
        /// </summary>
        [NonSerialized]
        private bool _hasError;
        [NonSerialized]
        private bool _isDirty;
        /// <summary>
        /// Created lazily by the Commands getter, so it stays null after deserialization until
        /// first access.
        /// </summary>
        [NonSerialized]
        private IDictionary<string, IDelegateCommandWrapper> _commands;
        /// <summary>
        /// Re-entrancy guard: only the outermost RaisePropertyChanged call expands dependents,
        /// because BuildDependencyChain already collects them transitively.
        /// </summary>
        [NonSerialized]
        private bool _raisingDependentProperties;
        /// <summary>
        /// Number of open ChangeTrackingMonitor scopes; IsDirty writes are ignored while it is
        /// nonzero.
        /// </summary>
        [NonSerialized]
        private int _suspendChangeTrackingCounter;
        /// <summary>
        /// Shared by all instances, filled by CreatePropertyDependency and looked up with the exact
        /// runtime type, so a container registered for a base type is not found for a derived type.
        /// </summary>
        private static Dictionary<Type, IDependenciesContainer> _typeDependencies = new Dictionary<Type, IDependenciesContainer>();
        /// <summary>
        /// Field initializers do not run during deserialization, so OnDeserialized recreates this
        /// dictionary when it is null.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, string> _errors = new Dictionary<string, string>();
        /// <summary>
        /// Backing delegate for the custom PropertyChanging accessors; marking it NonSerialized
        /// keeps subscribers out of the serialized graph.
        /// </summary>
        [NonSerialized]
        private PropertyChangingCancelEventHandler _propertyChangingHandler;
        private bool _trackModelChanges;
        /// <summary>
        /// True only while a weak listener is actually registered on the model; it keeps
        /// AttachToModel and DetachFromModel from registering or removing twice.
        /// </summary>
        private bool _isTrackingModelChanges;
        private object _model;
        /// <summary>
        /// Set by the ICloneSerializeCallback suspend call; while set, OnDeserialized stops after
        /// reattaching and leaves initialization to the explicit OnDeserialized callback.
        /// </summary>
        private bool _isDeserializeSuspended;
        
        #region Model support

        /// <summary>
        /// Gets or sets a value indicating whether ViewModelBase should track
        /// the property changes on Model object and sync changes with itself.
        /// Default value is <see langword="false"/>.
        /// </summary>
        [AffectIsDirty(false)]
        protected bool TrackModelChanges 
        {
            get 
            {
                return _trackModelChanges;
            }
            set 
            {
                // Acts only on an actual change; turning tracking on attaches at once if a model
                // is already set, and turning it off removes the listener.
                if (_trackModelChanges != value)
                {
                    _trackModelChanges = value;
                    if (_trackModelChanges) 
                    {
                        AttachToModel();
                    }
                    else 
                    {
                        DetachFromModel();
                    }
                }
            }
        }

        /// <summary>
        /// Untyped model; ViewModelBase&lt;T&gt; hides it with a typed version.
        /// </summary>
        protected object Model { get { return _model; } }

        /// <summary>
        /// Initializes the view model with the model.
        /// </summary>
        /// <param name="model">The model.</param>
        public void InitializeModel(object model) 
        {
            // Reference comparison: passing the same instance again does nothing and does not call
            // OnModelInitialized.
            if (model != _model) 
            {
                var oldModel = _model;
                // Detaching must happen before _model is replaced, because DetachFromModel reads
                // _model to find the source to unregister from.
                DetachFromModel();
                _model = model;
                AttachToModel();
                // Hook for derived classes, called after the new model is attached; either
                // argument may be null.
                OnModelInitialized(oldModel, _model);
            }
        }

        protected virtual void OnModelInitialized(object oldModel, object newModel) 
        {
            
        }

        /// <summary>
        /// Attaches to model object.
        /// </summary>
        private void AttachToModel() 
        {
            // Makes the call idempotent and respects TrackModelChanges being off.
            if (_isTrackingModelChanges || !_trackModelChanges) 
            {
                return;
            }
            var ntp = _model as INotifyPropertyChanged;
            // A model that does not implement INotifyPropertyChanged leaves the flag false, so
            // nothing is attached.
            if (ntp != null) 
            {
                // An empty property name subscribes to changes of every model property; the weak
                // manager keeps the model from holding this view model alive.
                PropertyChangedEventManager.AddListener(ntp, this, string.Empty);
                _isTrackingModelChanges = true;
            }
        }

        /// <summary>
        /// Detaches from model object.
        /// </summary>
        private void DetachFromModel() 
        {
            // Nothing to remove when no listener was registered.
            if (!_isTrackingModelChanges) 
            {
                return;
            }
            var ntp = _model as INotifyPropertyChanged;
            if (ntp != null) 
            {
                PropertyChangedEventManager.RemoveListener(ntp, this, string.Empty);
                _isTrackingModelChanges = false;
            }
        }

        /// <summary>
        /// Gets view model property name by model property name.
        /// <remarks>To be enable model tracking, each view model property should be applied with ModelPropertyMapping attribute.</remarks>
        /// </summary>
        /// <param name="modelPropertyName">Name of the model property.</param>
        /// <returns></returns>
        private string GetViewModelPropertyName(string modelPropertyName) 
        {
            // Reflection runs on every model change: all public properties are scanned, including
            // inherited ModelPropertyMapping attributes.
            PropertyInfo[] pInfos = GetType().GetProperties();
            Dictionary<PropertyInfo, ModelPropertyMappingAttribute> pAttrs = new Dictionary<PropertyInfo, ModelPropertyMappingAttribute>();
            foreach (PropertyInfo info in pInfos) 
            {
                ModelPropertyMappingAttribute att = info.GetCustomAttributes(typeof(ModelPropertyMappingAttribute), true).FirstOrDefault() as ModelPropertyMappingAttribute;
                if (att != null) 
                {
                    pAttrs.Add(info, att);
                }
            }
            var query = from x in pAttrs where x.Value.ModelPropertyName == modelPropertyName select x.Key;
            // With no mapping the model name is returned unchanged; for example a model change of
            // Title is then raised as the view model's Title.
            if (query.Count() == 0) 
            {
                System.Diagnostics.Trace.TraceWarning(string.Format("No mapping was found for model property named '{0}'.", modelPropertyName));
                return modelPropertyName;
            }
            // Two view model properties mapped to the same model property make the lookup
            // ambiguous, so it throws; exactly one match returns that view model property's name.
            if (query.Count() > 1) 
            {
                throw new InvalidOperationException(string.Format("Mapping for model property '{0}' was defined more then once.", modelPropertyName));
            }
            else 
            {
                return query.First().Name;
            }
        }
        #endregion

        /// <summary>
        /// Custom accessors store handlers in the NonSerialized field; RaisePropertyChanging
        /// invokes them.
        /// </summary>
        public event PropertyChangingCancelEventHandler PropertyChanging
        {
            add
            {
                _propertyChangingHandler += value;
            }
            remove
            {
                _propertyChangingHandler -= value;
            }
        }

        internal int SuspendChangeTrackingCounter
        {
            get
            {
                return _suspendChangeTrackingCounter;
            }
            set
            {
                // Nested suspensions go 0→1→2→1→0, and all properties are raised only when the
                // last scope ends and the counter reaches zero.
                _suspendChangeTrackingCounter = value;
                if (_suspendChangeTrackingCounter == 0)
                {
                    RaiseAllProperties();
                }
            }
        }

        protected IServiceResolver ServiceResolver 
        {
            get 
            {
                return _serviceResolver;
            }
            set 
            {
                _serviceResolver = value;
            }
        }

        public IUndoRedoManager UndoRedoManager 
        {
            get 
            {
                return _undoEngine;
            }
            protected set
            {
                _undoEngine = value;
            }
        }

        /// <summary>
        /// True only when an undo manager is present and it has an open transaction; this gates
        /// undo recording in the setters and in collection handling.
        /// </summary>
        protected bool IsInUITransaction 
        {
            get 
            {
                if (UndoRedoManager == null) 
                {
                    return false;
                }
                return UndoRedoManager.CurrentTransaction != null;
            }
        }

        /// <summary>
        /// Entry point for Prism commands. If you want to register commands - use this dictionary.
        /// </summary>
        /// <value>The commands.</value>
        public IDictionary<string, IDelegateCommandWrapper> Commands 
        {
            get 
            {
                if (_commands == null) 
                {
                    _commands = new Dictionary<string, IDelegateCommandWrapper>();
                }
                return _commands;
            }
        }

        /// <summary>
        /// AffectIsDirty(false) keeps raising IsDirty from setting IsDirty again, which would
        /// otherwise recurse.
        /// </summary>
        [AffectIsDirty(false)]
        public bool IsDirty 
        {
            get 
            {
                return _isDirty;
            }
            protected set 
            {
                // While change tracking is suspended the write is dropped rather than deferred, so
                // IsDirty keeps its earlier value after the scope ends.
                if (_suspendChangeTrackingCounter == 0)
                {
                    // GetCurrentMethod yields set_IsDirty here, and GetPropertyName strips the
                    // prefix to IsDirty.
                    SetProperty(MethodBase.GetCurrentMethod(), ref _isDirty, value);
                }
            }
        }

        [AffectIsDirty(false)]
        public bool HasError 
        {
            get 
            {
                return _hasError;
            }
            protected set 
            {
                // SetProperty skips an unchanged value, so calling this after every validation
                // only notifies when the state flips.
                SetProperty(MethodBase.GetCurrentMethod(), ref _hasError, value);
            }
        }

        [AffectIsDirty(false)]
        public IEnumerable<string> Errors { get { return _errors.Values; } }

        ~ViewModelBase() 
        {
            // Removes the model listener when the object is finalized.
            DetachFromModel();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelBase"/> class.
        /// </summary>
        public ViewModelBase() 
        {
            // InitializeCore is virtual, so a derived override runs here before the derived
            // constructor body has run.
            InitializeCore(false);
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context) 
        {
            // Restores transient state first; the model listener is registered again by the lines
            // that follow.
            if (_errors == null) 
            {
                _errors = new Dictionary<string, string>();
            }
            // No listener survives deserialization, so the flag is cleared and the model is
            // attached again when tracking is wanted.
            _isTrackingModelChanges = false;
            AttachToModel();
            // With suspension active, the undo manager lookup and InitializeCore are left to
            // ICloneSerializeCallback.OnDeserialized.
            if (_isDeserializeSuspended) 
            {
                return;
            }
            if (_undoEngine == null) 
            {
                _undoEngine = Solbetia.Foundation.WPF.Core.Composite.ServiceResolver.Current.GetInstance<IUndoRedoManager>();
            }
            InitializeCore(true);
        }

        void ICloneSerializeCallback.SuspendDeserializationCallback() 
        {
            _isDeserializeSuspended = true;
        }

        void ICloneSerializeCallback.ResumeDeserializationCallback() 
        {
            _isDeserializeSuspended = false;
        }

        void ICloneSerializeCallback.OnDeserialized() 
        {
            // Reruns only InitializeCore; unlike the serialization callback, it does not look up
            // an undo manager.
            InitializeCore(true);
        }

        /// <summary>
        /// The base implementation only registers commands, so an override that skips base also
        /// skips RegisterCommands.
        /// </summary>
        protected virtual void InitializeCore(bool deserializing) 
        {
            RegisterCommands();
        }

        /// <summary>
        /// Sets the property value. (MethodBase is provided explicitly. Useful when using ReSharper 
        /// code templates. I know this is ugly but writing SetProperty(v => v.SomeProperty, value)
        /// makes code unreadable.)  
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="mi">The mi.</param>
        /// <param name="field">The field.</param>
        /// <param name="newValue">The new value.</param>
        protected void SetProperty<T>(MethodBase mi, ref T field, T newValue) 
        {
            if (mi == null) 
            {
                throw new ArgumentNullException("mi");
            }
            // The name is not checked for emptiness here; SetPropertyCore throws for an empty
            // name.
            string propertyName = GetPropertyName(mi);
            SetPropertyCore(propertyName, ref field, newValue);
        }

        /// <summary>
        /// Sets the property value. (Classic way of assigning a new value to 
        /// auto-generate property via template.)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="field">The field.</param>
        /// <param name="newValue">The new value.</param>
        /// <param name="propertyExpression">The property expression.</param>
        protected void SetProperty<T>(Expression<Func<T>> propertyExpression, ref T field, T newValue) 
        {
            if (propertyExpression == null) 
            {
                throw new ArgumentNullException("propertyExpression");
            }
            // The name is taken from the lambda by PropertyNameHelper, for example () => Title
            // gives Title.
            string propertyName = PropertyNameHelper.GetPropertyName(propertyExpression);
            SetPropertyCore(propertyName, ref field, newValue);
        }

        private void SetPropertyCore<T>(string propertyName, ref T field, T newValue) 
        {
            if (string.IsNullOrEmpty(propertyName)) 
            {
                throw new ArgumentException("propertyName");
            }

            // Equal values end the call with no events. When the field is null the comparison is
            // skipped, so null over null still runs the full changing and changed sequence.
            if (field != null && field.Equals(newValue))
            {
                return;
            }
            var args = new PropertyChangingCancelEventArgs(propertyName);
            // Handlers may set Cancel; a cancelled change leaves the field as it is, records no
            // undo action and raises no PropertyChanged.
            RaisePropertyChanging(args);
            if (!args.Cancel)
            {
                if (IsInUITransaction)
                {
                    // The undo action is recorded before assignment, so it captures the old field
                    // value alongside the new one.
                    UndoRedoManager.CurrentTransaction.AddUndoAction(new PropertyChangedUndoAction<T>(this, propertyName, field, newValue));
                }

                field = newValue;
                // Raised after the store, so listeners, dirty marking and dependents all see the
                // new value.
                RaisePropertyChanged(propertyName);
            }

        }

        /// <summary>
        /// Variant for values written through a delegate instead of a ref field; the caller
        /// supplies the current value for comparison and undo.
        /// </summary>
        protected void SetProperty<T>(MethodBase mi, T oldValue, T newValue, Action<T> setter) 
        {
            if (mi == null) 
            {
                throw new System.ArgumentNullException("mi");
            }
            string propertyName = GetPropertyName(mi);
            // This overload checks the name itself so the message can include the method name.
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentException("Unable to resolve the property name from the MethodBase. Method name is: " + mi.Name, "mi");
            }

            SetPropertyCore(propertyName, oldValue, newValue, setter);
        }

        protected void SetProperty<T>(Expression<Func<T>> propertyExpression, T oldValue, T newValue, Action<T> setter)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException("propertyExpression");
            }
            string propertyName = PropertyNameHelper.GetPropertyName(propertyExpression);
            SetPropertyCore(propertyName, oldValue, newValue, setter);
        }

        private void SetPropertyCore<T>(string propertyName, T oldValue, T newValue, Action<T> setter)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentException("propertyName");
            }
            if (setter == null)
            {
                throw new ArgumentException("setter");
            }

            // Same equality rule as the ref-field version, using the supplied old value.
            if (oldValue != null && oldValue.Equals(newValue))
            {
                return;
            }

            var args = new PropertyChangingCancelEventArgs(propertyName);
            RaisePropertyChanging(args);
            if (!args.Cancel)
            {
                if (IsInUITransaction)
                {
                    UndoRedoManager.CurrentTransaction.AddUndoAction(new PropertyChangedUndoAction<T>(this, propertyName, oldValue, newValue));
                }

                setter(newValue);
                RaisePropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Virtual so a derived class can observe or veto changes without subscribing to the event.
        /// </summary>
        protected virtual void RaisePropertyChanging(PropertyChangingCancelEventArgs propertyChangingArgs)
        {
            if (_propertyChangingHandler != null)
            {
                _propertyChangingHandler(this, propertyChangingArgs);
            }
        }

        private string GetPropertyName(MethodBase mi) 
        {
            string name = null;
            // set_Title becomes Title; any other method name is returned unchanged, and
            // RaisePropertyChanged then throws if no property has that name.
            if (mi.Name.StartsWith("set_")) 
            {
                name = mi.Name.Substring(4);
            }
            else 
            {
                name = mi.Name;
            }
            return name;
        }

        protected override void RaisePropertyChanged(string propertyName) 
        {
            // A null or empty name raises every public property through the base class, with no
            // dirty marking and no dependent expansion.
            if (string.IsNullOrEmpty(propertyName)) 
            {
                RaiseAllProperties();
                return;
            }

            PropertyInfo info = GetType().GetProperty(propertyName);
            if (info != null)
            {
                // A property without AffectIsDirty marks the object dirty; with the attribute,
                // only the first one's flag decides. For example, IsDirty and HasError carry false
                // and never mark it.
                var dirtyAffectingAttributes = info.GetCustomAttributes(typeof(AffectIsDirtyAttribute), true).Cast<AffectIsDirtyAttribute>().ToList();
                if (dirtyAffectingAttributes.Count > 0)
                {
                    if (dirtyAffectingAttributes[0].AffectIsDirty)
                    {
                        IsDirty = true;
                    }
                }
                else
                {
                    IsDirty = true;
                }

            }
            else 
            {
                // An unknown name throws before anything is raised.
                throw new ArgumentNullException(string.Format("Property {0} was not found on object of type {1}.", propertyName, GetType().Name));
            }

            base.RaisePropertyChanged(propertyName);

            // A nested call made for a dependent stops here, so dependents are raised once each
            // from the outermost call.
            if (_raisingDependentProperties)
            {
                return;
            }
            try
            {
                _raisingDependentProperties = true;
                
                List<string> props = new List<string>();
                // If C depends on B and B on A, a change of A collects [B, C]; the origin is
                // removed in case a cycle leads back to it.
                BuildDependencyChain(propertyName, props);
                props.Remove(propertyName);
                foreach (string prop in props)
                {
                    RaisePropertyChanged(prop);
                }
            }
            finally
            {
                // Reset in finally so an exception from one raise does not leave dependent
                // expansion off for good.
                _raisingDependentProperties = false;
            }
        }

        /// <summary>
        /// Uses the base raise directly, so IsDirty is not touched and dependents are not expanded;
        /// every public instance property is notified.
        /// </summary>
        private void RaiseAllProperties() 
        {
            foreach (var p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)) 
            {
                base.RaisePropertyChanged(p.Name);
            }  
        }

        /// <summary>
        /// Builds the dependency chain. Based on property - dependencies are collected
        /// to ensure that depeneded properties are known in advance.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="dependentProperties">The dependent properties.</param>
        private void BuildDependencyChain(string propertyName, IList<string> dependentProperties) 
        {
            IDependenciesContainer dependencies;
            // No container for the exact runtime type means no dependents.
            if (_typeDependencies.TryGetValue(GetType(), out dependencies)) 
            {
                foreach (var item in dependencies.Roots.Where(x => x.Dependencies.Contains(propertyName)))
                {
                    // The Contains check stops cycles and duplicates; the list grows depth-first.
                    if (!dependentProperties.Contains(item.Name))
                    {
                        dependentProperties.Add(item.Name);
                        BuildDependencyChain(item.Name, dependentProperties);
                    }
                }
            }
        }

        protected void ListenOnCollectionChanged(INotifyCollectionChanged collectionChanged)
        {
            // Weak registration; the events arrive in ReceiveWeakEventCore.
            CollectionChangedEventManager.AddListener(collectionChanged, this);
        }

        protected void StopListenOnCollectionChanged(INotifyCollectionChanged collectionChanged)
        {
            CollectionChangedEventManager.RemoveListener(collectionChanged, this);
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e) 
        {
            // The explicit interface member forwards to a virtual method so derived classes can
            // handle other managers.
            return ReceiveWeakEventCore(managerType, sender, e);
        }

        protected virtual bool ReceiveWeakEventCore(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(CollectionChangedEventManager))
            {
                // Any collection change marks the object dirty, unless change tracking is
                // suspended.
                IsDirty = true;
                if (IsInUITransaction)
                {
                    CreateCollectionChangedUndoAction(sender as System.Collections.IList, e as NotifyCollectionChangedEventArgs);

                }
                // Returning true tells the weak-event manager that the event was handled.
                return true;
            }
            else if (sender == _model && managerType == typeof(PropertyChangedEventManager)) 
            {
                // sync changes from model.
                var args = e as PropertyChangedEventArgs;
                // Throws if two view model properties map to this model property. An unmapped name
                // is raised as is.
                var propertyName = GetViewModelPropertyName(args.PropertyName);
                if (!string.IsNullOrEmpty(propertyName)) 
                {
                    // The base raise is used, so changes coming from the model do not mark the
                    // object dirty or expand dependents.
                    base.RaisePropertyChanged(propertyName);
                }
                return true;
            }
            // Events from other managers or senders are reported as not handled.
            return false; 
        }

        protected virtual void CreateCollectionChangedUndoAction(System.Collections.IList list, NotifyCollectionChangedEventArgs collectionChangeEventArgs)
        {
            // Each collection change becomes one undo action built from the event's items and
            // indices. Reset and any other action record nothing.
            switch (collectionChangeEventArgs.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    UndoRedoManager.CurrentTransaction.AddUndoAction(new ItemAddedUndoAction(list, collectionChangeEventArgs.NewItems, collectionChangeEventArgs.NewStartingIndex));
                    break;
                case NotifyCollectionChangedAction.Move:
                    // A move reuses NewItems with both the old and the new index so the action can
                    // move the items back.
                    UndoRedoManager.CurrentTransaction.AddUndoAction(new ItemMovedUndoAction(list, collectionChangeEventArgs.NewItems, collectionChangeEventArgs.OldStartingIndex, collectionChangeEventArgs.NewStartingIndex));
                    break;
                case NotifyCollectionChangedAction.Remove:
                    UndoRedoManager.CurrentTransaction.AddUndoAction(new ItemRemovedUndoAction(list, collectionChangeEventArgs.OldItems, collectionChangeEventArgs.OldStartingIndex));
                    break;
                case NotifyCollectionChangedAction.Replace:
                    UndoRedoManager.CurrentTransaction.AddUndoAction(new ItemReplacedUndoAction(list, collectionChangeEventArgs.OldItems, collectionChangeEventArgs.NewItems, collectionChangeEventArgs.NewStartingIndex));
                    break;
                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    break;
            }
        }

        string IDataErrorInfo.Error
        {
            // Object-level error text is always empty; errors are reported only per property.
            get { return string.Empty; }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                // Each query runs validation and updates the error dictionary, HasError and
                // Errors.
                return ValidateProperty(columnName);
            }
        }

        private string ValidateProperty(string propertyName)
        {
            var error = ValidatePropertyCore(propertyName);
            bool needsNotify = false;
            string previousError;
            // Notification is needed when the stored message differs, or when nothing was stored
            // and there is now an error. For example, a stored Required followed by an empty
            // result removes the entry and notifies.
            if (_errors.TryGetValue(propertyName, out previousError))
            {
                if (previousError != error)
                {
                    needsNotify = true;
                }
            }
            else if (!string.IsNullOrEmpty(error))
            {
                needsNotify = true;
            }

            // Only non-empty messages are kept, so the dictionary count equals the number of
            // invalid properties.
            if (!string.IsNullOrEmpty(error))
            {
                _errors[propertyName] = error;
            }
            else
            {
                _errors.Remove(propertyName);
            }

            if (_errors.Count > 0)
            {
                HasError = true;
            }
            else
            {
                HasError = false;
            }

            if (needsNotify)
            {
                // Errors carries AffectIsDirty(false), so this notification does not mark the
                // object dirty.
                RaisePropertyChanged("Errors");
            }

            return error;
        }

        protected virtual string ValidatePropertyCore(string propertyName)
        {
            // Default: no errors. A null or empty result counts as valid.
            return string.Empty;
        }

        protected static IDependenciesContainer<TViewModel> CreatePropertyDependency<TViewModel>() where TViewModel : ViewModelBase
        {
            IDependenciesContainer container = null;
            // Get-or-create keyed by TViewModel, so repeated calls return the same container and
            // registrations accumulate.
            if (!_typeDependencies.TryGetValue(typeof(TViewModel), out container))
            {
                container = new TypeDependenciesContainer<TViewModel>();
                _typeDependencies.Add(typeof(TViewModel), container);
            }
            // The cast relies on the stored container also implementing the generic interface.
            return container as IDependenciesContainer<TViewModel>;
        }

        /// <summary>
        /// Registers the commands.
        /// <example>
        /// public DelegateCommandWrapper AnalyzeCommand { get; set; }
        ///  
        /// protected override void RegisterCommands()
        /// {
        ///		var analyze = new DelegateCommandWrapper();
        /// 	analyze.ExecuteMethod = (obj) => DoAnalyze();
        /// 	analyze.CanExecuteMethod = (obj) => CanAanalyze;
        /// 
        /// 	Commands[Constants.AnalyzeCommandKey] = analyze;
        ///  
        /// 	this.AnalyzeCommand = analyze;
        /// }
        /// </example>
        /// </summary>
        protected virtual void RegisterCommands()
        {

        }
        
        #region Support for cancelable update
        public IDisposable SuspendChangeTracking()
        {
            // Dispose the returned object, for example in a using block, to end the suspension;
            // each monitor adds one to the counter.
            return new ChangeTrackingMonitor(this);
        }

        #endregion

        #region Dialog support
        public void CloseDialog(bool result)
        {
            // Does nothing without a resolver; otherwise IDialogService is resolved on every call.
            if (_serviceResolver != null)
            {
                _serviceResolver.GetInstance<IDialogService>().CloseDialog(this, result);
            }
        }
        #endregion
    }

    /// <summary>
    /// Scope object: increments the view model's counter on construction and decrements it on
    /// Dispose, after which it drops its reference.
    /// </summary>
    class ChangeTrackingMonitor : IDisposable
    {
        ViewModelBase _viewModel;

        public ChangeTrackingMonitor(ViewModelBase viewModel)
        {
            _viewModel = viewModel;
            _viewModel.SuspendChangeTrackingCounter++;
        }

        #region IDisposable Members

        public void Dispose()
        {
            _viewModel.SuspendChangeTrackingCounter--;
            _viewModel = null;
        }

        #endregion
    }

    /// <summary>
    /// Generic version of view model base class. 
    /// Discriminate generic capability.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class ViewModelBase<T> : ViewModelBase where T : class 
    {
        protected new T Model 
        {
            get 
            {
                // The as cast yields null when the stored model is not a T.
                return base.Model as T;
            }
        }

        /// <summary>
        /// Initializes the view model with the specified model object.
        /// </summary>
        /// <param name="model">The model.</param>
        public new void InitializeModel(T model) 
        {
            // Hides rather than overrides: a call through a ViewModelBase reference reaches the
            // untyped InitializeModel.
            base.InitializeModel(model);
        }
    }
}
