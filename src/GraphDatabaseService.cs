/*
 * Maps Neo4j REST JSON to Node, RootNode and Relationship objects, and turns their property sets
 * back into JSON request bodies. Each element built here is bound to this service through Init
 * before ReadJson runs, so its later Save, Delete or relationship calls come back through the same
 * service. All traffic goes through the Node, Relationship, Traversal and Index sections of the
 * injected IRestService, and the string and Uri constructors wrap an HttpClientRestService.
 * GetRelationshipsOnNode and Traverse are iterators, so their REST call runs only when the result
 * is first enumerated, not when the method is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Neo4jConnect.Rest;
using Neo4jConnect.Traversal;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Neo4jConnect
{
    public class GraphDatabaseService : IGraphDatabaseService
    {
        private readonly IRestService restService;

        public IRestService RestService
        {
            get { return restService; }
        }

        public GraphDatabaseService(string baseUri)
            : this(new HttpClientRestService(baseUri))
        {
        }

        public GraphDatabaseService(Uri baseUri)
            : this(new HttpClientRestService(baseUri))
        {
        }

        public GraphDatabaseService(IRestService restService)
        {
            this.restService = restService;
        }

        public RootNode GetRootNode()
        {
            var response = restService.Node.GetRoot();
            var node = new RootNode();
            // Init must come before ReadJson so the node is already bound to this service when it
            // fills itself from the response.
            node.Init(this);
            node.ReadJson(JObject.Parse(response));
            return node;
        }

        /// <summary>
        /// No REST call happens here; the node exists only locally until its Save reaches the
        /// internal CreateNode below.
        /// </summary>
        public T CreateNode<T>() where T : Node, new ()
        {
            var node = new T();
            node.Init(this);
            return node;
        }

        internal void CreateNode(Node node)
        {
            var properties = new JObject();
            foreach (var property in node.GetProperties())
            {
                properties.Add(new JProperty(property.Key, property.Value));
            }

            var response = restService.Node.Create(properties.ToString());
            // Reading the response sets SelfUri, so the next Save on this node sends an update
            // instead of a second create.
            node.ReadJson(JObject.Parse(response));
        }

        internal void DeleteNode(ulong nodeId)
        {
            restService.Node.Delete(nodeId);
        }
        
        public T GetNode<T>(ulong nodeId) where T : Node, new()
        {
            var response = restService.Node.Get(nodeId);
            var node = new T();
            node.Init(this);
            node.ReadJson(JObject.Parse(response));
            return node;
        }

        internal IEnumerable<Relationship> GetRelationshipsOnNode(ulong id)
        {
            // Asks for relationships in every direction with an empty type list.
            var json = restService.Relationship.GetRelationshipsOnNode(id, RelationshipDirection.All, Enumerable.Empty<string>());

            // Iterator body: the request above is sent only on first enumeration, and again on
            // each new enumeration.
            foreach (JObject jsonRelationship in JArray.Parse(json))
            {
                Relationship relationship = new Relationship();
                relationship.Init(this);
                relationship.ReadJson(jsonRelationship);

                yield return relationship;
            }
        }

        internal void SetNodeProperties<T>(T node) where T : Node
        {
            var properties = new JObject();
            foreach (var property in node.GetProperties())
            {
                properties.Add(new JProperty(property.Key, property.Value));
            }

        	// The whole current property set is sent, not just the changed keys.
        	restService.Node.SetProperties(node.Id, properties.ToString());
        }

		internal void SetRelationshipProperties<T>(T relationship) where T : Relationship
		{
			var properties = new JObject();
			foreach (var property in relationship.GetProperties())
			{
				properties.Add(new JProperty(property.Key, property.Value));
			}

			restService.Relationship.SetProperties(relationship.Id, properties.ToString());
		}

		public void DeleteRelationship(ulong relationshipId)
        {
            restService.Relationship.Delete(relationshipId);
        }

        public Relationship CreateRelationship<T>(T fromNode, string relationshipType, T toNode) where T : Node
        {
            var properties = new JObject();
            // The target is referenced by the path of its SelfUri, so toNode must already be
            // saved; a null SelfUri throws here.
            properties.Add(new JProperty("to", toNode.SelfUri.AbsolutePath));
            // An empty data object creates the relationship with no properties.
            properties.Add(new JProperty("data", new JObject()));
            properties.Add(new JProperty("type", relationshipType));

            var response = restService.Relationship.Create(fromNode.Id, properties.ToString());

            var relationship = new Relationship();
            relationship.Init(this);
            relationship.ReadJson(JToken.Parse(response));
            return relationship;
        }

        public IEnumerable<Node> Traverse(ulong nodeId, TraversalBuilder builder)
        {
            // builder.Build() supplies the request body, and results are asked for as nodes.
            var json = restService.Traversal.Traverse(nodeId, TraversalReturnType.Node, builder.Build());

            foreach (JObject jsonNode in JArray.Parse(json))
            {
                Node node = new Node();
                node.Init(this);
                node.ReadJson(jsonNode);

                yield return node;
            }
        }
    }
}
