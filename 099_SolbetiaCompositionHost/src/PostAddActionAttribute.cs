/*
 * Attaches an action type to a collection property; ModelCollectionBase creates one instance per
 * attribute and runs it after each Add, and several may be stacked. The constructor requires a
 * non-null, public type.
 */
using System;

using Solbetia.CompositionHost.Actions;

namespace Solbetia.CompositionHost
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple=true, Inherited=false)]
    public class PostAddActionAttribute : Attribute
    {
        private Type _actionType;

        public Type ActionType
        {
            get { return _actionType; }
        }

        public PostAddActionAttribute(Type actionType)
        {
            if (actionType == null)
            {
                throw new ArgumentNullException("actionType");
            }

            // The interface is matched by its simple name through GetInterface.
            if (actionType.GetInterface(typeof(IPostAddAction).Name) == null)
            {
                throw new ArgumentException(string.Format("Type {0} must implement the IPostAction interface.", actionType.Name));
            }

            if (!actionType.IsPublic)
            {
                throw new ArgumentException(string.Format("Type {0} must be public.", actionType.Name));
            }

            _actionType = actionType;
        }
    }
}
