/*
 * Starts the music service once per test collection and routes every WebRequest to it, by pointing
 * the default proxy at its port and accepting only its certificate. Both settings are
 * process-wide, so parallel test runs are turned off for the whole assembly. Outcome records what
 * the NetServiceProvider callbacks hand over. Run starts a request and polls until it is done, and
 * Single then demands exactly one response, no errors or failures, and one final call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Tencent.Win8.QQMusicHD.Core.NetService;
using Tencent.Win8.QQMusicHD.Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tencent.Win8.QQMusicHD.Tests
{
    /// <summary>
    /// The stand-in service on a free port, reached through the proxy setting as a caller would,
    /// with its certificate the one trusted.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, and Urls reports the one actually bound.
        /// </summary>
        private readonly WebApplication app = MusicService.Start(0);

        public ServiceFixture()
        {
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + new Uri(this.app.Urls.First()).Port);
            // Only the service's own certificate passes. Any other certificate is rejected.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => MusicService.Certificate.Equals(certificate);
        }

        public void Dispose()
        {
            this.app.StopAsync().Wait();
        }
    }

    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }

    /// <summary>
    /// What the callbacks of one request were handed.
    /// </summary>
    public class Outcome
    {
        public readonly List<object> Responses = new List<object>();
        public readonly List<Exception> Errors = new List<Exception>();
        public readonly List<NetServiceFailureCode> Failures = new List<NetServiceFailureCode>();
        /// <summary>
        /// Counts OnFinally calls; Single requires exactly one.
        /// </summary>
        public int Finally;
        // responses, errors and failures handed over before the final call
        public int ReportedBeforeFinally;

        public static Outcome Run(Action<Outcome> start)
        {
            var outcome = new Outcome();
            start(outcome);
            // Checks every 10 ms for up to 10 seconds. If the request never finishes, the outcome
            // is returned anyway and Single's assertions then fail.
            for (int waited = 0; waited < 10000 && !outcome.Done(); waited += 10)
            {
                Thread.Sleep(10);
            }
            return outcome;
        }

        public static TV Post<T, TV>(T request)
            where T : Request
            where TV : Response
        {
            return Run(o => NetServiceProvider.ProcessPostRequest<T, TV>(request, o.OnResponse, o.OnError, o.OnFail, o.OnFinally)).Single<TV>();
        }

        public static TV Get<T, TV>(T request)
            where T : Request
            where TV : Response
        {
            return Run(o => NetServiceProvider.ProcessGetRequest<T, TV>(request, o.OnResponse, o.OnError, o.OnFail, o.OnFinally)).Single<TV>();
        }

        public TV Single<TV>()
        {
            Assert.Empty(this.Errors);
            Assert.Empty(this.Failures);
            Assert.Equal(1, this.Finally);
            return Assert.IsType<TV>(Assert.Single(this.Responses));
        }

        public void OnResponse(object response)
        {
            // Callbacks can arrive on other threads while Run polls, so every access to the lists
            // takes this lock.
            lock (this) this.Responses.Add(response);
        }

        public void OnError(Exception error)
        {
            lock (this) this.Errors.Add(error);
        }

        public void OnFail(NetServiceFailureCode code, string message)
        {
            lock (this) this.Failures.Add(code);
        }

        public void OnFinally()
        {
            lock (this)
            {
                this.Finally++;
                // Records how many results had arrived when the final call came. A result that
                // comes later leaves this count short.
                this.ReportedBeforeFinally = this.Responses.Count + this.Errors.Count + this.Failures.Count;
            }
        }

        private bool Done()
        {
            // Done needs both the final call and at least one result, because either one can
            // arrive first.
            lock (this) return this.Finally > 0 && this.Responses.Count + this.Errors.Count + this.Failures.Count > 0;
        }
    }
}
