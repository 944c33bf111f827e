using System;

namespace com.soldetro.common
{
    public class LayoutContext2 : GraphReference
    {
        private LayeredGraph settings;

        private int mode;

        public virtual LayeredGraph GetSettings()
        {
            return this.settings;
        }

        public virtual int GetMode()
        {
            return this.mode;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LayoutContext2()
        {
            this.mode = 3;
            this.settings = null;
            GC.KeepAlive(this);
        }

        public virtual void SetSettings(LayeredGraph settings)
        {
            this.settings = settings;
        }

        public virtual void SetMode(int mode)
        {
            this.mode = mode;
        }
    }
}
