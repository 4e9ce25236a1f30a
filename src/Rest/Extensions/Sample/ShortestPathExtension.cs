using System.Net.Http;
using System.ComponentModel.Composition;

namespace Neo4jConnect.Rest.Extensions.Sample
{
    // Example of a plugin in the database

    [Neo4jExtension("ShortestPath")]
    [Export(typeof(INeo4jExtension))]
    public class ShortestPathExtension : Neo4jExtensionBase
    {
        /// <summary>
        /// Carries only the base name and client, with no request methods of its own.
        /// </summary>
        public ShortestPathExtension(HttpClient client)
            : base("ShortestPath", client)
        {

        }
    }
}
