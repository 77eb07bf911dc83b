using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Tencent.Win8.QQMusicHD.Core.NetService;
using Tencent.Win8.QQMusicHD.Core.NetService.Requests;
using Tencent.Win8.QQMusicHD.Core.NetService.Responses;
using Xunit;

namespace Tencent.Win8.QQMusicHD.Tests
{
    [Collection("service")]
    public class FailureTests
    {
        private static Outcome PostSessionThrough(int proxyPort)
        {
            IWebProxy service = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + proxyPort);
            try
            {
                return Outcome.Run(o => NetServiceProvider.ProcessPostRequest<SessionRequest, SessionResponse>(
                    new SessionRequest("", ""), o.OnResponse, o.OnError, o.OnFail, o.OnFinally));
            }
            finally
            {
                WebRequest.DefaultWebProxy = service;
            }
        }

        [Fact]
        public void UnreachableServiceOrHttpErrorIsHttpError()
        {
            // The port is freed straight away, so nothing is listening there and the connection is
            // refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var unreachable = PostSessionThrough(port);
            var missingPicture = Outcome.Run(o => NetServiceProvider.ProcessGetRequest<ADPicDownloadRequest, ADPicDownloadResponse>(
                new ADPicDownloadRequest("http://pic.example/ad/none.png"), o.OnResponse, o.OnError, o.OnFail, o.OnFinally));

            // a request whose body cannot be built fails before it is sent
            var unsentBody = Outcome.Run(o => NetServiceProvider.ProcessPostRequest<AlbumRequest, AlbumResponse>(
                new AlbumRequest("u1", "", "s1"), o.OnResponse, o.OnError, o.OnFail, o.OnFinally));

            // A refused connection, an HTTP error status and a body that cannot be built all give
            // exactly one HttpError, no response and one final call.
            foreach (var outcome in new[] { unreachable, missingPicture, unsentBody })
            {
                Assert.Equal(new[] { NetServiceFailureCode.HttpError }, outcome.Failures);
                Assert.Empty(outcome.Responses);
                Assert.Equal(1, outcome.Finally);
            }
        }

        [Fact]
        public void SilentServiceTimesOutOnce()
        {
            // This listener accepts the connection but never answers, so only the timeout can end
            // the request.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TimeSpan timeout = NetServiceProvider.timeout;
            // The timeout is static and shared by every request, so it is put back in finally.
            NetServiceProvider.timeout = TimeSpan.FromSeconds(1);
            try
            {
                var outcome = PostSessionThrough(((IPEndPoint)listener.LocalEndpoint).Port);
                // The extra wait leaves time for a late second report to show up before the counts
                // are checked.
                Thread.Sleep(500);

                Assert.Equal(new[] { NetServiceFailureCode.TimeOut }, outcome.Failures);
                Assert.Empty(outcome.Responses);
                // A value of 1 for ReportedBeforeFinally means the TimeOut was reported before
                // OnFinally ran.
                Assert.Equal(new[] { 1, 1 }, new[] { outcome.Finally, outcome.ReportedBeforeFinally });
            }
            finally
            {
                NetServiceProvider.timeout = timeout;
                listener.Stop();
            }
        }
    }
}
