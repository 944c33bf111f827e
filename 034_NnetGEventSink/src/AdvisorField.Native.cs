using static Module1;

namespace NnetGEventSink
{
    public partial class AdvisorField
    {
        /// <summary>
        /// Read from the native field on every access; null when there is no field.
        /// </summary>
        public virtual unsafe string Name
        {
            get
            {
                if (m_pSource == null)
                {
                    return null;
                }
                return new string(GField_GetName(m_pSource));
            }
        }

        protected unsafe AdvisorFieldType GetFieldType()
        {
            if (m_pSource == null)
            {
                return AdvisorFieldType.Unknown;
            }
            return (AdvisorFieldType)GField_GetType(m_pSource);
        }

        /// <summary>
        /// Wraps a native field: tables become AdvisorTableField, every other type a plain
        /// AdvisorField; null stays null.
        /// </summary>
        internal static unsafe AdvisorField Create(GField* pSource)
        {
            if (pSource == null)
            {
                return null;
            }
            switch ((AdvisorFieldType)GField_GetType(pSource))
            {
                case AdvisorFieldType.StaticTable:
                case AdvisorFieldType.DynamicTable:
                case AdvisorFieldType.EnhancedTable:
                    return new AdvisorTableField(pSource);
                default:
                    return new AdvisorField(pSource);
            }
        }
    }
}
