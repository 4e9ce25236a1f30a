/*
 * Maps relationship operations onto REST paths under relationship/{id}, plus creation and listing
 * under node/{id}/relationships, and returns raw response text. Each call names the status it
 * expects to EnsureStatusCode: 201 for creation, 200 for reads and 204 for writes and deletes.
 * Unlike the node service, Delete here sends a request for every id, 0 included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;

namespace Neo4jConnect.Rest
{
    public class HttpClientRelationshipService : IRelationshipService
    {
        private readonly HttpClient client;

        public HttpClientRelationshipService(HttpClient client)
        {
            this.client = client;
        }

        public string Create(ulong nodeId, string relationshipData)
        {
            // Creation posts to the node's relationships collection, with relationshipData as the
            // body unchanged.
            return client.Post(string.Format("node/{0}/relationships", nodeId), new StringContent(relationshipData))
                            .EnsureStatusCode(HttpStatusCode.Created)
                            .Content.ReadAsString();
        }

        public void SetProperties(ulong relationshipId, string relationshipData)
        {
            var resourcePath = string.Format("relationship/{0}/properties", relationshipId);
            // This is the only request body in the document labelled application/json; the other
            // StringContent calls give no media type.
            client.Put(resourcePath, new StringContent(relationshipData, null, "application/json"))
                  .EnsureStatusCode(HttpStatusCode.NoContent);
        }

        public string GetProperties(ulong relationshipId)
        {
            // Accepts 204 as well as 200, so a reply without content is not treated as a failure.
            return client.Get(string.Format("relationship/{0}/properties", relationshipId))
                         .EnsureStatusCode(HttpStatusCode.OK, HttpStatusCode.NoContent)
                         .Content.ReadAsString();
        }

        public void RemoveProperties(ulong relationshipId)
        {
            client.Delete(string.Format("relationship/{0}/properties", relationshipId))
                  .EnsureStatusCode(HttpStatusCode.NoContent);
        }

        public void SetProperty(ulong relationshipId, string propertyName, string propertyValue)
        {
            // For relationship 9 and name "since" the path is relationship/9/properties/since.
            var resourcePath = string.Format("relationship/{0}/properties/{1}", relationshipId, propertyName);
            // The value is wrapped in double quotes and escaped to make it a JSON string.
            client.Put(resourcePath, new StringContent(JsonConvert.ToString(propertyValue)))
                  .EnsureStatusCode(HttpStatusCode.NoContent);
        }

        public string GetProperty(ulong relationshipId, string propertyName)
        {
            return client.Get(string.Format("relationship/{0}/properties/{1}", relationshipId, propertyName))
                         .EnsureStatusCode(HttpStatusCode.OK).Content.ReadAsString();
        }

        public void RemoveProperty(ulong relationshipId, string propertyName)
        {
            client.Delete(string.Format("relationship/{0}/properties/{1}", relationshipId, propertyName))
                  .EnsureStatusCode(HttpStatusCode.NoContent);
        }

        public void Delete(ulong relationshipId)
        {
            client.Delete(string.Format("relationship/{0}", relationshipId))
                  .EnsureStatusCode(HttpStatusCode.NoContent);
        }

        public string GetRelationshipsOnNode(ulong nodeId, RelationshipDirection relationshipDirection, IEnumerable<string> relationshipTypes)
        {
            string resourcePath = string.Empty;

            // Count() enumerates the sequence, so a null relationshipTypes throws here, while an
            // empty one selects the path without a type segment.
            if (relationshipTypes.Count() > 0)
            {
                // Aggregate joins the names with '&', so ["KNOWS", "LIKES"] becomes "KNOWS&LIKES";
                // a single name is returned unchanged.
                var allTypes = relationshipTypes.Aggregate((rt1, rt2) => rt1 + "&" + rt2);
                // For node 7, Out and those types the path is
                // node/7/relationships/out/KNOWS&LIKES; the segment is the enum name lower-cased,
                // which equals its Description for all three members.
                resourcePath = string.Format("node/{0}/relationships/{1}/{2}", nodeId, relationshipDirection.ToString().ToLower(), allTypes);
            }
            else
            {
                // With no types, node 7 and All give node/7/relationships/all.
                resourcePath = string.Format("node/{0}/relationships/{1}", nodeId, relationshipDirection.ToString().ToLower());
            }

            return client.Get(resourcePath)
                         .EnsureStatusCode(HttpStatusCode.OK)
                         .Content.ReadAsString();
        }
    }
}
