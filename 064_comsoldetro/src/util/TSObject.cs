/*
 * Root type that gives its subclasses cloning, copying, a generic toString and .NET serialization.
 * clone delegates to the base object clone and turns a CloneNotSupportedException into an
 * InternalError with the same message. copy(obj) means a deep copy, copy(obj, false); the
 * two-argument copy does nothing here, and subclasses chain onto it. toString puts the class name
 * first and wraps the text from the subclass's getAttributeString in braces. Serialization in both
 * directions is handed to the ikvm serialization helper.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;

namespace com.soldetro.util
{
    [Implements(new string[] {"java.io.Serializable", "java.lang.Cloneable"})]
    [global::System.Serializable]
    [SourceFile((string) null)]
    public abstract class TSObject : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface, ISerializable
    {
        private const long serialVersionUID = 1L;

        // Supplies the body text that toString places between the braces.
        protected internal abstract string getAttributeString();

        // Base of every copy chain: subclasses call it first and then copy their own fields.
        public virtual void copy(object obj, bool b)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSObject()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object clone()
        {
            try
            {
                return base.clone();
            }
            catch (CloneNotSupportedException e)
            {
                string message = Throwable.instancehelper_getMessage(e);
                // As a result, callers of clone never receive a CloneNotSupportedException.
                throw new InternalError(message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void copy(object obj)
        {
            this.copy(obj, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            string name = this.getClass().getName();
            string attributeString = this.getAttributeString();
            StringBuilder stringBuilder = new StringBuilder(java.lang.String.instancehelper_length(name) + java.lang.String.instancehelper_length(attributeString) + java.lang.String.instancehelper_length(TSSystem.eol) * 2);
            stringBuilder.append(name);
            stringBuilder.append(TSSystem.eol);
            stringBuilder.append('{');
            stringBuilder.append(TSSystem.eol);
            stringBuilder.append(attributeString);
            stringBuilder.append(TSSystem.eol);
            stringBuilder.append('}');
            return stringBuilder.toString();
        }

        [HideFromJava]
        public static implicit operator java.io.Serializable(TSObject t)
        {
            java.io.Serializable serializable;
            serializable.__n419d09ce27d40ccf8a2fb2a7 = t;
            return serializable;
        }

        [HideFromJava]
        public static implicit operator java.lang.Cloneable(TSObject t)
        {
            java.lang.Cloneable cloneable;
            cloneable.__n419d09ce27d40ccf8a2fb2a7 = t;
            return cloneable;
        }

        [HideFromJava]
        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes this object's fields through the ikvm helper; the explicit interface
            // implementation below forwards here.
            Serialization.writeObject((object) this, info);
        }

        void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
        {
            this.GetObjectData(p0, p1);
        }

        [HideFromJava]
        protected TSObject(SerializationInfo info, StreamingContext context)
        {
            // Restores fields through the matching read helper; the serialization constructors of
            // subclasses only chain to this one.
            Serialization.readObject((object) this, info);
        }
    }
}
