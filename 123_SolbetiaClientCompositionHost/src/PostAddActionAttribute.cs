/*
 * Marks a collection property with one or more action types to run after an item is added. The
 * constructor rejects action types that are null, do not implement IPostAddAction, or are not
 * public, so a bad declaration fails when the attribute is read.
 */
using System;
using NreAPI;
using System.ComponentModel.Composition;

namespace Solbetia.Client.CompositionHost
{
    #region ModelCollectionBase

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class PostAddActionAttribute : Attribute
    {
        #region Members

        private Type _actionType;
        #endregion

        #region Properties

        public Type ActionType
        {
            get
            {
                return _actionType;
            }
        }
        #endregion

        #region Constructors

        public PostAddActionAttribute(Type actionType)
            : base()
        {
            if (actionType == null)
            {
                throw new ArgumentNullException("actionType");
            }
            // The interface is matched by its simple name through GetInterface, not by type
            // identity.
            if (actionType.GetInterface(typeof(Actions.IPostAddAction).Name) == null)
            {
                String message = string.Format("Type {0} must implement the IPostAction interface.", actionType.Name);
                throw new ArgumentException(message);
            }
            if (!actionType.IsPublic)
            {
                String message = string.Format("Type {0} must be public.", actionType.Name);
                throw new ArgumentException(message);
            }
            _actionType = actionType;
        }
        #endregion
    }
    #endregion
}
