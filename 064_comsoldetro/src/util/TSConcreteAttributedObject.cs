/*
 * Keeps named attributes in a table that is created only when first needed. Writes and most reads
 * go through getGuaranteedHashtable, which builds the table on demand. The list getters and
 * getNumberOfAttributes read the field directly and return null or zero without creating it. Keys
 * are interned through TSStringFactory on insert, while lookups pass the given string unchanged.
 * clone and copy each give the target its own table object, built from the source's.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;
using global::com.soldetro.common;

namespace com.soldetro.util
{
    [Implements(new string[] {"com.soldetro.util.TSAttributedObject"})]
    [global::System.Serializable]
    [SourceFile((string) null)]
    public class TSConcreteAttributedObject : TSObject, TSAttributedObject
    {
        private TSOrderedHashtable attributes;
        private const long serialVersionUID = 3351446081498486879L;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private TSOrderedHashtable getGuaranteedHashtable()
        {
            // Even read-only calls such as getAttributeValue or hasAttribute create an empty table
            // here.
            if (this.attributes == null)
                this.attributes = this.newHashtable();
            return this.attributes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override string getAttributeString()
        {
            // Writes each key and its value as a tab, "description = [key,value]" and a line end;
            // an empty table yields an empty string.
            java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer(128);
            java.util.Iterator iterator = this.getGuaranteedHashtable().keySet().iterator();
            while (iterator.hasNext())
            {
                object next = iterator.next();
                string str = java.lang.Object.instancehelper_toString(next);
                stringBuffer.append("\tdescription = [");
                stringBuffer.append(str);
                stringBuffer.append(',');
                // The value is looked up again by the key's string form.
                stringBuffer.append(this.getAttributeValue(str));
                stringBuffer.append(']');
                stringBuffer.append(TSSystem.eol);
            }
            return stringBuffer.toString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object getAttributeValue(string str)
        {
            return this.getGuaranteedHashtable().get(str);
        }

        // Factory hooks that let subclasses supply their own table type; clone uses the overload
        // that takes an existing table.
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual TSOrderedHashtable newHashtable()
        {
            return new TSOrderedHashtable();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual TSOrderedHashtable newHashtable(TSOrderedHashtable tsoh)
        {
            return new TSOrderedHashtable(tsoh);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSConcreteAttributedObject()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setAttribute(string str, object obj)
        {
            // The key is interned before insertion.
            this.getGuaranteedHashtable().put(TSStringFactory.getInstance().Intern(str), obj);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void applyAttributes(TSAttributedObject tsao)
        {
            // A null source, or a source whose getAttributeNames returns null because it has no
            // attributes, leaves this object untouched. Otherwise each source name is written with
            // its value, with keys interned as in setAttribute.
            if (tsao == null)
                return;
            TSOrderedHashtable guaranteedHashtable = this.getGuaranteedHashtable();
            TSStringFactory instance = TSStringFactory.getInstance();
            java.util.List attributeNames = tsao.getAttributeNames();
            if (attributeNames == null)
                return;
            java.util.Iterator iterator = attributeNames.iterator();
            while (iterator.hasNext())
            {
                // Names are cast to string, so every key in the source must be a string.
                string str = (string) iterator.next();
                guaranteedHashtable.put(instance.Intern(str), tsao.getAttributeValue(str));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object removeAttribute(string str)
        {
            return this.getGuaranteedHashtable().remove((object) str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool hasAttribute(string str)
        {
            return this.getGuaranteedHashtable().containsKey((object) str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void clear()
        {
            this.getGuaranteedHashtable().clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.List getAttributeValues()
        {
            // Returns null rather than an empty list when there are no attributes; unlike
            // getAttributes and getAttributeNames, this list is wrapped as unmodifiable.
            if (this.attributes != null && !this.attributes.isEmpty())
            {
                TSArrayList.InitializeStatics();
                return CollectionUtil.AsUnmodifiable(new TSArrayList(this.attributes.values()));
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.List getAttributes()
        {
            if (this.attributes != null && !this.attributes.isEmpty())
            {
                TSArrayList.InitializeStatics();
                return (java.util.List) new TSArrayList((java.util.Collection) this.attributes.entrySet());
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.List getAttributeNames()
        {
            if (this.attributes != null && !this.attributes.isEmpty())
            {
                TSArrayList.InitializeStatics();
                return (java.util.List) new TSArrayList((java.util.Collection) this.attributes.getKeyList());
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getNumberOfAttributes()
        {
            // Reads the field directly, so counting never creates a table.
            if (this.attributes == null)
                return 0;
            return this.attributes.size();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            string name = this.getClass().getName();
            string attributeString = this.getAttributeString();
            // Initial capacity is sized from the class name, the attribute text and the line ends.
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object clone()
        {
            // base.clone copies fields, so the copy would hold this same table object; a new table
            // is built from this one instead.
            TSConcreteAttributedObject attributedObject = (TSConcreteAttributedObject) base.clone();
            if (this.attributes != null)
                attributedObject.attributes = this.newHashtable(this.attributes);
            return attributedObject;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void copy(object obj, bool shallow)
        {
            base.copy(obj, shallow);
            // Shallow copies, sources of another type and sources whose class does not accept this
            // object all leave the attributes untouched.
            if (shallow || !(obj is TSConcreteAttributedObject) || !java.lang.Object.instancehelper_getClass(obj).isInstance(this))
                return;
            TSConcreteAttributedObject concreteAttributedObject = (TSConcreteAttributedObject) obj;
            // The old table is dropped first, so if the source has no table this object ends with
            // none.
            if (this.attributes != null)
                this.attributes = null;
            if (concreteAttributedObject.attributes == null)
                return;
            this.attributes = new TSOrderedHashtable(concreteAttributedObject.attributes);
        }

        [HideFromJava]
        public static implicit operator java.io.Serializable(TSConcreteAttributedObject t)
        {
            java.io.Serializable serializable;
            serializable.__n419d09ce27d40ccf8a2fb2a7 = t;
            return serializable;
        }

        [HideFromJava]
        public static implicit operator java.lang.Cloneable(TSConcreteAttributedObject t)
        {
            java.lang.Cloneable cloneable;
            cloneable.__n419d09ce27d40ccf8a2fb2a7 = t;
            return cloneable;
        }

        [HideFromJava]
        protected TSConcreteAttributedObject(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }
}
