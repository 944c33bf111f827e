/*
 * Base for event modules attached to a parent event manager. moduleRegistered stores the parent,
 * and the context, coalescing, firing and idle queries all forward to it. fireEvent accepts
 * everything by returning true unless a subclass overrides it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
#nullable disable

#pragma warning disable 1591

namespace com.soldetro.util.events
{
  [SourceFile(null)]
  [Implements(new string[] {"java.io.Serializable"})]
  [Serializable]
  public abstract class TSEventModule : TSBaseEventManager, java.io.Serializable.__Interface
  {
    // Null until moduleRegistered runs. Every forwarding query dereferences it, so calling any of
    // them earlier fails with a null reference.
    private TSBaseEventManager parent;
    private const long SerialVersion = 1;

    // Returns true without acting on its arguments; subclasses override it to handle events.
    public virtual bool fireEvent(object obj, object obj1, object obj2) => true;

    // A second registration replaces the parent, so later queries follow the newest one.
    public virtual void moduleRegistered(TSBaseEventManager parent) => this.parent = parent;

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal TSEventModule()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override int getContext() => this.parent.getContext();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool isCoalesce() => this.parent.isCoalesce();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool isCoalescingDisabled() => this.parent.isCoalescingDisabled();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool isCoalescingPreservesOrder()
    {
      return this.parent.isCoalescingPreservesOrder();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool isFiringEvents() => this.parent.isFiringEvents();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool isFiringVetoableEvents() => this.parent.isFiringVetoableEvents();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override bool IsIdle() => this.parent.IsIdle();

    public virtual TSBaseEventManager getParent() => this.parent;

    [HideFromJava]
    public static implicit operator java.io.Serializable(TSEventModule obj)
    {
      java.io.Serializable serializable;
      serializable.__n419d09ce27d40ccf8a2fb2a7 = obj;
      return serializable;
    }

    [HideFromJava]
    protected TSEventModule(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
  }
}
