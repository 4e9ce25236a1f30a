/*
 * Lists every node or relationship by calling the GetAllExtension found through the REST service's
 * extension manager. Its JSON array is parsed and each entry becomes an element bound to the
 * service and filled from that entry. Both methods are iterators, so the lookup, the request and
 * the "Extension not installed" exception happen only when enumeration starts, not at the call.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Neo4jConnect.Rest.Extensions.Sample;

namespace Neo4jConnect.Plugins
{
    public static class GraphDatabaseServiceExtensions
    {
        public static IEnumerable<Node> GetAllNodes(this IGraphDatabaseService graphDatabaseService)
        {
            var getAllExtension = graphDatabaseService.RestService.ExtensionManager.GetExtension<GetAllExtension>();

            if (getAllExtension != null)
            {
                var json = getAllExtension.GetAllNodes();
                // Each array item must be a JSON object; the cast throws for any other token.
                foreach (JObject value in JArray.Parse(json))
                {
                    var node = new Node();
                    // The cast needs the concrete GraphDatabaseService; any other
                    // IGraphDatabaseService implementation throws InvalidCastException here.
                    node.Init((GraphDatabaseService)graphDatabaseService);
                    node.ReadJson(value);
                    yield return node;
                }
            }
            else
            {
                throw new Exception("Extension not installed");
            }
        }

        public static IEnumerable<Relationship> GetAllRelationships(this IGraphDatabaseService graphDatabaseService)
        {
            var getAllExtension = graphDatabaseService.RestService.ExtensionManager.GetExtension<GetAllExtension>();

            if (getAllExtension != null)
            {
                var json = getAllExtension.GetAllRelationships();
                foreach (JObject value in JArray.Parse(json))
                {
                    var relationship = new Relationship();
                    relationship.Init((GraphDatabaseService)graphDatabaseService);
                    relationship.ReadJson(value);
                    yield return relationship;
                }
            }
            else
            {
                throw new Exception("Extension not installed");
            }
        }
    }
}
