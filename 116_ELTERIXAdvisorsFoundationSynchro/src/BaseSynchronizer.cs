/*
 * Abstract base that loads model objects from a synchronizable source and writes model changes
 * back to it. GetObjects clears the shared collection and calls the abstract loaders chosen by
 * BaseObjectType. HandleSynchronizableObject turns each source object into a BaseObject through
 * the factory and marks it dirty. Parent objects are recorded both in the collection and in a
 * dictionary that maps each model object to its source. UpdateObjects uses that dictionary to
 * update or create source objects and, on request, to delete unlisted ones. Events fire only when
 * the source object is a DeviceAdapter, and they use the BaseObject as sender.
 */
using ELTERIX.Advisors.Foundation.Model;
using ELTERIX.Advisors.Foundation.Synchronizer.Factory;
using ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject;
using ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter;
using ELTERIX.Advisors.Foundation.Synchronizer.SynchronizationEventArgs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ELTERIX.Advisors.Foundation.Synchronizer
{
	/// <summary>
	/// This class exposes methods for getting <see cref="BaseObject"/> and updating the device
	/// </summary>
	public abstract class BaseSynchronizer : ISynchronizer
	{

        #region  BaseObjectTypes - Enum
        /// <summary>
        /// GetObjects matches exact values, so a combination not listed in its switch loads
        /// nothing; for example Piggys | Drawing (1 | 4 = 5) matches no case.
        /// </summary>
        [Flags]
        public enum BaseObjectTypes
        {
            Piggys = 1 << 0,
            SiteAndSKUs = 1 << 1,
            Drawing = 1 << 2,
            /// <summary>
            /// Equals 2 | 4 = 6, so ALL does not include Piggys.
            /// </summary>
            ALL = SiteAndSKUs | Drawing
        }
        #endregion

        #region Members

        /// <summary>
        /// Holds the constructor argument; the constructor does not set the AdvisorSource property
        /// from it.
        /// </summary>
        protected ISynchronizable _source;
        /// <summary>
        /// Never assigned in this class; FindDrawingAccordingToFullPath returns null while it is
        /// null.
        /// </summary>
        protected BaseObjectCollection<Drawing> _drawings;
        /// <summary>
        /// Keyed by BaseObject, so lookups depend on BaseObject's equality. GetObjects does not
        /// clear it, so entries persist across loads; only DeleteBaseObjects removes them.
        /// </summary>
        protected Dictionary<BaseObject, ISynchronizable> _dictionary;
        /// <summary>
        /// Cleared at the start of every GetObjects call and returned from it, so each call hands
        /// back the same instance with the previous results gone.
        /// </summary>
        protected BaseObjectCollection<BaseObject> _baseObjectCollection;
        private BaseObjectFactory _baseObjectFacotry;

        #endregion

        #region ISynchronizer Members

        /// <summary>
        /// Set to ALL by the constructor; selects which loaders GetObjects runs.
        /// </summary>
        public BaseObjectTypes BaseObjectType { get; set; }

        public ISynchronizable AdvisorSource { get; set; }
        #endregion

        #region Events

        /// <summary>
        /// Relayed from the factory with this synchronizer substituted as sender.
        /// </summary>
        public event EventHandler<IdentifySynchronizableTypeEventArgs> IdentifySynchronizableObject;
        /// <summary>
        /// Like the other three events below, this one is raised with the BaseObject as sender and
        /// only for DeviceAdapter sources.
        /// </summary>
        public event EventHandler<DeleteSynchronizableObjectEventArgs> OnDeleteSynchronizableObject;
        public event EventHandler<UpdateSynchronizableObjectEventArgs> OnUpdateSynchronizableObject;
        public event EventHandler<InsertSynchronizableObjectEventArgs> OnInsertSynchronizableObject;
        public event EventHandler<UploadSynchronizableObjectEventArgs> OnUploadSynchronizableObject;

        #endregion

        #region Constructor

        /// <summary>
        /// The factory is created last, after the dictionary and collection exist.
        /// </summary>
        public BaseSynchronizer(ISynchronizable source)
        {
            _source = source;
            BaseObjectType = BaseObjectTypes.ALL;
            _dictionary = new Dictionary<BaseObject, ISynchronizable>();
            _baseObjectCollection = new BaseObjectCollection<BaseObject>();
            InitializeBaseObjectFactory();
        }

        #endregion

        #region Private

        private void InitializeBaseObjectFactory()
        {
            _baseObjectFacotry = new BaseObjectFactory();
            _baseObjectFacotry.IdentifySynchronizableObjectType += _baseObjectFacotry_IdentifySynchronizableObjectType;
        }

        private void _baseObjectFacotry_IdentifySynchronizableObjectType(Object sender, IdentifySynchronizableTypeEventArgs e)
        {
            if (IdentifySynchronizableObject != null)
            {
                // Passes the factory's event args through unchanged.
                IdentifySynchronizableObject(this, e);
            }
        }

        #endregion

        #region Abstract Methods

        protected abstract void GetSites();
        protected abstract void GetSKUs();
        /// <summary>
        /// An empty name disables the type filter applied in HandleSynchronizableObject.
        /// </summary>
        protected abstract void GetPiggybacks(String piggyTypeName = "");
        public abstract BaseObjectCollection<Drawing> GetDrawings();
        protected abstract void UpdateObjectInfo(BaseObject baseObject, ISynchronizable synchronizableObject);
        /// <summary>
        /// A null return means no mapping is recorded for the object.
        /// </summary>
        protected abstract ISynchronizable AddNewBaseObjectInfo(BaseObject baseObject, ISynchronizable parentSynchronizableObject = null);
        protected abstract void DeleteSynhcronizableObject(ISynchronizable synchronizableObject);
        #endregion

        #region Methods
        /// <summary>
        /// Returns the factory result even when the piggy filter rejects it. For example, with
        /// piggyTypeName "X" and an object whose type is named "Y", the object comes back neither
        /// dirty nor initialized nor recorded. Non-parent objects are initialized but added to
        /// neither the collection nor the dictionary.
        /// </summary>
        protected BaseObject HandleSynchronizableObject(ISynchronizable synchronizableObject, Boolean isParentSynchronizableObject = true, string piggyTypeName = "")
        {
            var baseObject = _baseObjectFacotry.HandleSynchronizableObject(synchronizableObject, isParentSynchronizableObject);
            if (baseObject != null && IsValidPiggyName(piggyTypeName, baseObject))
            {
                InitializeCreatedBaseObject(baseObject, synchronizableObject);
                if (isParentSynchronizableObject)
                {
                    AddBaseObjectToDictionary(baseObject, synchronizableObject);
                }
            }
            return baseObject;
        }

        private bool IsValidPiggyName(string piggyTypeName, BaseObject baseObject)
        {
            // Compares against the runtime type's simple name, without namespace and
            // case-sensitively.
            return String.IsNullOrEmpty(piggyTypeName) || piggyTypeName == baseObject.GetType().Name;
        }

        private void InitializeCreatedBaseObject(BaseObject baseObject, ISynchronizable synchronizableObject)
        {
            // Set before the subclass hook runs, so a freshly loaded object is written back by the
            // next UpdateObjects unless something clears the flag.
            baseObject.IsDirty = true;
            InitializeBaseObjectProperties(baseObject, synchronizableObject);
        }

        private void AddBaseObjectToDictionary(BaseObject baseObject, ISynchronizable synchronizableObject)
        {
            if (baseObject != null)
            {
                // Added to the collection whether or not the mapping already exists. The upload
                // event fires only when the mapping is new.
                _baseObjectCollection.Add(baseObject);
                if (!_dictionary.ContainsKey(baseObject))
                {
                    _dictionary.Add(baseObject, synchronizableObject);
                    RaiseOnUploadedEvent(synchronizableObject, baseObject);
                }
            }
        }

        /// <summary>
        /// Empty hook for subclasses, called after IsDirty has been set.
        /// </summary>
        protected virtual void InitializeBaseObjectProperties(BaseObject baseObject, ISynchronizable synchronizableObject)
        { }

        #endregion

        #region ISynchronizer Members

        public BaseObjectCollection<BaseObject> GetObjects(String piggyTypeName = "")
        {
            _baseObjectCollection.Clear();
            switch (BaseObjectType)
            {
                // SKUs load before sites here, while ALL loads sites first.
                case BaseObjectTypes.SiteAndSKUs:
                    GetSKUs();
                    GetSites();
                    break;
                case BaseObjectTypes.Drawing:
                    // The returned collection is discarded; any results must reach
                    // _baseObjectCollection through the subclass.
                    GetDrawings();
                    break;
                case BaseObjectTypes.Piggys:
                    GetPiggybacks(piggyTypeName);
                    break;
                case BaseObjectTypes.ALL:
                    GetSites();
                    GetDrawings();
                    GetSKUs();
                    break;
            }
            return _baseObjectCollection;
        }

        /// <summary>
        /// Returns true in every case; a null list does nothing.
        /// </summary>
        public bool UpdateObjects(BaseObjectCollection<BaseObject> baseObjectsToUpdate, bool isIncludeAllBaseObjects = false)
        {
            if (baseObjectsToUpdate != null && _dictionary != null)
            {
                foreach (var baseObject in baseObjectsToUpdate)
                {
                    UpdateBaseObject(baseObject);
                }
                // The deletion pass removes every mapped object absent from the list, whether or
                // not it was dirty.
                if (isIncludeAllBaseObjects)
                {
                    DeleteBaseObjects(baseObjectsToUpdate);
                }
            }
            return true;
        }
        #endregion

        #region Protected

        /// <summary>
        /// Linear search with an exact, case-sensitive string comparison; the first match wins.
        /// </summary>
        protected Drawing FindDrawingAccordingToFullPath(String drawingFullPath)
        {
            if (_drawings != null)
            {
                foreach (Drawing drawing in _drawings)
                {
                    if (drawing.DrawingFullPath == drawingFullPath)
                    {
                        return drawing;
                    }
                }
            }
            return null;
        }

        protected void UpdateBaseObject(BaseObject baseObject)
        {
            // Objects that are not dirty are skipped entirely.
            if (baseObject != null && baseObject.IsDirty)
            {
                ISynchronizable synchronizableObject = null;
                if (_dictionary.TryGetValue(baseObject, out synchronizableObject) && synchronizableObject != null)
                {
                    if (_dictionary.ContainsKey(baseObject))
                    {
                        UpdateObjectInfo(baseObject, synchronizableObject);
                    }
                }
                else
                {
                    // Reached when there is no mapping or the mapped value is null; the new source
                    // object is created without a parent.
                    AddNewObjectInfo(baseObject);
                }
                // Cleared even when AddNewBaseObjectInfo returned null, so a failed creation is
                // not retried on the next update.
                baseObject.IsDirty = false;
            }
        }

        private void AddNewObjectInfo(BaseObject baseObject)
        {
            var synchronizableObject = AddNewBaseObjectInfo(baseObject);
            // A null result or an existing key leaves the dictionary unchanged.
            if (synchronizableObject != null && !_dictionary.ContainsKey(baseObject))
            {
                _dictionary.Add(baseObject, synchronizableObject);
            }
        }

        private void DeleteBaseObjects(BaseObjectCollection<BaseObject> baseObjectsToUpdate)
        {
            var baseObjectCollection = _dictionary.Keys;
            if (baseObjectCollection != null)
            {
                // ToList snapshots the keys first, because removing from the dictionary while
                // enumerating its Keys would throw InvalidOperationException. Membership uses the
                // collection's Contains.
                var willDelete = baseObjectCollection.Where(key => ((baseObjectsToUpdate.Contains(key) == false) || (key == null))).ToList();
                if (willDelete != null)
                {
                    foreach (var baseObject in willDelete)
                    {
                        ISynchronizable handleSynhcronizableObject;
                        // Entries whose value is null are kept and raise no event.
                        if (_dictionary.TryGetValue(baseObject, out handleSynhcronizableObject) && handleSynhcronizableObject != null)
                        {
                            // Raised before the subclass deletes the source object and before the
                            // mapping is removed.
                            RaiseOnDeleteEvent(handleSynhcronizableObject, baseObject);
                            DeleteSynhcronizableObject(handleSynhcronizableObject);
                            _dictionary.Remove(baseObject);
                        }
                    }
                }
            }
        }

        protected void RaiseOnDeleteEvent(ISynchronizable synchronizableObject, BaseObject baseObject)
        {
            // Sources that are not DeviceAdapters skip the event silently.
            var deviceAdapter = synchronizableObject as DeviceAdapter;
            if (deviceAdapter == null)
            {
                return;
            }
            if (OnDeleteSynchronizableObject != null)
            {
                OnDeleteSynchronizableObject(baseObject, new DeleteSynchronizableObjectEventArgs(deviceAdapter.TheDevice, baseObject));
            }
        }

        protected void RaiseOnUpdateEvent(ISynchronizable synchronizableObject, BaseObject baseObject)
        {
            // Same DeviceAdapter gate as the delete event; this method is only called from outside
            // this class.
            var deviceAdapter = synchronizableObject as DeviceAdapter;
            if (deviceAdapter == null)
            {
                return;
            }
            if (OnUpdateSynchronizableObject != null)
            {
                OnUpdateSynchronizableObject(baseObject, new UpdateSynchronizableObjectEventArgs(deviceAdapter.TheDevice, baseObject));
            }
        }

        /// <summary>
        /// Takes the adapter already typed, so it relies on a null check instead of a cast.
        /// </summary>
        protected void RaiseOnInsertEvent(DeviceAdapter deviceAdapter, BaseObject baseObject)
        {
            if (deviceAdapter == null)
            {
                return;
            }
            if (OnInsertSynchronizableObject != null)
            {
                OnInsertSynchronizableObject(baseObject, new InsertSynchronizableObjectEventArgs(deviceAdapter.TheDevice, baseObject));
            }
        }

        /// <summary>
        /// Called from AddBaseObjectToDictionary only when a new mapping is added.
        /// </summary>
        protected void RaiseOnUploadedEvent(ISynchronizable synchronizableObject, BaseObject baseObject)
        {
            var deviceAdapter = synchronizableObject as DeviceAdapter;
            if (deviceAdapter == null)
            {
                return;
            }
            if (OnUploadSynchronizableObject != null)
            {
                OnUploadSynchronizableObject(baseObject, new UploadSynchronizableObjectEventArgs(deviceAdapter.TheDevice, baseObject));
            }
        }
        #endregion
    }
}
