/*
 * Holds two integers: a primary value with a public setter and an internal getter, and a level
 * alignment. The level alignment accessors override those of LayoutSpecification, so code using
 * the base type reads and writes this field.
 */
using System;
namespace com.soldetro.common
{
    public class IntegerHolder : global::com.soldetro.common.LayoutSpecification
    {
        private int primaryValue;
        private int levelAlignment;
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IntegerHolder()
        {
            global::System.GC.KeepAlive(this);
        }

        public virtual void SetPrimaryValue(int value)
        {
            primaryValue = value;
        }

        internal virtual int GetPrimaryValue()
        {
            return primaryValue;
        }

        public override void SetLevelAlignment(int value)
        {
            levelAlignment = value;
        }

        internal override int GetLevelAlignment()
        {
            return levelAlignment;
        }
    }
}
