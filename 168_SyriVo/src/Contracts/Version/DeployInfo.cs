/*
 * Holds a deployment's timestamp, url and version, all kept as strings.
 */
namespace SyriVo.Contracts.Version
{
    public class DeployInfo
    {
        public string timestamp { get; set; }
        public string url { get; set; }
        public string version { get; set; }
    }
}
