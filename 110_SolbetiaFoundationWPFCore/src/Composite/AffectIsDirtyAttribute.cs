/*
 * Attribute that marks a property with a boolean flag, set to true by the parameterless
 * constructor; one is allowed per property, and overriding properties inherit it.
 */
using System;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class AffectIsDirtyAttribute : Attribute
    {
        private bool _affectIsDirty;

        public bool AffectIsDirty
        {
            get { return _affectIsDirty; }
        }

        public AffectIsDirtyAttribute()
            : this(true)
        {
        }

        public AffectIsDirtyAttribute(bool affectIsDirty)
        {
            _affectIsDirty = affectIsDirty;
        }
    }
}
