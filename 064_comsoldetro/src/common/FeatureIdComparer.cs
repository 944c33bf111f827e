/*
 * Orders TSFeatureSet objects by their IDs, for any code that accepts a java.util.Comparator, such
 * as TSSort.sort.
 */
namespace com.soldetro.common {
[global::IKVM.Attributes.Implements(new string[] { "java.util.Comparator" })]
internal class FeatureIdComparer : global::java.lang.Object, global::java.util.Comparator {
    
    internal global::com.soldetro.common.NamedUserSlots Owner;
    
    internal FeatureIdComparer(global::com.soldetro.common.NamedUserSlots owner) {
        this.Owner = owner;
    }
    
    public virtual int compare(object obj1, object obj2) {
        global::com.soldetro.licensing.TSFeatureSet tSFeatureSet = (global::com.soldetro.licensing.TSFeatureSet)obj1;
        global::com.soldetro.licensing.TSFeatureSet tSFeatureSet2 = (global::com.soldetro.licensing.TSFeatureSet)obj2;
        // Both arguments must be TSFeatureSet instances, or the cast fails; the result's sign is
        // that of compareTo on the first ID against the second.
        return tSFeatureSet.getID().compareTo(tSFeatureSet2.getID());
    }
    
    [global::IKVM.Attributes.HideFromJava]
    bool global::java.util.Comparator.equals(object obj) {
        return global::java.lang.Object.instancehelper_equals(this, obj);
    }

}

}
