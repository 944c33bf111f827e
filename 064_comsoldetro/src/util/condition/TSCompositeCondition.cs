/*
 * Base for conditions built from an ordered list of child conditions held in the protected
 * conditions field, which subclasses iterate to evaluate. The default constructor creates that
 * list with initial capacity 3. Children can be appended, inserted at an index or removed, and
 * getConditions returns the result of CollectionUtil.AsUnmodifiable instead of the list itself.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.lang;
using ikvm.runtime;
using java.io;
using java.util;
using com.soldetro.common;
using com.soldetro.util.condition;

namespace com.soldetro.util.condition {
[System.Serializable]
[IKVM.Attributes.SourceFile(null)]
public abstract class TSCompositeCondition : TSAbstractCondition {
    private const long serialVersionUID = -1690057724553684665L;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSCompositeCondition() {
        this.conditions = new TSArrayList(3);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual List getConditions() {
        return CollectionUtil.AsUnmodifiable(this.conditions);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void addCondition(TSCondition tsc) {
        this.conditions.add(tsc);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void addCondition(int i, TSCondition tsc) {
        // i follows List.add(int, Object): an index outside 0 to size fails in the list.
        this.conditions.add(i, tsc);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual int removeCondition(TSCondition tsc) {
        // Returns the child's former index, or -1 if it was absent. remove(Object) drops the first
        // equal entry, which is the same one indexOf found.
        int index = this.conditions.indexOf(tsc);
        if (index >= 0) {
            this.conditions.remove((object) tsc);
        }
        return index;
    }

    [HideFromJava]
    protected TSCompositeCondition(SerializationInfo info, StreamingContext context) : base(info, context) {
    }

    protected internal List conditions;
}
}
