/*
 * Reads the server's extension listing over HTTP. GetExtensions fetches the "ext" resource and
 * GetExtensionInfo fetches "ext/{name}", and each returns the response body as text after checking
 * for 200 OK.
 */
using System.Net;
using System.Net.Http;

namespace Neo4jConnect.Rest
{
    public class HttpClientExtensionService : IExtensionService
    {
        private readonly HttpClient client;

        public HttpClientExtensionService(HttpClient client)
        {
            this.client = client;
        }

        public string GetExtensions()
        {
            return client.Get("ext")
                         .EnsureStatusCode(HttpStatusCode.OK)
                         .Content.ReadAsString();
        }

        public string GetExtensionInfo(string extensionName)
        {
            // extensionName is placed into the path as given, so "GetAll" yields "ext/GetAll".
            return client.Get(string.Format("ext/{0}", extensionName))
                         .EnsureStatusCode(HttpStatusCode.OK)
                         .Content.ReadAsString();
        }
    }
}
