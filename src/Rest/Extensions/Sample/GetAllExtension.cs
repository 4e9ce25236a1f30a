/*
 * Sample client for a server extension: each method posts an empty body to one of the GetAll
 * plugin's endpoints and returns the raw response text.
 */
using System.ComponentModel.Composition;
using System.Net;
using System.Net.Http;

namespace Neo4jConnect.Rest.Extensions.Sample
{
    [Export(typeof(INeo4jExtension))]
    [Neo4jExtension("GetAll")]
    public class GetAllExtension : Neo4jExtensionBase
    {
        public GetAllExtension(HttpClient client)
            : base("GetAll", client)
        { }

        public string GetAllNodes()
        {
            // EnsureStatusCode is given 200 OK as the only expected status, and the body is read
            // as text only after that check.
            return Client.Post("ext/GetAll/graphdb/get_all_nodes", new StringContent(string.Empty))
                         .EnsureStatusCode(HttpStatusCode.OK)
                         .Content.ReadAsString();
        }

        public string GetAllRelationships()
        {
            return Client.Post("ext/GetAll/graphdb/getAllRelationships", new StringContent(string.Empty))
                         .EnsureStatusCode(HttpStatusCode.OK)
                         .Content.ReadAsString();
        }
    }
}
