/*
 * Runs the web program in-process against a fresh SQLite file in the temp folder, publishes its
 * real address through the SITE_ADDRESS environment variable, and on dispose stops it and deletes
 * the file. The variable is process-wide, so test parallelization is turned off to keep two sites
 * from overwriting it.
 */
extern alias site;

using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Data.Sqlite;
using ValidationSystem.Web;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValidationSystem.Tests
{
    /// <summary>
    /// The site on a free loopback port with a database of its own; the client's setting points at it.
    /// </summary>
    internal sealed class TestSite : IDisposable
    {
        private readonly string database = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        private readonly WebApplication app;

        public TestSite()
        {
            // Port 0 lets the system pick a free port.
            this.app = site::ValidationSystem.Web.Program.Build(new[] { "--urls=http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning", "--ConnectionStrings:DemonstrInValEntities=Data Source=" + this.database });
            this.app.StartAsync().Wait();
            // Only after the start do Urls hold the bound port.
            this.Address = this.app.Urls.First() + "/";
            Environment.SetEnvironmentVariable("SITE_ADDRESS", this.Address);
        }

        public const string Service = "DataService.axd/ValidationSystem-Web-NorthwindService/";

        public string Address { get; private set; }

        public static NorthwindContext Load()
        {
            NorthwindContext context = new NorthwindContext();
            context.LoadProducts();
            return context;
        }

        public void Dispose()
        {
            this.app.DisposeAsync().AsTask().Wait();
            // Pooled connections can keep the file open and make the delete fail.
            SqliteConnection.ClearAllPools();
            File.Delete(this.database);
        }
    }
}
