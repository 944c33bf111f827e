// Stand-in for java.lang.ref (Reference, WeakReference, SoftReference) over System.WeakReference.
namespace java.lang.@ref
{
    public abstract class Reference : java.lang.Object
    {
        private readonly global::System.WeakReference target;
        internal Reference(object referent) { target = new global::System.WeakReference(referent); }
        public virtual object get() => target.Target;
        public virtual void clear() => target.Target = null;
    }

    public class WeakReference : Reference
    {
        public WeakReference(object referent) : base(referent) { }
    }

    public class SoftReference : Reference
    {
        /// <summary>
        /// Held only weakly here, unlike Java, which keeps soft referents until memory runs short.
        /// </summary>
        public SoftReference(object referent) : base(referent) { }
    }
}
