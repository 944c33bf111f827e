/*
 * Holds a lazily created list of analysis extensions for a graph object and supports both Java and
 * .NET serialization. The list stays null until getAnalysisExtensions is first called. That call
 * creates an empty TSDList and returns the same list from then on, so callers add to it directly.
 * toString reports the count without creating the list. The serialization members hand the object
 * to the IKVM serialization helpers in both directions.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using com.soldetro.util;
using IKVM.Attributes;
using java.lang;
using java.util;
#nullable disable

#pragma warning disable 1591

namespace com.soldetro.graph
{
  [SourceFile(null)]
  [Implements(new string[] {"java.io.Serializable"})]
  [System.Serializable]
  public class PrinoVanObjectExtensions : Object, java.io.Serializable.__Interface, ISerializable
  {
    private List analysisExtensions;
    private const long SerialVersion = -7027153375766331696;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PrinoVanObjectExtensions()
    {
      // Starting at null defers allocating the list until someone asks for it.
      this.ResetExtensions();
    }

    private void ResetExtensions() => this.analysisExtensions = (List) null;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual List getAnalysisExtensions()
    {
      if (this.analysisExtensions == null)
        this.analysisExtensions = (List) new TSDList();
      return this.analysisExtensions;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string toString()
    {
      // A null list counts as zero. For example, a fresh object prints its class name followed by
      // "This object has 0 extensions."
      return new StringBuilder().append(this.getClass().getName()).append(" This object has ").append(this.analysisExtensions == null ? 0 : this.analysisExtensions.size()).append(" extensions.").toString();
    }

    [HideFromJava]
    public static implicit operator java.io.Serializable(PrinoVanObjectExtensions obj)
    {
      java.io.Serializable serializable;
      serializable.__n419d09ce27d40ccf8a2fb2a7 = obj;
      return serializable;
    }

    [HideFromJava]
    [SecurityCritical]
    protected virtual void GetObjectData(
      System.Runtime.Serialization.SerializationInfo obj,
      System.Runtime.Serialization.StreamingContext obj1)
    {
      ikvm.@internal.Serialization.writeObject((object) this, obj);
    }

    void ISerializable.GetObjectData(
      System.Runtime.Serialization.SerializationInfo obj,
      System.Runtime.Serialization.StreamingContext obj1)
    {
      this.GetObjectData(obj, obj1);
    }

    [HideFromJava]
    protected PrinoVanObjectExtensions(
      System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context)
    {
      // This constructor does not call ResetExtensions; the field's state comes only from
      // readObject.
      ikvm.@internal.Serialization.readObject((object) this, info);
    }
  }
}
