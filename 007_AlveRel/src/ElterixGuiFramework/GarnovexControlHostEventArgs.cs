/*
 * Carries data for host form events: the first class pairs the source device with a Failed flag
 * that starts false and that handlers may set, and the second records whether read-only mode is
 * being switched on.
 */
using System;


namespace ElterixGuiFramework
{
    using ElterixAPI;

    public class GarnovexControlHostEventArgs : EventArgs
    {
        private readonly IDevice m_Source;

        public GarnovexControlHostEventArgs(IDevice source)
        {
            this.m_Source = source;
            this.Failed = false;
        }

        public bool Failed
        {
            get;
            set;
        }

        public IDevice Source
        {
            get
            {
                return this.m_Source;
            }
        }
    }

    public class GarnovexControlSetReadOnlyEventArgs : EventArgs
    {
        public bool IsSetToReadOnlyMode { get; private set; }

        /// <summary>
        /// With no argument the event reports a switch into read-only mode.
        /// </summary>
        public GarnovexControlSetReadOnlyEventArgs(bool p_blnSetReadOnlyMode = true)
        {
            IsSetToReadOnlyMode = p_blnSetReadOnlyMode;
        }
    }
}
