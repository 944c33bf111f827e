/*
 * Event data for a preference change whose old and new objects are expected to be TSProperty
 * instances. Each getter reads the matching property and returns its name or value. It returns
 * null when the stored object is missing or is not a TSProperty.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using com.soldetro.util.events;
using com.soldetro.util.preference;

namespace com.soldetro.util.events
{
    ///
    [Serializable]
    public class TSPreferenceChangeEventData : TSSingleEventData
    {
        [HideFromJava]
        static TSPreferenceChangeEventData()
        {
            TSSingleEventData.EnsureInitialized4();
        }

        /// <summary>
        /// Empty, but calling it runs the static constructor, which calls
        /// TSSingleEventData.EnsureInitialized4 first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitializeEventData()
        {
        }

        public virtual TSProperty getNewPreference()
        {
            // The as cast yields null for any other type instead of throwing.
            return this.newObject as TSProperty;
        }

        public virtual TSProperty getOldPreference()
        {
            return this.oldObject as TSProperty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSPreferenceChangeEventData(object source, object oldObject, object newObject) : base(source, oldObject, newObject)
        {
        }

        /// <summary>
        /// setOption in TSPreferenceData builds both properties with the same name, so for its
        /// events the old and new keys match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object getOldKey()
        {
            TSProperty preference = this.getOldPreference();
            return preference == null ? null : preference.getName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object getNewKey()
        {
            TSProperty preference = this.getNewPreference();
            return preference == null ? null : preference.getName();
        }

        /// <summary>
        /// When an option was unset before setOption, the old property still exists with a null
        /// value. In that case this returns null while getOldKey returns the name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object getOldValue()
        {
            TSProperty preference = this.getOldPreference();
            return preference == null ? null : preference.getValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object getNewValue()
        {
            TSProperty preference = this.getNewPreference();
            return preference == null ? null : preference.getValue();
        }

        [HideFromJava]
        protected TSPreferenceChangeEventData(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
