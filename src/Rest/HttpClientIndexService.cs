/*
 * Wraps node index REST calls over a shared HttpClient whose base address resolves the relative
 * paths. Each call accepts one expected status code, so any other becomes a Neo4jRestException,
 * and returns the response body as a string.
 */
using System;
using System.Net;
using System.Net.Http;

namespace Neo4jConnect.Rest
{
    public class HttpClientIndexService : IIndexService
    {
        private readonly HttpClient client;

        public HttpClientIndexService(HttpClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// Get indexes for nodes.
        /// </summary>
        public string GetIndexes()
        {
            return client.Get("index/node")
                .EnsureStatusCode(HttpStatusCode.OK)
                .Content.ReadAsString();
        }

        public string AddIndex(string indexData)
        {
            // The index data is sent unchanged and must already be JSON; only 201 Created is
            // accepted.
            return client.Post("index/node", new StringContent(indexData, null, "application/json"))
                .EnsureStatusCode(HttpStatusCode.Created)
                .Content.ReadAsString();
        }

        public string GetRelationshipIndexes()
        {
            return client.Get("index/relationship")
                .EnsureStatusCode(HttpStatusCode.OK)
                .Content.ReadAsString();
        }

        public string AddIndexToNode(string indexName, ulong nodeId, string key, string value)
        {
            // Only the value is escaped; indexName and key go into the path unchanged, so a slash
            // in either changes the route.
            var path = string.Format("index/node/{0}/{1}/{2}", indexName, key, Uri.EscapeDataString(value));
            Uri uri = null;
            // The node URI is built from the base address and posted as a JSON string, e.g. node
            // 12 gives the base address plus node/12 inside quotes.
            Uri.TryCreate(client.BaseAddress, string.Format("node/{0}", nodeId), out uri);

            return client.Post(path, new StringContent("\"" + uri.ToString() + "\"", null, "application/json"))
                 .EnsureStatusCode(HttpStatusCode.Created)
                 .Content.ReadAsString();
        }

        public void AddIndexToRelationship()
        {

        }

        public void RemoveIndex()
        {

        }

        public string QueryIndex(string indexName, string key, string value)
        {
            // A null value is queried as an empty segment instead of making EscapeDataString
            // throw.
            return client.Get(string.Format("index/node/{0}/{1}/{2}", indexName, key, Uri.EscapeDataString(value ?? string.Empty)))
                .EnsureStatusCode(HttpStatusCode.OK)
                .Content.ReadAsString();
        }
    }
}
