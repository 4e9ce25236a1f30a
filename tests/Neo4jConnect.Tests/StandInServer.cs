using System;
using System.Diagnostics;
using System.IO;

namespace Neo4jConnect.Tests
{
    /// <summary>
    /// Runs stubs/neo4j-server.js, found by walking up from the test's folder, on a port the
    /// system picks, for as long as the tests that share it.
    /// </summary>
    public class StandInServer : IDisposable
    {
        private readonly Process process;

        public string BaseUri { get; private set; }

        public StandInServer()
        {
            var directory = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(directory.FullName, "stubs", "neo4j-server.js")))
            {
                directory = directory.Parent;
            }

            var startInfo = new ProcessStartInfo("node") { RedirectStandardOutput = true };
            startInfo.ArgumentList.Add(Path.Combine(directory.FullName, "stubs", "neo4j-server.js"));
            startInfo.ArgumentList.Add("0");
            process = Process.Start(startInfo);

            // The line reads "listening on http://localhost:PORT/db/data/".
            var line = process.StandardOutput.ReadLine();
            BaseUri = line.Substring(line.IndexOf("http", StringComparison.Ordinal));
        }

        public void Dispose()
        {
            process.Kill();
            process.Dispose();
        }
    }
}
