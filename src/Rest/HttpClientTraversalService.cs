/*
 * Posts a traversal description for a start node, such as the JSON that TraversalBuilder produces,
 * and returns the response body as text once the status is 200 OK.
 */
using System.ComponentModel.Composition;
using System.Net;
using System.Net.Http;

namespace Neo4jConnect.Rest
{
    [Export(typeof(ITraversalService))]
    public class HttpClientTraversalService : ITraversalService
    {
        private readonly HttpClient client;

        public HttpClientTraversalService(HttpClient client)
        {
            this.client = client;
        }

        public string Traverse(ulong nodeId, TraversalReturnType returnType, string traversalData)
        {
            // The return type lower-cased becomes the last path segment; traversalData is the
            // traversal description as JSON.
            return client.Post(string.Format("node/{0}/traverse/{1}", nodeId, returnType.ToString().ToLower()), new StringContent(traversalData))
                         .EnsureStatusCode(HttpStatusCode.OK)
                         .Content.ReadAsString();
        }
    }
}
