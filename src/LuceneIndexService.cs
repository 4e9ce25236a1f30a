/*
 * Manages a single Lucene index named "fulltext" and reads nodes back from it. The constructor
 * registers the index on every construction. AddIndex indexes one property of a node, and GetNodes
 * lazily turns the query result array into nodes bound to the service.
 */
using System;
using System.Collections.Generic;
using Neo4jConnect.Rest;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Neo4jConnect
{
    public class LuceneIndexService : IIndexService
    {
        private readonly GraphDatabaseService graphDatabaseService;

        public LuceneIndexService(IGraphDatabaseService graphDatabaseService)
        {
            // The cast needs the concrete GraphDatabaseService; any other implementation throws
            // InvalidCastException.
            this.graphDatabaseService = (GraphDatabaseService) graphDatabaseService;

            // Builds {"name":"fulltext","config":{"type":"fulltext","provider":"lucene"}} through
            // dynamic JObject members.
            dynamic indexConfig = new JObject();
            indexConfig.name = "fulltext";
            indexConfig.config = new JObject();
            indexConfig.config.type = "fulltext";
            indexConfig.config.provider = "lucene";

            var provider = JsonConvert.SerializeObject(indexConfig);
            
            this.graphDatabaseService.RestService.Index.AddIndex(provider);
        }

        public void AddIndex(Node node, string key)
        {
            // Indexes the value the property has right now, so a later change is not reflected
            // until this is called again.
            graphDatabaseService.RestService.Index.AddIndexToNode("fulltext",node.Id,key,node.GetProperty(key));
        }

        public IEnumerable<Node> GetNodes(string key, string value)
        {
            var json = graphDatabaseService.RestService.Index.QueryIndex("fulltext", key, value);

            foreach (JToken jsonNode in JArray.Parse(json))
            {
                Node node = new Node();
                node.Init(graphDatabaseService);
                node.ReadJson(jsonNode);

                yield return node;
            }
        }
    }
}
