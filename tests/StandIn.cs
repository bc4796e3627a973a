/*
 * Runs ApiServer inside the test process and gives tests a client that sends the same key the
 * server was started with.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Struct.PIM.Api.Client;
using Struct.PIM.Api.Stub;

namespace Struct.PIM.Api.Tests
{
    /// <summary>
    /// The stand-in service started in-process on a free port with the sample seed, one per test class.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        /// <summary>
        /// Uids of seeded entries that the tests compare against; their values only need to match
        /// seed.json.
        /// </summary>
        public static readonly Guid Structure = Guid.Parse("5d2f7a90-1c3b-4e8d-b6a4-0f9e8d7c6b5a");
        public static readonly Guid Insight = Guid.Parse("3c4d5e6f-7a8b-4c9d-8e0f-1a2b3c4d5e6f");
        public static readonly Guid Catalogue = Guid.Parse("7b1e4c52-3f0a-4d7e-9a61-2c8f5e0d9b14");

        /// <summary>
        /// Port 0 lets the system pick a free port, which Url then reads from the bound addresses.
        /// </summary>
        private readonly WebApplication app = ApiServer.Start(new[] { "--urls", "http://127.0.0.1:0", "--ApiKey", "secret", "--Seed", Path.Combine(AppContext.BaseDirectory, "seed.json") });

        public string Url => app.Urls.First();

        /// <summary>
        /// Each read builds a new client with the key passed as ApiKey above.
        /// </summary>
        public StructPIMApiClient Client => new StructPIMApiClient(Url, "secret");

        public void Dispose()
        {
            app.StopAsync().GetAwaiter().GetResult();
        }
    }
}
