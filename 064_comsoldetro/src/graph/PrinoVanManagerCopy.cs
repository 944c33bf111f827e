/*
 * Copies one PrinoVanManager into another as a Runnable and records, for every copied object, its
 * counterpart in two maps: old to new and new to old. The public constructor sets the source, the
 * target and presized maps. run copies and then adds the two managers themselves as a pair, so a
 * lookup on the source manager returns the target. getCopyObject and getOriginalObject throw until
 * run has finished, and tsFinalize clears and drops both maps.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;
using IKVM.Attributes;
using java.lang;
using java.util;
#nullable disable

#pragma warning disable 1591

namespace com.soldetro.graph
{
  [SourceFile(null)]
  [Implements(new string[] {"java.lang.Runnable"})]
  public class PrinoVanManagerCopy : Object, Runnable
  {
    protected internal bool finished;
    protected internal Map newToOld;
    protected internal Map oldToNew;
    protected internal PrinoVanManager source;
    protected internal PrinoVanManager target;

    // Only sets finished. Source, target and both maps stay null, so running an instance built
    // only this way dereferences a null target.
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal PrinoVanManagerCopy()
    {
      this.finished = false;
      System.GC.KeepAlive((object) this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal static int getNumberOfObjects(PrinoVanManager gm) => gm.numberOfObjects();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PrinoVanManagerCopy(PrinoVanManager gm1, PrinoVanManager gm2)
      : this()
    {
      this.source = gm1;
      this.target = gm2;
      // Adding one keeps the capacity at 1 for an empty manager.
      int num = PrinoVanManagerCopy.getNumberOfObjects(this.source) + 1;
      this.oldToNew = (Map) new TSHashMap(num);
      this.newToOld = (Map) new TSHashMap(num);
      System.GC.KeepAlive((object) this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void run()
    {
      this.target.copy(this.source, false, this.oldToNew, this.newToOld);
      // The managers are added after copy returns, so this pair replaces any entry copy may
      // already have made for the same keys.
      this.oldToNew.put((object) this.source, (object) this.target);
      this.newToOld.put((object) this.target, (object) this.source);
      this.finished = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual object getCopyObject(object pOldObject)
    {
      if (!this.finished)
      {
        string message = "Copy has not been completed";
        throw new RuntimeException(message);
      }
      // The keys are whatever copy put into the map plus the source manager; any other object
      // gives null.
      return this.oldToNew.get(pOldObject);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual object getOriginalObject(object pNewObject)
    {
      if (!this.finished)
      {
        string message = "Copy has not been completed";
        throw new RuntimeException(message);
      }
      return this.newToOld.get(pNewObject);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"java.lang.Throwable"})]
    protected internal virtual void tsFinalize()
    {
      if (this.oldToNew != null)
      {
        this.oldToNew.clear();
        this.oldToNew = (Map) null;
      }
      if (this.newToOld == null)
        return;
      this.newToOld.clear();
      this.newToOld = (Map) null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"java.lang.Throwable"})]
    protected internal override void finalize() => base.finalize();
  }
}
