/*
 * Copies one PrinoVan graph into another and keeps two maps that pair each original object with
 * its copy, one map for each direction. The constructor sizes both maps from the source's object
 * count. run performs the copy through the target's copy method, which fills the maps. Only after
 * run has set finished do getCopyObject and getOriginalObject answer lookups. tsFinalize empties
 * and drops both maps, so every lookup must happen before it is called.
 */
using System.Runtime.CompilerServices;
using com.soldetro.common;
using IKVM.Attributes;
using java.lang;
using java.util;
#nullable disable

#pragma warning disable 1591

namespace com.soldetro.graph
{
  [SourceFile(null)]
  public class PrinoVanCopy : Object
  {
    protected internal bool finished;
    protected internal Map newToOld;
    protected internal Map oldToNew;
    protected internal PrinoVan source;
    protected internal PrinoVan target;

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal static int getNumberOfObjects(PrinoVan g) => g.numberOfObjects();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PrinoVanCopy(PrinoVan g1, PrinoVan g2)
    {
      this.source = g1;
      this.target = g2;
      // Capacity is the object count plus one, so an empty source still gets a capacity of 1.
      int num = PrinoVanCopy.getNumberOfObjects(this.source) + 1;
      this.oldToNew = (Map) new SerializableHashtable(num);
      this.newToOld = (Map) new SerializableHashtable(num);
      this.finished = false;
      System.GC.KeepAlive((object) this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void run()
    {
      // The target does the copying and fills oldToNew and newToOld with every pair it creates,
      // which is what the lookup methods later read.
      this.target.copy(this.source, false, this.oldToNew, this.newToOld, true, true);
      this.source.nullifyUtilityObject();
      // Set only after both calls return, so if copy throws, the lookups keep refusing with the
      // "not completed" exception.
      this.finished = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual PrinoVanObject getCopyObject(PrinoVanObject pOldObject)
    {
      if (!this.finished)
      {
        string message = "Copy has not been completed";
        throw new RuntimeException(message);
      }
      // Map.get gives null for an object that is not a key, for example one that was never part of
      // the source graph.
      return (PrinoVanObject) this.oldToNew.get((object) pOldObject);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual PrinoVanObject getOriginalObject(PrinoVanObject pNewObject)
    {
      if (!this.finished)
      {
        string message = "Copy has not been completed";
        throw new RuntimeException(message);
      }
      return (PrinoVanObject) this.newToOld.get((object) pNewObject);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"java.lang.Throwable"})]
    protected internal virtual void tsFinalize()
    {
      if (this.oldToNew != null)
      {
        // Once cleared and nulled, the maps can no longer answer lookups, so call this only when
        // the copy results are no longer needed.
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
