/*
 * Treats a Device as a node in a physical tree and provides ways to navigate and edit it. It can
 * find one or many children by library name, grow or trim a child count, manage named relations,
 * and delete a node after a pre-delete hook runs. The extension methods wrap a Device or another
 * decorator's device and pass null through unchanged. Children come back as lazy sequences, so
 * each enumeration queries the device again. IsDeletable is derived from the ElterixIsFixed
 * property through the DeviceDecorator property helpers.
 */
using System.Collections.Generic;
using System.Linq;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public static class PiggybackExtensions
    {
        public static Piggyback AsPiggyback(this Device piggyback)
        {
            return piggyback == null ? null : new Piggyback(piggyback);
        }

        public static Piggyback AsPiggyback(this DeviceDecorator piggyback)
        {
            return piggyback == null ? null : new Piggyback(piggyback);
        }
    }

    public class Piggyback : DeviceDecorator
    {
        private const string IsFixedPropertyName = "ElterixIsFixed";

        public Piggyback(Device piggyback) : base(piggyback)
        {
        }

        public Piggyback(DeviceDecorator piggyback) : this(piggyback.TheDevice)
        {
        }

        protected bool IsChecked(string attributeName)
        {
            return GetAttributeValue(attributeName).IsChecked();
        }

        #region Base Methods

        public OptionClass OptionClass => TheDevice.Parent.AsOptionClass();

        /// <summary>
        /// Searches one level first and falls back to Find only when that returns null. Null is
        /// returned when neither search finds a match.
        /// </summary>
        protected Piggyback Child(string LibraryName)
        {
            
            var child = TheDevice.OneLevelFind(LibraryName);
            if (child == null)
              child = TheDevice.Find(LibraryName);

            return child?.AsPiggyback();
        }

        /// <summary>
        /// A null, empty or whitespace name matches every physical son; otherwise the name must
        /// match exactly.
        /// </summary>
        public IEnumerable<Piggyback> Children(string libraryName)
        {
            return TheDevice.GetPhysicalSons(true).Cast<Device>()
                .Where(device => string.IsNullOrWhiteSpace(libraryName) || device.Name == libraryName)
                .Select(device => device.AsPiggyback());
        }

        protected bool SetChildren(string libraryName, out IEnumerable<Piggyback> addedChildren, int numberOfChildren = 1)
        {
            return SetChildren(libraryName, out addedChildren, numberOfChildren, false);
        }

        /// <summary>
        /// Example: with numberOfChildren 3 and 1 existing child, 2 are attached and reported in
        /// addedChildren. With 5 existing and minimum false, the first 3 in son order are kept and
        /// the other 2 deleted; with minimum true all 5 stay. addedChildren stays null unless
        /// children were attached.
        /// </summary>
        private bool SetChildren(string libraryName, out IEnumerable<Piggyback> addedChildren, int numberOfChildren, bool minimum)
        {
            addedChildren = null;
            var currChildren = Children(libraryName);
            if (currChildren.Count() == numberOfChildren)
            {
                return true;
            }
            else if (currChildren.Count() < numberOfChildren)
            {
                return AddChildren(libraryName, out addedChildren, numberOfChildren - currChildren.Count());
            }
            else
            {
                if (minimum)
                {
                    return true;
                }

                var i = 0;
                foreach (Device device in TheDevice.GetPhysicalSons(true))
                {
                    if (device.Name == libraryName)
                    {
                        if (i < numberOfChildren)
                        {
                            ++i;
                        }
                        else
                        {
                            device.AsPiggyback().Delete();
                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// A count of zero succeeds without attaching anything, while a null or empty attach result
        /// is a failure. addedChildren is a lazy projection over the attach result.
        /// </summary>
        protected bool AddChildren(string libraryName, out IEnumerable<Piggyback> addedChildren, int numberOfChildrenToAdd = 1)
        {
            addedChildren = null;
            if (numberOfChildrenToAdd == 0)
            {
                return true;
            }

            var attCol = TheDevice.Attach(libraryName, numberOfChildrenToAdd);
            if (attCol == null || attCol.GetCount() < 1)
            {
                return false;
            }

            addedChildren = attCol.Cast<Device>().Select(device => device.AsPiggyback());
            return addedChildren != null && addedChildren.Count() > 0;
        }

        protected bool RemoveAllChildren(string libraryName)
        {
            foreach (var child in Children(libraryName))
            {
                child.Delete();
            }
            return true;
        }

        protected bool VerifyMinimumNumberOfChildren(string libraryName, out IEnumerable<Piggyback> addedChildren, int numberOfChildren = 1)
        {
            return SetChildren(libraryName, out addedChildren, numberOfChildren, true);
        }

        public Piggyback Parent => TheDevice.PhysicalParent.AsPiggyback();

        protected enum RelationDirection
        {
            Direct,
            Reverse
        }

        protected Piggyback GetRelatedPiggyback(string relationName, RelationDirection direction = RelationDirection.Direct)
        {
            return direction == RelationDirection.Direct ? TheDevice.RelatedDevice(relationName).AsPiggyback() : TheDevice.RelatedDeviceReverse(relationName).AsPiggyback();
        }

        /// <summary>
        /// Removing before adding replaces the relation instead of leaving two related devices
        /// under the same name.
        /// </summary>
        protected void SetRelatedPiggyback(string relationName, Piggyback relatedPiggyback)
        {
            RemoveRelatedPiggyback(relationName);
            AddRelatedPiggyback(relationName, relatedPiggyback);
        }

        protected void AddRelatedPiggyback(string relationName, Piggyback relatedPiggyback)
        {
            TheDevice.AddRelation(relationName, relatedPiggyback.TheDevice);
        }
        protected void RemoveRelatedPiggyback(string relationName)
        {
            TheDevice.RemoveRelation(relationName);
        }

        protected void DeleteRelatedPiggyback(string relationName)
        {
            GetRelatedPiggyback(relationName).Delete();
        }

        protected enum SetAction
        {
            NoChange,
            Changed,
            Set
        }

        /// <summary>
        /// A matching sender name wins before any comparison, so a change reported by the field
        /// itself yields Changed even when the values are equal. Otherwise, equal values give
        /// NoChange and different ones give Set.
        /// </summary>
        protected SetAction IsValueChanged<T>(string senderName, string fieldName, T currentValue, T newValue)
        {
            if (senderName == fieldName)
                return SetAction.Changed;

            if (currentValue.Equals(newValue))
                return SetAction.NoChange;

            return SetAction.Set;
        }

        #endregion

        /// <summary>
        /// Stored inverted in ElterixIsFixed, where 1 means fixed and 0 means deletable. A missing or
        /// unreadable property counts as deletable.
        /// </summary>
        public bool IsDeletable
        {
            get
            {
                bool fixedValue;
                if (!TryGetPropertyValue(IsFixedPropertyName, out fixedValue))
                {
                    fixedValue = false;
                }

                return !fixedValue;
            }
            // Writes 0 for deletable and 1 for fixed. It has no effect when the property is absent
            // or currently null, because SetPropertyValue checks HasProperty first.
            set
            {
                SetPropertyValue(IsFixedPropertyName, value ? 0 : 1);
            }
        }

        /// <summary>
        /// PreDeleteActions runs first so an override can still reach the device and its relations
        /// before Remove.
        /// </summary>
        public bool Delete()
        {
            PreDeleteActions();
            return TheDevice.Remove();
        }

        public virtual void PreDeleteActions()
        {
        }
    }
}
