/*
 * Describes a server extension by plugin name, a discovery flag and its HttpClient, plus settable
 * plugin-name metadata.
 */
using System.Net.Http;

namespace Neo4jConnect.Rest.Extensions
{
    public interface INeo4jExtension
    {
        string PluginName { get; }
        bool Discover { get; }
        HttpClient Client { get; }
    }

    public interface INeo4jExtensionMetadata 
    { 
        string PluginName{ get; set; } 
    }
}
