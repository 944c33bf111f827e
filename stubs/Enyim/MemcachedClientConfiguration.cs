// Stand-in for Enyim.Caching.Configuration.MemcachedClientConfiguration (EnyimMemcached): the list of
// servers a MemcachedClient talks to.
using System.Collections.Generic;
using System.Net;

namespace Enyim.Caching.Configuration
{
    public class MemcachedClientConfiguration
    {
        public IList<IPEndPoint> Servers { get; } = new List<IPEndPoint>();

        public void AddServer(string address, int port)
        {
            Servers.Add(new IPEndPoint(IPAddress.Parse(address), port));
        }
    }
}
