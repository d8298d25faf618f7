using System;
using System.Net;
using System.Net.Sockets;
using CymeVel.BusinessLogic.API;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.NetworkingService;
using Microsoft.AspNetCore.Builder;

namespace CymeVel.Tests.Host
{
    /// <summary>
    /// Starts stubs/Api in-process on a free loopback port, freshly seeded, and points the app's
    /// services at it.
    /// </summary>
    public sealed class ApiFixture : IDisposable
    {
        private readonly WebApplication app;

        public ApiFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = $"http://127.0.0.1:{port}";
            app = CymeVel.Api.Program.Build(new[] { "--urls", Url });
            app.StartAsync().GetAwaiter().GetResult();
            BaseAPIService.Url = Url;
        }

        public string Url { get; }

        /// <summary>The running API's services (its Store), for a test that must change what the server keeps.</summary>
        public IServiceProvider Services => app.Services;

        public const string Password = "cymevel123";

        /// <summary>
        /// A network client signed in as the seeded member with this email.
        /// </summary>
        public NetworkClient SignIn(string mail, ChatHubService hub = null)
        {
            var client = new NetworkClient();
            new AccountService(client, hub ?? new ChatHubService()).Login(mail, Password);
            return client;
        }

        public void Dispose()
        {
            app.StopAsync().Wait();
        }
    }
}
