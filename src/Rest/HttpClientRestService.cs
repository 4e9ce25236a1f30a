/*
 * Builds one HttpClient for a REST base URI and shares it across the node, relationship, index,
 * traversal and extension services and the extension manager. The shorter constructors chain down
 * to the full one; when no buffer limit is given, int.MaxValue is used.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Neo4jConnect.Rest.Extensions;

namespace Neo4jConnect.Rest
{
    public class HttpClientRestService : IRestService
    {
        private HttpClient client;

        /// <summary>
        /// Returns the address as set; without a trailing slash, relative paths such as index/node
        /// resolve against the parent segment, replacing the last one.
        /// </summary>
        public string BaseUri { get { return client.BaseAddress.ToString(); } }

        public INodeService Node { get; private set; }
        public IRelationshipService Relationship { get; private set; }
        public IIndexService Index { get; private set; }
        public ITraversalService Traversal { get; private set; }
        public IExtensionService Extension { get; private set; }

        public IExtensionManager ExtensionManager { get; private set; }

        public HttpClientRestService(string baseUri)
            : this(new System.Uri(baseUri))
        {

        }

        public HttpClientRestService(System.Uri baseUri)
            : this(baseUri, int.MaxValue)
        {

        }

        public HttpClientRestService(System.Uri baseUri, int maxResponseContentBufferSize)
        {
            this.client = new HttpClient();
            this.client.BaseAddress = baseUri;
            this.client.MaxResponseContentBufferSize = int.MaxValue; // Get around size limitation
            this.client.MaxResponseContentBufferSize = maxResponseContentBufferSize;
            // Every request asks for JSON through this default Accept header, which each service
            // inherits through the shared client.
            this.client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // The services are created after the client is fully configured, since each keeps the
            // same client instance.
            this.Node = new HttpClientNodeService(this.client);
            this.Relationship = new HttpClientRelationshipService(this.client);
            this.Index = new HttpClientIndexService(this.client);
            this.Traversal = new HttpClientTraversalService(this.client);
            this.Extension = new HttpClientExtensionService(this.client);
            this.ExtensionManager = new ExtensionManager(this.client);
        }
    }
}
