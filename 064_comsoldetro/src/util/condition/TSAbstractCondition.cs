/*
 * Base for conditions tested against an object within a TSContext. The two-argument isSatisfied
 * fetches the evaluator manager stored in the context under "EVALUATOR" and hands it to the
 * abstract three-argument form that subclasses implement. Serialization goes through the IKVM
 * helper, and subclasses chain their serialization constructors to this one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using ikvm.lang;
using ikvm.runtime;
using java.io;
using java.util;
using com.soldetro.util.condition;
using com.soldetro.util.evaluator;

namespace com.soldetro.util.condition {
[System.Serializable]
[IKVM.Attributes.SourceFile(null)]
[IKVM.Attributes.Implements(new string[] {
    "com.soldetro.util.condition.TSCondition"})]
public abstract class TSAbstractCondition : java.lang.Object, java.io.Serializable.__Interface, TSCondition, ISerializable {
    private const long serialVersionUID = -7484360330697295427L;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSAbstractCondition() {
    }

    [HideFromReflection]
    public abstract bool isSatisfied(TSEvaluatorManagerInterface tsemi, object obj, TSContext tsc);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual bool isSatisfied(object obj, TSContext tsc) {
        TSEvaluatorManagerInterface evaluatorManager = default(TSEvaluatorManagerInterface);
        // tsc must be non-null. The value stored under "EVALUATOR" must be an evaluator manager or
        // the cast fails.
        evaluatorManager = (TSEvaluatorManagerInterface) tsc.@get("EVALUATOR");
        // A missing entry is reported as TSRuntimeException instead of being passed on as null.
        if (evaluatorManager == null) {
            string message = "An evaluator manager must exist within the input context object.";
            throw new TSRuntimeException(message);
        }
        return this.isSatisfied(evaluatorManager, obj, tsc);
    }

    [SecurityCritical]
    [HideFromJava]
    protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
        // Writes the fields through the IKVM helper. The protected constructor below restores them
        // with readObject.
        global::ikvm.@internal.Serialization.writeObject((object) this, info);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
        GetObjectData(info, context);
    }

    [HideFromJava]
    protected TSAbstractCondition(SerializationInfo info, StreamingContext context) {
        global::ikvm.@internal.Serialization.readObject((object) this, info);
    }
}
}
