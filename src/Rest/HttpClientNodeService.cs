/*
 * Maps node operations onto REST paths relative to the HttpClient's base address and returns
 * response bodies as raw strings, leaving JSON parsing to callers. Each call passes the status it
 * expects to EnsureStatusCode before any body is read: 200 OK for reads, 201 Created for creation,
 * and 204 No Content for property writes, removals and deletes. Property-level methods address
 * node/{id}/properties/{name}, and whole-set methods address node/{id}/properties.
 */
using System.ComponentModel.Composition;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;

namespace Neo4jConnect.Rest
{
    public class HttpClientNodeService : INodeService
    {
        private readonly HttpClient client;

        public HttpClientNodeService(HttpClient client)
        {
            this.client = client;
        }

        public string GetRoot()
        {
            // An empty relative path targets the client's base address itself.
            return client.Get(string.Empty)
                            .EnsureStatusCode(HttpStatusCode.OK)
                            .Content.ReadAsString();
        }

        public string Create()
        {
            // Delegates with an empty string, so no property data is sent in the body.
            return Create(string.Empty);
        }

        public string Create(string nodeData)
        {
            // nodeData is sent as the request body unchanged, and the body of the 201 reply is
            // returned.
            return client.Post("node", new StringContent(nodeData))
                         .EnsureStatusCode(HttpStatusCode.Created)
                         .Content.ReadAsString();
        }

        public string Get(ulong nodeId)
        {
            return client.Get(string.Format("node/{0}", nodeId))
                         .EnsureStatusCode(HttpStatusCode.OK)
                         .Content.ReadAsString();
        }

        public void SetProperties(ulong nodeId, string nodeData)
        {
            client.Put(string.Format("node/{0}/properties", nodeId), new StringContent(nodeData))
                  .EnsureStatusCode(HttpStatusCode.NoContent);
        }

        public string GetProperties(ulong nodeId)
        {
            // Accepts 204 as well as 200, so a reply without content is not treated as a failure.
            return client.Get(string.Format("node/{0}/properties", nodeId))
                         .EnsureStatusCode(HttpStatusCode.OK, HttpStatusCode.NoContent)
                         .Content.ReadAsString();
        }

        public void RemoveProperties(ulong nodeId)
        {
            client.Delete(string.Format("node/{0}/properties", nodeId))
                  .EnsureStatusCode(HttpStatusCode.NoContent);
        }

        public void SetProperty(ulong nodeId, string propertyName, string propertyValue)
        {
            // propertyName goes into the path as given; for node 5 and name "age" the path is
            // node/5/properties/age.
            var resourcePath = string.Format("node/{0}/properties/{1}", nodeId, propertyName);
            // The value is quoted and escaped to form a JSON string.
            client.Put(resourcePath, new StringContent(JsonConvert.ToString(propertyValue)))
                  .EnsureStatusCode(HttpStatusCode.NoContent);
        }

        public string GetProperty(ulong nodeId, string propertyName)
        {
            return client.Get(string.Format("node/{0}/properties/{1}", nodeId, propertyName))
                         .EnsureStatusCode(HttpStatusCode.OK).Content.ReadAsString();
        }

        public void RemoveProperty(ulong nodeId, string propertyName)
        {
            client.Delete(string.Format("node/{0}/properties/{1}", nodeId, propertyName))
                  .EnsureStatusCode(HttpStatusCode.NoContent);
        }

        public void Delete(ulong nodeId)
        {
            // Id 0 is skipped, so Delete(0) sends no request and returns normally; any larger id
            // is deleted.
            if (nodeId > 0)
            {
                client.Delete(string.Format("node/{0}", nodeId))
                      .EnsureStatusCode(HttpStatusCode.NoContent);
            }
        }
    }
}
