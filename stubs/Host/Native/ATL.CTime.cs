// Stands in for ATL's CTime: seconds since 1970.
namespace ATL
{
    public struct CTime
    {
        public long m_time;
    }
}
