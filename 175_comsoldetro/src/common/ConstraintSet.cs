/*
 * Collects BoundedSpanEdge constraints so that each source and target pair appears only once. A
 * map from the pair to its stored edge handles lookups, and a list of the same edges in insertion
 * order serves iteration and counting. When a pair repeats, AddOrMerge folds the new limit and
 * tolerance into the stored edge: it takes the larger values if keepMaximum was set at
 * construction and the smaller ones otherwise.
 */
using System.Runtime.CompilerServices;
using java.util;


namespace com.soldetro.common {

public sealed class ConstraintSet : java.lang.Object {
    private  java.util.Map pairMap;
    private  java.util.List constraints;
    private  bool keepMaximum;
   [MethodImpl(MethodImplOptions.NoInlining)]
   public ConstraintSet(bool keepMaximum, int capacity) {
      pairMap = new com.soldetro.util.TSHashMap(capacity);
      constraints = new com.soldetro.util.TSArrayList(capacity);
      this.keepMaximum = keepMaximum;
   }
   
   [MethodImpl(MethodImplOptions.NoInlining)]
   public  void Clear() {
      pairMap.clear();
      constraints.clear();
   }
   
   [MethodImpl(MethodImplOptions.NoInlining)]
   public  bool AddOrMerge(BoundedSpanEdge constraint) {
      com.soldetro.util.TSPair key = new com.soldetro.util.TSPair(constraint.GetSource(), constraint.GetTarget());
      BoundedSpanEdge existing = (BoundedSpanEdge) pairMap.get(key);
      if (existing != null) {
         if (keepMaximum) {
            existing.SetLimit(java.lang.Math.max(constraint.GetLimit(), existing.GetLimit()));
            existing.SetTolerance(java.lang.Math.max(constraint.GetTolerance(), existing.GetTolerance()));
         }
          else  {
            existing.SetLimit(java.lang.Math.min(constraint.GetLimit(), existing.GetLimit()));
            existing.SetTolerance(java.lang.Math.min(constraint.GetTolerance(), existing.GetTolerance()));
         }
          return true;
      }
       existing = new BoundedSpanEdge(constraint.GetSource(), constraint.GetTarget(), constraint.GetLimit(), constraint.GetTolerance());
      pairMap.put(key, existing);
      constraints.add(existing);
      return false;
   }
   
   [MethodImpl(MethodImplOptions.NoInlining)]
   public  java.util.Iterator Iterate() {
      return constraints.iterator();
   }
   
   [MethodImpl(MethodImplOptions.NoInlining)]
   public  int Count() {
      return constraints.size();
   }
}

}
