/*
 * Holds a root's numeric id, record id and physical class together.
 */
using NDEngine.General;

namespace NDEngine.Utils
{
    public class SNIContainerinfo
    {
        public int RootId { get; set; }
        public string RecordID { get; set; }
        public EntityPhysicalClass RootClass { get; set; }
    }
}
