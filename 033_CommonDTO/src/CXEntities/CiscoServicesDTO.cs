/*
 * Maps a catalog number to its service type and description.
 */
namespace CommonDTO.CXEntities
{
    public class CiscoServicesDTO
    {
        public string catalognumber { get; set; }
        public string servicetype { get; set; }
        public string description { get; set; }
    }
}
