/*
 * Describes a graph change as a type code plus an old and a new object. Typed getters each return
 * a value only when both the type code and the object's runtime type fit, and null otherwise. Some
 * getters test bit masks, so several type codes qualify; others require one exact code. The old
 * and new sides can accept different codes, so for the same event a getter on one side may return
 * a value while its counterpart returns null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.util.events;
using IKVM.Attributes;
#nullable disable

#pragma warning disable 1591

namespace com.soldetro.graph.events
{
  [SourceFile(null)]
  [Serializable]
  public class PrinoVanChangeEventData : TSSingleEventData
  {
    private const long SerialVersion = 4953324463640243789;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void InitializeStatics()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PrinoVanChangeEventData(object source, object oldObject, object newObject)
      : base(source, oldObject, newObject)
    {
    }

    /// <summary>
    /// Masks 56 (bits 8|16|32) and 448 (bits 64|128|256) select the types that carry an old owner
    /// graph. The object must also be a PrinoVan, or the result is null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual PrinoVan getOldOwnerGraph()
    {
      if (((this.getType() & 56L) > 0L || (this.getType() & 448L) > 0L) && this.oldObject is PrinoVan)
        return (PrinoVan) this.oldObject;
      return (PrinoVan) null;
    }

    /// <summary>
    /// Mask 7 covers bits 1, 2 and 4. For example, type 2 gives 2 &amp; 7 = 2 &gt; 0, so a PrinoVan
    /// newObject is returned.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual PrinoVan getNewOwnerGraph()
    {
      if ((this.getType() & 7L) > 0L && this.newObject is PrinoVan)
        return (PrinoVan) this.newObject;
      return (PrinoVan) null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual PrinoVanManager getOldOwnerGraphManager()
    {
      // This is an exact comparison, unlike the masks used for the owner graph: a type of 72 (8
      // plus 64) yields null here.
      if (this.getType() == 8L || this.getType() == 64L)
      {
        if (this.oldObject is PrinoVanManager)
          return (PrinoVanManager) this.oldObject;
      }
      return (PrinoVanManager) null;
    }

    /// <summary>
    /// Only exactly type 1 with a PrinoVanManager newObject yields a result.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual PrinoVanManager getNewOwnerGraphManager()
    {
      if (this.getType() == 1L && this.newObject is PrinoVanManager)
        return (PrinoVanManager) this.newObject;
      return (PrinoVanManager) null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual object getOldName()
    {
      // Mask 3584 covers 512, 1024 and 2048. The old object is returned as it is, whatever its
      // class.
      if ((this.getType() & 3584L) <= 0L)
        return null;
      return this.oldObject;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual object getNewName()
    {
      // Uses the same mask as getOldName, and newObject's class is not checked either.
      if ((this.getType() & 3584L) <= 0L)
        return null;
      return this.newObject;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual TSNode getOldEndNode()
    {
      // Requires exactly 4096 and a TSNode old object.
      if (this.getType() == 4096L && this.oldObject is TSNode)
        return (TSNode) this.oldObject;
      return (TSNode) null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual TSNode getNewEndNode()
    {
      if (this.getType() == 4096L && this.newObject is TSNode)
        return (TSNode) this.newObject;
      return (TSNode) null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual PrinoVan getOldChildGraph()
    {
      // The old side accepts 8192, 16384, 32768 and 65536, but the new side accepts only the first
      // two. For type 32768, this can return a graph while getNewChildGraph returns null.
      if ((this.getType() & 24576L) > 0L || (this.getType() & 98304L) > 0L)
      {
        if (this.oldObject is PrinoVan)
          return (PrinoVan) this.oldObject;
      }
      return (PrinoVan) null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual PrinoVan getNewChildGraph()
    {
      if ((this.getType() & 24576L) > 0L && this.newObject is PrinoVan)
        return (PrinoVan) this.newObject;
      return (PrinoVan) null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual string getChangedAttributeName()
    {
      // 917504 is 131072 | 262144 | 524288. The name comes only from the new pair, so an event
      // whose new object is not a TSNameValuePair gives null even if the old object is one.
      if ((this.getType() & 917504L) > 0L && this.newObject is TSNameValuePair)
        return ((TSNameValuePair) this.newObject).getName();
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual object getChangedAttributeValue()
    {
      if ((this.getType() & 917504L) <= 0L)
        return null;
      if (this.newObject is TSNameValuePair)
        return ((TSNameValuePair) this.newObject).getValue();
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual object getOldAttributeValue()
    {
      if ((this.getType() & 917504L) <= 0L)
        return null;
      // A null result can mean a type outside the mask, an old object that is not a pair, or a
      // pair whose stored value is null.
      if (this.oldObject is TSNameValuePair)
        return ((TSNameValuePair) this.oldObject).getValue();
      return null;
    }

    [HideFromJava]
    static PrinoVanChangeEventData() => TSSingleEventData.EnsureInitialized4();

    [HideFromJava]
    protected PrinoVanChangeEventData(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
  }
}
