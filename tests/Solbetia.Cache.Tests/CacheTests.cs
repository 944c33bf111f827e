using System.Linq;
using CCWMediator;
using NreNgConfigConverter;
using NREConfigurationServiceBase.Tests;
using Solbetia.CCWCrossContractTranslator;
using Xunit;

namespace Solbetia.Cache.Tests
{
    /// <summary>
    /// The memcached cache (the real memcached on 127.0.0.1:11211) as the host sets it up for the
    /// online CORE communicator: CORE answers are kept in it and read back instead of asking again.
    /// </summary>
    public class CacheTests
    {
        const string Search = "GET /core/search/majorline?name=C9300-24T&price=1109";

        static int Searches(CcwSession ccw)
        {
            return ccw.Cisco.Log.Count(l => l == Search);
        }

        [Fact]
        public void ACoreAnswer_IsCachedInMemcachedAndReadBack()
        {
            using (var ccw = new CcwSession("Branch.xml", "UseOnlineCOREEx=1", "UseExtraCacheForOnlineCORE=true"))
            {
                new Cache().ChangePrefix();
                CacheManager.CreateCache();
                CORECommunicatorSetter.Init();

                var core = (TokenBasedCommunicator)COREInvoker.GetCommunicator();
                Assert.IsType<Cache>(core.Cache);
                Assert.True(COREInvoker.IsPartNumberSupportedEx("C9300-24T", 1109, core));
                Assert.True(COREInvoker.IsPartNumberSupportedEx("C9300-24T", 1109, core));

                // The cache keeps nothing itself: the second answer came from memcached.
                Assert.Equal(1, Searches(ccw));
            }
        }

        [Fact]
        public void WithoutAReachableServer_TheCommunicatorAsksCoreEachTime()
        {
            using (var ccw = new CcwSession("Branch.xml", "UseOnlineCOREEx=1", "UseExtraCacheForOnlineCORE=true"))
            {
                CacheManager.Port = 1;
                try
                {
                    CacheManager.CreateCache();
                    CORECommunicatorSetter.Init();

                    var core = (TokenBasedCommunicator)COREInvoker.GetCommunicator();
                    Assert.Null(core.Cache);
                    COREInvoker.IsPartNumberSupportedEx("C9300-24T", 1109, core);
                    COREInvoker.IsPartNumberSupportedEx("C9300-24T", 1109, core);

                    Assert.Equal(2, Searches(ccw));
                }
                finally
                {
                    CacheManager.Port = 11211;
                }
            }
        }
    }
}
