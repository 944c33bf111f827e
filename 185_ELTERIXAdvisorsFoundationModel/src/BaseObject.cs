/*
 * Defines the abstract root of the model, a set of property attributes that tag members with a
 * name and an update flag, and a typed collection that can build and store a new member in one
 * call. Each object gets a fresh Guid when it is built. Each object also reports its runtime type
 * and assembly location through abstract properties that derived types mark with the matching
 * attributes.
 */
using System;


namespace ELTERIX.Advisors.Foundation.Model
{
    public abstract class BaseObject
    {
        [BaseObjectType]
        public abstract Type BaseObjectType { get; }

        [BaseObjectAssemblyPath]
        public abstract string AssemblyPath { get; }


        public bool IsDirty { get; set; }
        [BaseObjectUniqueID()]
        public Guid ID { get; private set; }

        /// <summary>
        /// Because this constructor is internal, only types in this assembly can derive from
        /// BaseObject; the Guid is set here, and the private setter keeps it fixed afterwards.
        /// </summary>
        internal BaseObject()
        {
            ID = System.Guid.NewGuid();
        }
    }

    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class BaseObjectAttribute : System.Attribute
    {
        public string AttributeName { get; private set; }
        public bool IsToUpdate { get; set; }

        internal BaseObjectAttribute() { }
        /// <summary>
        /// This public constructor sets IsToUpdate to true, while the parameterless one leaves it
        /// false and AttributeName null until a subclass sets a name.
        /// </summary>
        public BaseObjectAttribute(string attrbiuteName)
        {
            AttributeName = attrbiuteName;
            IsToUpdate = true;
        }

        protected void SetAttributeName(string attributeName)
        {
            AttributeName = attributeName;
        }
    }

    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class BaseObjectTypeAttribute : BaseObjectAttribute
    {
        public BaseObjectTypeAttribute() : base()
        {
            IsToUpdate = false;
            SetAttributeName(".UNIQUE_BaseObjectType");
        }
    }

    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class BaseObjectAssemblyPathAttribute : BaseObjectAttribute
    {
        public BaseObjectAssemblyPathAttribute() : base()
        {
            IsToUpdate = false;
            SetAttributeName(".UNIQUE_BaseObjectAssemblyPath");
        }
    }

    public class BaseObjectUniqueIDAttribute : BaseObjectAttribute
    {
        internal BaseObjectUniqueIDAttribute() : base()
        {
            SetAttributeName(".UNIQUE_ID");
        }
    }

    public class BaseObjectCollection<T> : System.Collections.ObjectModel.Collection<T>
        where T: BaseObject 
    {
        /// <summary>
        /// Creates an instance a BaseObject and add it into the collection
        /// </summary>
        /// <typeparam name="C">BaseObject-derived type to instantiate</typeparam>
        /// <returns>The instance of the in-contructed BaseObject-derived</returns>
        public C Add<C>() where C : T
        {
            // C must have a public parameterless constructor; otherwise Activator throws and
            // nothing is added to the collection.
            C baseObj = Activator.CreateInstance<C>();
            this.Add(baseObj);
            return baseObj;
        }
    }
}
