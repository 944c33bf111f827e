/*
 * Checks that DeployInfoService.GetInfo turns a JSON deploy-info reply into a success status
 * carrying the version and setup URL. The test picks a free loopback port, serves one canned JSON
 * reply from an HttpListener on a background task, and blocks on GetInfo against that URL. The
 * listener is started before the call and closed in finally whether or not the asserts pass.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SyriVo.Contracts;
using SyriVo.Services;
using Xunit;

namespace SyriVo.Tests
{
    /// <summary>
    /// Version check (DeployInfoService.GetInfo) against a deploy-info page served on 127.0.0.1.
    /// </summary>
    public class DeployInfoServiceTests
    {
        [Fact]
        public void ADeployInfoReplyIsReportedAsSuccess()
        {
            // Binding to port 0 lets the system pick a free port, and stopping the probe frees it
            // again; HttpListener prefixes need a concrete port, so it cannot pick one itself.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/deploy/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            try
            {
                Task.Run(() =>
                {
                    // GetContext blocks until a request arrives, and only this one request is
                    // answered.
                    var ctx = listener.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes("{\"timestamp\":\"2024-05-02\",\"url\":\"http://127.0.0.1/setup.exe\",\"version\":\"3.2.1\"}");
                    ctx.Response.ContentType = "application/json";
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                });

                // Result blocks the test thread until the task from GetInfo finishes.
                DeployInfoResponse info = DeployInfoService.GetInfo(new BaseRequest { APIURL = url }).Result;

                Assert.Equal(ResponseStatus.SuccessResponseStatus, info.Status);
                Assert.Equal("3.2.1", info.DeployInfo.version);
                Assert.Equal("http://127.0.0.1/setup.exe", info.DeployInfo.url);
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
