/*
 * Gives each test its own SQLite database in a fresh temporary folder, built from TestDragDrop.sql
 * and named as |DataDirectory|. Server adds a WebHost on a free loopback port over that database.
 * Parallelization is disabled because DataDirectory is set on the whole AppDomain, so tests
 * running side by side would redirect each other's connections.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.DomainServices.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A temporary |DataDirectory| holding TestDragDrop.db made from App_Data/TestDragDrop.sql.
    /// </summary>
    public class Database : IDisposable
    {
        private readonly string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public Database()
        {
            Directory.CreateDirectory(this.directory);
            AppDomain.CurrentDomain.SetData("DataDirectory", this.directory);
            // The whole seed script runs as one command, and its result is discarded.
            this.Scalar(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestDragDrop.sql")));
        }

        /// <summary>
        /// Opens a new connection per call and returns the first column of the first row, or null
        /// when there is none. Seeding, assertions and setup statements such as triggers all go
        /// through here.
        /// </summary>
        public object Scalar(string sql)
        {
            using (DbConnection connection = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection())
            {
                connection.ConnectionString = "Data Source=" + Path.Combine(this.directory, "TestDragDrop.db");
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = sql;
                return command.ExecuteScalar();
            }
        }

        public virtual void Dispose()
        {
            Directory.Delete(this.directory, true);
        }
    }

    /// <summary>
    /// The web host serving the temporary database on a free loopback port.
    /// </summary>
    public class Server : Database
    {
        private readonly HttpListener host;

        public Server()
        {
            // Binding to port 0 lets the OS pick a free port. The probe is stopped again so that
            // HttpListener can claim the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            this.Address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            this.host = WebHost.Start(this.Address);
        }

        public string Address { get; private set; }

        public override void Dispose()
        {
            // Closing the listener makes GetContext fail while IsListening is false, which ends
            // the serving thread's loop quietly. Only then is the folder removed.
            this.host.Close();
            base.Dispose();
        }
    }
}
