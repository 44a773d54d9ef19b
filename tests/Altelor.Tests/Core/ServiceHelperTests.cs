/*
 * Runs ServiceHelper against a throwaway HttpListener on a loopback port and checks both the route
 * it posts to and how its failures are classified. The constructor starts the listener and a
 * background Serve loop. Serve reads each request body as AppPing-shaped JSON whose DelayMs and
 * Status fields steer the reply, and the reply echoes Name and the request path. Dispose closes
 * the listener, and that is what ends Serve.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Altelor.Core.Functions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Altelor.Tests.Core
{
    /// <summary>
    /// Fields the stub server reads: Name is echoed back, DelayMs holds the reply back, and Status
    /// sets the reply code, with 0 meaning 200.
    /// </summary>
    public class AppPing { public string Name { get; set; } public int DelayMs { get; set; } public int Status { get; set; } }

    public class AppPingResponse { public string Echo { get; set; } public string Route { get; set; } }

    public sealed class ServiceHelperTests : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Uri server;

        public ServiceHelperTests()
        {
            // HttpListener prefixes must end in a slash, and every path under /api/ reaches Serve.
            server = new Uri("http://127.0.0.1:" + Loopback.FreePort() + "/api/");
            listener.Prefixes.Add(server.ToString());
            listener.Start();
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // After Dispose closes the listener, the pending accept throws, and returning here
                // ends the loop.
                try { context = await listener.GetContextAsync(); } catch { return; }
                // Each request runs on its own task, so a delayed reply does not stop the next
                // request from being accepted.
                _ = Task.Run(async () =>
                {
                    var request = JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
                    await Task.Delay((int)request["DelayMs"]);
                    // Status 0 is the unset default, so it becomes 200; Status = 500 makes the
                    // reply 500.
                    context.Response.StatusCode = (int)request["Status"] == 0 ? 200 : (int)request["Status"];
                    try
                    {
                        using (var writer = new StreamWriter(context.Response.OutputStream))
                            writer.Write(new JObject { ["Echo"] = request["Name"], ["Route"] = context.Request.Url.AbsolutePath }.ToString());
                    }
                    catch (HttpListenerException) { } // the caller gave up waiting
                });
            }
        }

        public void Dispose() => listener.Close();

        [Fact]
        public async Task SendAsync_PostsToJsonReplyRoute()
        {
            var reply = await ServiceHelper.SendAsync<AppPing, AppPingResponse>(server, new AppPing { Name = "till 3" });
            // The route shows that SendAsync posts to json/reply/ plus the request type name under
            // the base URI.
            Assert.Equal(("till 3", "/api/json/reply/AppPing"), (reply.Echo, reply.Route));
            await ServiceHelper.SendAsync(server, new AppPing(), 5);
        }

        [Fact]
        public async Task Failures_AreToldApart()
        {
            // A fresh free port has nothing listening on it, so the connection is refused.
            var refused = await Assert.ThrowsAnyAsync<Exception>(() => ServiceHelper.SendAsync(new Uri("http://127.0.0.1:" + Loopback.FreePort() + "/"), new AppPing()));
            Assert.True(ServiceHelper.IsWebException(refused));
            // The 2000 ms delay outlasts the limit of 1, so the call gives up before the reply
            // comes.
            var timeout = await Assert.ThrowsAnyAsync<Exception>(() => ServiceHelper.SendAsync<AppPing, AppPingResponse>(server, new AppPing { DelayMs = 2000 }, 1));
            Assert.True(ServiceHelper.IsWebException(timeout));
            Assert.True(ServiceHelper.IsWebException(new TaskCanceledException("timed out", new TimeoutException(), new CancellationToken(true))));
            var status = await Assert.ThrowsAsync<HttpRequestException>(() => ServiceHelper.SendAsync(server, new AppPing { Status = 500 }));
            Assert.Equal(HttpStatusCode.InternalServerError, status.StatusCode);
            Assert.False(ServiceHelper.IsWebException(new InvalidOperationException("bad state")));
            // Unlike the case above, a cancellation with no TimeoutException inside is not counted
            // as a web failure.
            Assert.False(ServiceHelper.IsWebException(new TaskCanceledException(null, null, new CancellationToken(true))));
        }
    }
}
