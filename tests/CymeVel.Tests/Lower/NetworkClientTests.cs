/*
 * Tests NetworkClient against real HTTP on loopback. The tests cover the login state from Token
 * and ExpirationDate under a frozen SystemTime clock, the password-grant request of Authorize and
 * how its failures become exceptions, and the details Get and Post put into
 * NetworkClientException, including the bearer header. They also check that a port nobody listens
 * on surfaces as InternetConnectionException. Each HTTP test starts its own OneShotServer and
 * checks what it received once the call returns.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using CymeVel.Common;
using CymeVel.NetworkingService;
using CymeVel.NetworkingService.Exceptions;
using Xunit;

namespace CymeVel.Tests.Lower
{
    public class NetworkClientTests
    {
        /// <summary>
        /// An expiry exactly at now still counts as logged in, one second past does not; an empty
        /// token fails even with a minute left, and a null expiry always fails.
        /// </summary>
        [Theory]
        [InlineData("token", 0, true)]
        [InlineData("token", -1, false)]
        [InlineData("", 60, false)]
        [InlineData("token", null, false)]
        public void IsUserLogged_HoldsUntilTheExpiryHasPassed(string token, int? expirySecondsFromNow, bool expected)
        {
            var now = new DateTime(2026, 1, 1, 12, 0, 0);
            // The real clock is kept and restored in finally so later tests do not see the frozen
            // time.
            var clock = SystemTime.Now;
            SystemTime.Now = () => now;
            try
            {
                // The initializer needs a DateTime, so the null case is built with now and cleared
                // to null just after.
                var client = new NetworkClient { Token = token, ExpirationDate = now.AddSeconds(expirySecondsFromNow ?? 0) };
                if (expirySecondsFromNow == null)
                {
                    client.ExpirationDate = null;
                }

                Assert.Equal(expected, client.IsUserLogged);
            }
            finally
            {
                SystemTime.Now = clock;
            }
        }

        [Fact]
        public void Authorize_SendsThePasswordGrantAndReadsTheToken()
        {
            using var server = new OneShotServer(200, "{\"access_token\":\"abc\",\"expires_in\":3600,\"token_type\":\"bearer\",\"userId\":\"0f8fad5b-d9cb-469f-a165-70867728950e\"}");

            var result = new NetworkClient().Authorize(server.Url, "ann@x.org", "secret");

            Assert.Equal("abc", result.AccessToken);
            Assert.Equal(3600, result.ExpiresIn);
            Assert.Equal(Guid.Parse("0f8fad5b-d9cb-469f-a165-70867728950e"), result.UserId);
            // The body is form-url-encoded, which turns "@" in the user name into "%40".
            Assert.Equal("grant_type=password&username=ann%40x.org&password=secret", server.Body);
        }

        /// <summary>
        /// A 400 passes on error_description as the message; a 503 with a non-JSON body gives a
        /// fixed maintenance message instead of the body.
        /// </summary>
        [Theory]
        [InlineData(400, "{\"error\":\"invalid_grant\",\"error_description\":\"The user name or password is incorrect.\"}", "The user name or password is incorrect.")]
        [InlineData(503, "<html>down</html>", "CYMEVEL is down due to maintenance. We'll be back soon. Sorry for inconvenience.")]
        public void Authorize_FailureBecomesAnExceptionWithTheServerReason(int status, string body, string message)
        {
            using var server = new OneShotServer(status, body);

            // Assert.Throws requires the exact type Exception, so a subclass would fail this test.
            var ex = Assert.Throws<Exception>(() => new NetworkClient().Authorize(server.Url, "ann", "bad"));

            Assert.Equal(message, ex.Message);
        }

        [Fact]
        public void Post_NonSuccessCarriesTheRequestAndResponse()
        {
            using var server = new OneShotServer(406, "{\"valid\":false}");
            var client = new NetworkClient { Token = "t1" };

            // The int array is sent as JSON "[1,2]", and the 406 answer must come back inside the
            // exception together with the URL and the sent content.
            var ex = Assert.Throws<NetworkClientException>(() => client.Post<int[], object>(server.Url, new[] { 1, 2 }));

            Assert.Equal(HttpStatusCode.NotAcceptable, ex.StatusCode);
            Assert.Equal(server.Url, ex.Url);
            Assert.Equal("[1,2]", ex.SentContent);
            Assert.Equal("{\"valid\":false}", ex.ResultContent);
            Assert.Equal("Bearer t1", server.Authorization);
        }

        [Fact]
        public void Get_FormatsTheUrlAndThrowsOnNonSuccessExceptForStrings()
        {
            using (var server = new OneShotServer(200, "[4,5]"))
            {
                // The "{0}" placeholder is filled with 7, giving the path "/items/7"; with no
                // token set no Authorization header is sent.
                Assert.Equal(new[] { 4, 5 }, new NetworkClient().Get<int[]>(server.Url + "items/{0}", 7));
                Assert.Equal("/items/7", server.Path);
                Assert.Null(server.Authorization);
            }

            using (var server = new OneShotServer(404, "missing"))
            {
                // For a string result a 404 body is returned as is, while the int request below
                // throws on 500.
                Assert.Equal("missing", new NetworkClient().Get<string>(server.Url));
            }

            using (var server = new OneShotServer(500, "boom"))
            {
                var ex = Assert.Throws<NetworkClientException>(() => new NetworkClient().Get<int>(server.Url));
                Assert.Equal(HttpStatusCode.InternalServerError, ex.StatusCode);
                Assert.Equal("boom", ex.ResultContent);
            }
        }

        [Fact]
        public void NothingListening_IsAnInternetConnectionException()
        {
            // FreePort frees the port it found, so nothing is listening there for the three calls.
            var url = $"http://127.0.0.1:{OneShotServer.FreePort()}/";
            var client = new NetworkClient();

            Assert.Throws<InternetConnectionException>(() => client.Get<int>(url));
            Assert.Throws<InternetConnectionException>(() => client.Post(url));
            Assert.Throws<InternetConnectionException>(() => client.Authorize(url, "a", "b"));
        }

        /// <summary>
        /// Answers the first request on a loopback port with the given status and body, and keeps
        /// what that request carried.
        /// </summary>
        private sealed class OneShotServer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            private readonly Task serving;

            public OneShotServer(int status, string body)
            {
                // HttpListener prefixes must end with "/", which the trailing slash here provides.
                Url = $"http://127.0.0.1:{FreePort()}/";
                listener.Prefixes.Add(Url);
                listener.Start();
                // The task answers only the first request; later ones get no reply.
                serving = Task.Run(async () =>
                {
                    var context = await listener.GetContextAsync();
                    using (var reader = new StreamReader(context.Request.InputStream))
                    {
                        // The request body is read in full before the response is written.
                        Body = reader.ReadToEnd();
                    }
                    Path = context.Request.Url.AbsolutePath;
                    Authorization = context.Request.Headers["Authorization"];
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.StatusCode = status;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                });
            }

            public string Url { get; }

            public string Body { get; private set; }

            public string Path { get; private set; }

            public string Authorization { get; private set; }

            public static int FreePort()
            {
                // Port 0 lets the system pick a free port; stopping the listener releases it for
                // the caller.
                var tcp = new TcpListener(IPAddress.Loopback, 0);
                tcp.Start();
                var port = ((IPEndPoint)tcp.LocalEndpoint).Port;
                tcp.Stop();
                return port;
            }

            public void Dispose()
            {
                // Closing the listener releases the port.
                listener.Close();
            }
        }
    }
}
