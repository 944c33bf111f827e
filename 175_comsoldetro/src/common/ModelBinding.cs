using System;

namespace com.soldetro.common
{
    public class ModelBinding : GraphObjectBase
    {
        internal GraphCopyMap binding;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ModelBinding()
        {
            GC.KeepAlive(this);
        }

        public virtual GraphCopyMap GetBinding()
        {
            return this.binding;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ModelBinding(ModelBinding other)
        {
            GC.KeepAlive(this);
        }

        public virtual void SetBinding(GraphCopyMap binding)
        {
            this.binding = binding;
        }
    }
}
