/*
 * Holds an ordered pair of drawing nodes plus an optional connector for each, with getters,
 * setters and a reference-based equality check. It is serializable both as a .NET ISerializable
 * and as a java.io.Serializable, with both routes handing the work to the IKVM serialization
 * helpers.
 */
using System;
using System.Runtime.Serialization;

namespace com.soldetro.drawing
{
    [Serializable]
    public class TSDNodePair : java.lang.Object, System.Runtime.Serialization.ISerializable, java.io.Serializable.__Interface
    {
        private TSDNode firstNode;

        private TSDNode secondNode;

        private TSConnector firstConnector;

        private TSConnector secondConnector;

        private const long serialVersionUID = 1L;

        public TSDNodePair()
        {
        }

        public virtual TSConnector getFirstConnector()
        {
            return firstConnector;
        }

        public virtual TSDNode getFirstNode()
        {
            return firstNode;
        }

        public virtual TSConnector getSecondConnector()
        {
            return secondConnector;
        }

        public virtual TSDNode getSecondNode()
        {
            return secondNode;
        }

        /// <summary>
        /// Compares by reference, not value, and order matters: (A, B) is not equal to (B, A), and
        /// pairs with the same nodes but different connectors differ. Returns false for null.
        /// </summary>
        public virtual bool isEqual(TSDNodePair tsdnp)
        {
            return tsdnp != null && firstNode == tsdnp.getFirstNode() && secondNode == tsdnp.getSecondNode() && firstConnector == tsdnp.getFirstConnector() && secondConnector == tsdnp.getSecondConnector();
        }

        public virtual void setFirstConnector(TSConnector tsc)
        {
            firstConnector = tsc;
        }

        public virtual void setFirstNode(TSDNode tsdn)
        {
            firstNode = tsdn;
        }

        public virtual void setSecondConnector(TSConnector tsc)
        {
            secondConnector = tsc;
        }

        public virtual void setSecondNode(TSDNode tsdn)
        {
            secondNode = tsdn;
        }

        public TSDNodePair(TSDNode tsdn1, TSDNode tsdn2)
        {
            firstNode = tsdn1;
            secondNode = tsdn2;
        }

        /// <summary>
        /// Copies only the two nodes, so the connectors of the new pair start out null. A null
        /// argument throws because tsdnp is dereferenced.
        /// </summary>
        public TSDNodePair(TSDNodePair tsdnp)
        {
            firstNode = tsdnp.getFirstNode();
            secondNode = tsdnp.getSecondNode();
        }

        /// <summary>
        /// Clears both nodes but leaves both connectors as they were.
        /// </summary>
        public virtual void init()
        {
            firstNode = null;
            secondNode = null;
        }

        /// <summary>
        /// Lets the pair be passed where a java.io.Serializable value is expected by storing it in
        /// that wrapper type's field.
        /// </summary>
        [IKVM.Attributes.HideFromJava]
        public static implicit operator java.io.Serializable(TSDNodePair pair)
        {
            java.io.Serializable serializable;
            serializable.__n419d09ce27d40ccf8a2fb2a7 = pair;
            return serializable;
        }

        [IKVM.Attributes.HideFromJava]
        [System.Security.SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo serializationInfo, StreamingContext streamingContext)
        {
            ikvm.@internal.Serialization.writeObject(this, serializationInfo);
        }

        /// <summary>
        /// Forwards to the protected virtual method so a subclass can override what gets written.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
        {
            GetObjectData(p0, p1);
        }

        /// <summary>
        /// Deserialization constructor: the fields are restored by readObject, not assigned here.
        /// </summary>
        [IKVM.Attributes.HideFromJava]
        protected TSDNodePair(SerializationInfo serializationInfo, StreamingContext streamingContext)
        {
            ikvm.@internal.Serialization.readObject(this, serializationInfo);
        }
    }
}
