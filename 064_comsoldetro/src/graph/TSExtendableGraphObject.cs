/*
 * Adds an extensions holder to graph objects that is created lazily. getExtensions creates it on
 * first call, while queryGetExtensions returns whatever exists, possibly null, without creating
 * one. resetNullifableMembers and resetExtensions both drop it, so a clone reset by
 * initGraphObject starts without extensions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;

namespace com.soldetro.graph
{
    [global::System.Serializable]
    [SourceFile((string) null)]
    public abstract class TSExtendableGraphObject : PrinoVanObject
    {
        private PrinoVanObjectExtensions extensions;
        private const long serialVersionUID = 1L;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        protected internal static void InitializeExtendableStatics()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void copy(object obj, bool shallow)
        {
            // A shallow copy between incompatible classes fails here with the source class name,
            // before PrinoVanObject.copy runs its own type check.
            if (shallow && !java.lang.Object.instancehelper_getClass(obj).isInstance(this))
                throw new ClassCastException(java.lang.Object.instancehelper_getClass(obj).getName());
            base.copy(obj, shallow);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal TSExtendableGraphObject()
        {
            GC.KeepAlive((object) this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void resetNullifableMembers()
        {
            base.resetNullifableMembers();
            // Runs during initGraphObject, so a clone does not share the source's extensions
            // holder.
            this.extensions = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PrinoVanObjectExtensions getExtensions()
        {
            if (this.extensions == null)
                this.extensions = new PrinoVanObjectExtensions();
            return this.extensions;
        }

        public virtual PrinoVanObjectExtensions queryGetExtensions()
        {
            return this.extensions;
        }

        public virtual void resetExtensions()
        {
            this.extensions = null;
        }

        [HideFromJava]
        static TSExtendableGraphObject()
        {
            PrinoVanObject.InitializeStatics();
        }

        [HideFromJava]
        protected TSExtendableGraphObject(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }
}
