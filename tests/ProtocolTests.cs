/*
 * Exercises NqcertmgrProtocolParam in two ways: directly through ProcessRequest, and on a
 * ThreadClass worker that posts its result to the shared stub server and then waits for the server
 * to close. Request builds a one-element JSON array whose sendResultTo points at the stub under
 * /result/ plus the task id. Process wraps ProcessRequest with a throwaway ref int. The proxy
 * settings in Config are static, so the test that changes them restores them in a finally block.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace DesktopCardService.Tests
{
    [Collection("stub")]
    public class ProtocolTests
    {
        /// <summary>
        /// Supplied by xUnit from the "stub" collection fixture, so one stub process serves every
        /// class in that collection.
        /// </summary>
        readonly StubServer stub;

        public ProtocolTests(StubServer stubServer)
        {
            stub = stubServer;
        }

        internal static string Request(string taskId, string command, string parameters = "")
        {
            return @"[{""command"":""" + command + @""",""sendResultTo"":""" + StubServer.Url + "/result/" + taskId + @"""" + parameters + "}]";
        }

        internal static bool Process(ServerInterface protocol, string request, out string response, out string errorText)
        {
            // The ref value goes in as zero, and what comes back is ignored.
            int iv = 0;
            return protocol.ProcessRequest(request, null, ref iv, out response, out errorText);
        }

        [Fact]
        public void HelloIsPostedAndTheServersCloseEndsTheThread()
        {
            var cancel = new CancellationTokenSource();
            var worker = new ThreadClass(new NqcertmgrProtocolParam("t-hello", Request("t-hello", "hello"), cancel), cancel, null);
            worker.Start();

            // Join returns true only if the thread ended within 30 seconds, which covers the post
            // and the server's close.
            Assert.True(worker.Join(30000));
            // The posted body is located among the stub's printed lines by its taskId member.
            string posted = stub.WaitForLine(@"""taskId"":""t-hello""");
            Assert.Contains(@"""status"":""ok""", posted);
            Assert.Contains(@"""version"":""1.0.0.0""", posted);
            Assert.Contains(@"""system"":""" + ThreadClass.getOsName() + @"""", posted);
        }

        [Fact]
        public void CancelEndsTheThreadWhenNoCloseComes()
        {
            // the stub refuses posts off /result/, so no close comes
            var cancel = new CancellationTokenSource();
            var worker = new ThreadClass(new NqcertmgrProtocolParam("t-cancel", Request("t-cancel", "hello").Replace("/result/", "/other/"), cancel), cancel, null);
            worker.Start();

            // After two seconds the thread is still running; only the cancellation then ends it,
            // within five seconds.
            Assert.False(worker.Join(2000));
            cancel.Cancel();
            Assert.True(worker.Join(5000));
        }

        [Fact]
        public void UnknownCommandAnswersInvalidCommand()
        {
            ServerInterface protocol = new NqcertmgrProtocolParam("t", "", new CancellationTokenSource());

            Assert.True(Process(protocol, Request("t", "format_card"), out string response, out string errorText));
            // An unknown command still counts as processed and yields a body with only a status
            // member, with the same text in errorText.
            Assert.Equal(@"{""status"":""invalid_command""}", response);
            Assert.Equal("invalid_command", errorText);
        }

        [Theory]
        [InlineData("not json", "json syntax")]
        [InlineData(@"[{""sendResultTo"":""https://localhost/result/t""}]", "json syntax: command")]
        [InlineData(@"[{""command"":""hello""}]", "json syntax: sendResultTo")]
        [InlineData(@"[{""command"":""hello"",""sendResultTo"":""http://localhost/result/t""}]", "sendResultTo invalid: invalid scheme(http)")]
        public void MalformedRequestIsRefused(string request, string error)
        {
            ServerInterface protocol = new NqcertmgrProtocolParam("t", request, new CancellationTokenSource());

            // A refused request returns false with a null response, and the error is matched by
            // prefix, so text after "invalid scheme(http)" may vary.
            Assert.False(Process(protocol, request, out string response, out string errorText));
            Assert.Null(response);
            Assert.StartsWith(error, errorText);
        }

        [Fact]
        public async Task PostGoesThroughTheProxy()
        {
            // loopback targets bypass any proxy, so the result goes to a name that never
            // resolves; the fake proxy reads the CONNECT and hangs up, so the post fails
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            // The finally block resets the proxy to off, an empty address and port 0, whatever the
            // outcome.
            Config.UseProxy = true;
            try
            {
                Config.ProxyAddr = "http://localhost";
                // Starting on port 0 lets the system pick a free port, which is read back from
                // LocalEndpoint.
                Config.ProxyPort = ((IPEndPoint)proxy.LocalEndpoint).Port;
                ServerInterface viaProxy = new NqcertmgrProtocolParam("t-proxy", "", new CancellationTokenSource());
                // Replacing the stub's host and port with a non-loopback name forces the proxy
                // path; the CONNECT then names 443, the https default.
                Assert.True(Process(viaProxy, Request("t-proxy", "hello").Replace("localhost:" + StubServer.Port, "koala.test"), out string response, out _));
                // SendResponse runs on a pool thread so the test can accept the proxy's connection
                // at the same time.
                Task<bool> sent = Task.Run(() => viaProxy.SendResponse(response));
                Task<TcpClient> accepted = proxy.AcceptTcpClientAsync();
                // WhenAny hands back the accept task only if a connection arrived within 30
                // seconds.
                Assert.Same(accepted, await Task.WhenAny(accepted, Task.Delay(30000)));
                using (TcpClient client = await accepted)
                {
                    Assert.StartsWith("CONNECT koala.test:443", new StreamReader(client.GetStream()).ReadLine());
                }
                Assert.False(await sent);

                // an address that can't be parsed is logged, and the post goes direct
                Config.ProxyAddr = "http://[bad";
                ServerInterface direct = new NqcertmgrProtocolParam("t-direct", "", new CancellationTokenSource());
                Assert.True(Process(direct, Request("t-direct", "hello"), out response, out _));
                // The direct post reaches the stub and reports success.
                Assert.True(direct.SendResponse(response));
            }
            finally
            {
                proxy.Stop();
                Config.UseProxy = false;
                Config.ProxyAddr = "";
                Config.ProxyPort = 0;
            }
        }
    }
}
