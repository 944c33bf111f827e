/*
 * Extends java.util.LinkedList with ways to fill the list from object arrays and other
 * collections. Arrays are appended in order. Reassigning from an array overwrites elements in
 * place when the lengths match and otherwise clears and refills through the same append path. Bulk
 * adds from most collections go element by element instead of through the base method.
 * unmodifiableList hands out a read-only view of the same list.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using java.util;

namespace com.soldetro.common
{
    [global::IKVM.Attributes.SourceFile((string)null)]
    [Serializable]
    public class ObjectLinkedList : LinkedList, IObjectList, IDeque
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjectLinkedList()
        {
        }

        /// <summary>
        /// A list holding the elements of the given collection, in its iteration order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjectLinkedList(Collection c) : base(c)
        {
        }
        /// <summary>
        /// A null array adds nothing. Elements, including null entries, are appended in array
        /// order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AddArray(object[] objarr)
        {
            if (objarr != null)
            {
                int index = 0;
                while (index < objarr.Length)
                {
                    this.add(objarr[index]);
                    index++;
                }
            }
        }
        /// <summary>
        /// When the sizes match, each element is replaced through the iterator's set: [a,b,c] with
        /// {x,y,z} becomes [x,y,z] without adding or removing nodes. Otherwise the list is cleared
        /// and rebuilt. Unlike AddArray, a null array is dereferenced by objarr.Length before
        /// either branch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void assignFromArray(object[] objarr)
        {
            if (this.size() == objarr.Length)
            {
                int index = 0;
                ListIterator iterator = this.listIterator();
                while (iterator.hasNext())
                {
                    iterator.next();
                    iterator.set(objarr[index]);
                    index++;
                }
            }
            else
            {
                this.clear();
                this.AddArray(objarr);
            }
        }
        /// <summary>
        /// ArrayList and Vector go to LinkedList's own addAll. Other collections are appended one
        /// element at a time, by index for random-access lists and by iterator otherwise. Null or
        /// empty input returns false and leaves the list unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool addAll(Collection c)
        {
            if (c is java.util.ArrayList || c is Vector)
            {
                return base.addAll(c);
            }
            if (c != null)
            {
                int count = c.size();
                if (count > 0)
                {
                    if (c is RandomAccess && c is List)
                    {
                        List list = (List)c;
                        int index = 0;
                        while (index < count)
                        {
                            this.add(list.get(index));
                            index++;
                        }
                    }
                    else
                    {
                        Iterator iterator = c.iterator();
                        while (iterator.hasNext())
                        {
                            this.add(iterator.next());
                        }
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The view rejects changes made through it but reflects later changes made to this list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual List unmodifiableList()
        {
            return Collections.unmodifiableList(this);
        }
        /// <summary>
        /// Serialization constructor paired with [Serializable]; it passes the stored state to the
        /// base list.
        /// </summary>
        protected ObjectLinkedList(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        private const long serialVersionUID = 1L;
    }
}
