/*
 * Checks that PingWrapper.SendPing succeeds on the loopback address and sets the reply to "1".
 */
using Xunit;

namespace TalveNix.Tests
{
    public class PingWrapperTests
    {
        [Fact]
        public void PingsThisMachine()
        {
            string reply = null;
            Assert.True(PingWrapper.SendPing("127.0.0.1", 64, 2000, ref reply));
            Assert.Equal("1", reply);
        }
    }
}
