/*
 * Stores the plugin name and shared HttpClient for extension wrappers; Discover is never assigned
 * here, so it stays false.
 */
using System.Net.Http;

namespace Neo4jConnect.Rest.Extensions
{
    public abstract class Neo4jExtensionBase : INeo4jExtension
    {
        public string PluginName { get; private set; }
        public bool Discover { get; private set; }
        public HttpClient Client { get; private set; }

        public Neo4jExtensionBase(string pluginName, HttpClient client)
        {
            this.PluginName = pluginName;
            this.Client = client;
        }
    }
}
