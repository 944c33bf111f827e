/*
 * AdvisorField keeps the native field pointer it was given, and its virtual Type property asks
 * GetFieldType again on every read.
 */
using System;

namespace NnetGEventSink
{
    public partial class AdvisorField : IDxAdvisorField
    {
        protected unsafe GField* m_pSource;

        public unsafe AdvisorField(GField* pSource)
        {
            m_pSource = pSource;

        }

        public virtual AdvisorFieldType Type
        {
            get
            {
                return GetFieldType();
            }
        }
    }
}
