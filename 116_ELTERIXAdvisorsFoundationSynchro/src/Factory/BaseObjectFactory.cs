/*
 * Turns an ISynchronizable into a BaseObject instance. The object names an assembly path and a
 * type; if the path is non-empty and the type is anything but plain BaseObject, that type is
 * instantiated by reflection. Otherwise subscribers to IdentifySynchronizableObjectType may supply
 * a type, and without one the result is null. Any failure while creating an instance is rethrown
 * as a FoundationException.
 */
using ELTERIX.Advisors.Foundation.Model;
using ELTERIX.Advisors.Foundation.Synchronizer.FoundationExceptions;
using ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject;
using ELTERIX.Advisors.Foundation.Synchronizer.SynchronizationEventArgs;
using ELTERIX.Advisors.Foundation.Synchronizer.Utils.BaseObjectUtils;
using System;

namespace ELTERIX.Advisors.Foundation.Synchronizer.Factory
{
    /// <summary>
    /// Base Factory for Creating Objects.
    /// </summary>
    internal class BaseObjectFactory
    {
        public event EventHandler<IdentifySynchronizableTypeEventArgs> IdentifySynchronizableObjectType;

        public BaseObjectFactory() { }

        internal BaseObject HandleSynchronizableObject(ISynchronizable synchronizableObject, bool isParentSynchronizableObject = true)
        {
            if (synchronizableObject == null)
            {
                throw new ArgumentNullException();
            }

            BaseObject baseObject = null;

            var synchroizableObjectAssemblyPath = synchronizableObject.GetBaseObjectAssemblyPath();
            var synchroizableObjectType = synchronizableObject.GetBaseObjectType(synchroizableObjectAssemblyPath);

            // An empty path or a type that is exactly BaseObject takes the event route. A null
            // type with a non-empty path still goes to CreateBaseObject, where it ends in a
            // FoundationException.
            if (!String.IsNullOrEmpty(synchroizableObjectAssemblyPath) && synchroizableObjectType != typeof(BaseObject))
            {
                baseObject = CreateBaseObject(synchroizableObjectType);
            }
            else
            {
                var unKnowType = GetUnknownType(synchronizableObject, isParentSynchronizableObject);

                if (unKnowType != null)
                {
                    baseObject = CreateBaseObject(unKnowType);
                }
            }

            return baseObject;
        }

        // Create a new BaseObject or derived. Needs a default (CTOR).
        private BaseObject CreateBaseObject(Type baseObjectType)
        {
            try
            {
                // Loads the type's assembly from its file location before the constructor check
                // and instantiation.
                System.Reflection.Assembly.LoadFrom(baseObjectType.Assembly.Location);

                if (!BaseObjectSynchronizerUtils.HasDefaultConstructor(baseObjectType))
                {
                    // This is caught just below and wrapped again, so callers get the generic
                    // message with this one as its inner exception.
                    throw new FoundationException($"CreateBaseObject, {baseObjectType.Name} type has no public default constructor");
                }

                var baseObject = Activator.CreateInstance(baseObjectType);

                // Yields null, not an exception, when the created type does not derive from
                // BaseObject.
                return baseObject as BaseObject;
            }
            catch (Exception ex)
            {
                throw new FoundationException($"CreateBaseObject, failed to Create BaseObject", ex); ;
            }
        }

        private Type GetUnknownType(ISynchronizable synchronizableObject, bool isParentSynchronizableObject = true)
        {
            // With no subscribers there is no way to name a type, so null is returned.
            if (IdentifySynchronizableObjectType != null)
            {
                var identifySynchronizableObjectTypeArgs = new IdentifySynchronizableTypeEventArgs(synchronizableObject, isParentSynchronizableObject);

                IdentifySynchronizableObjectType(this, identifySynchronizableObjectTypeArgs);

                // A handler that sets Cancel makes the result null; a handler that never sets
                // BaseObjectType also gives null.
                if (identifySynchronizableObjectTypeArgs != null && !identifySynchronizableObjectTypeArgs.Cancel)
                {
                    return identifySynchronizableObjectTypeArgs.BaseObjectType;
                }
            }

            return null;
        }
    }
}
