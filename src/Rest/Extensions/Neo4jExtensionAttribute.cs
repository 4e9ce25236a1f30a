/*
 * MEF export attribute that registers a class as an INeo4jExtension under the plugin name, and
 * keeps that name for reading.
 */
using System.ComponentModel.Composition;

namespace Neo4jConnect.Rest.Extensions
{
    public class Neo4jExtensionAttribute : ExportAttribute
    {
        public string PluginName { get; private set; }

        public Neo4jExtensionAttribute(string pluginName)
            : base(pluginName, typeof(INeo4jExtension))
        {
            PluginName = pluginName;
        }
    }
}
