/*
 * Holds one function call for an evaluator: the function name, the argument array prepared by the
 * caller, the attributed object and the context, all set once in the constructor. Getters return
 * them as stored, toString prints the name or "Unknown", and .NET serialization is handed to
 * IKVM's Java serialization helpers in both directions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

using IKVM.Attributes;

namespace com.soldetro.util.evaluator
{
    [SourceFile(null)]
    [Serializable]
    [Implements(new string[] {"java.io.Serializable"})]
    public class TSEvaluatorData : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
    {
      private const long SerialVersion = 1L;

	  private string functionName;

	  private object[] arguments;

	  private TSAttributedObject attributedObject;

	  private TSContext context;

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public TSEvaluatorData(string str, object[] objarr, TSAttributedObject tsao, TSContext tsc)
      {
        this.functionName = str;
        // The array is stored and returned by reference without copying, so changes made through
        // getArguments are visible to every holder of this object.
        this.arguments = objarr;
        this.attributedObject = tsao;
        this.context = tsc;
      }

      public virtual object[] getArguments()
      {
        return this.arguments;
      }

      public virtual TSAttributedObject getAttributedObject()
      {
        return this.attributedObject;
      }

      public virtual string getFunctionName()
      {
        return this.functionName;
      }

      public virtual TSContext getContext()
      {
        return this.context;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public override string toString()
      {
        // A null name prints as "Unknown" rather than "null".
        if (this.getFunctionName() != null)
          return this.getFunctionName();
        return "Unknown";
      }

      [HideFromJava]
      [SecurityCritical]
      protected virtual void GetObjectData(SerializationInfo info, StreamingContext streamingContext)
      {
        // IKVM's helper writes the fields into the SerializationInfo using Java-style
        // serialization.
        ikvm.@internal.Serialization.writeObject((object) this, info);
      }

      void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
      {
		// The explicit interface method forwards to the protected virtual one, so subclasses can
		// override serialization.
		this.GetObjectData(p0, p1);
      }

      [HideFromJava]
      protected TSEvaluatorData(SerializationInfo info, StreamingContext streamingContext)
      {
        // Counterpart of GetObjectData that restores the fields from info.
        ikvm.@internal.Serialization.readObject((object) this, info);
      }
	}
}
