/*
 * Main drives the library once against the server at baseUri: it saves three named nodes, links
 * them in a KNOWS chain, and lists each node's relationships. It then walks the chain from the
 * first node and indexes the names for a full-text search on "smith". Finally it lists every named
 * node in the database and removes the three nodes and their relationships. Each call is a
 * blocking HTTP request, so the steps run strictly in order.
 */
using System;
using System.Collections.Generic;
using Neo4jConnect;
using Neo4jConnect.Plugins;
using Neo4jConnect.Traversal;

namespace Example
{
    /// <summary>
    /// The member names are sent to the server as the relationship types.
    /// </summary>
    public enum RelationshipTypes
    {
        KNOWS
    }

    public class Program
    {
        /// <summary>
        /// Builds a small graph through the library, reads it back in each way it offers, then
        /// deletes what it made.
        /// </summary>
        public static void Main(string[] args)
        {
            // With no argument, the server is expected at the default local address with its
            // /db/data/ root.
            var baseUri = args.Length > 0 ? args[0] : "http://localhost:7474/db/data/";
            var graphDatabase = new GraphDatabaseService(baseUri);

            Console.WriteLine("Root node: {0}", graphDatabase.GetRootNode());

            var nodes = new List<Node>();
            foreach (var name in new[] { "Alice Smith", "Bob Jones", "Carol Smith" })
            {
                var node = graphDatabase.CreateNode();
                node.SetProperty("name", name);
                // Save sends the node and its properties; before it, the node has no Id, and
                // reading Id throws.
                node.Save();
                nodes.Add(node);
            }

            // The chain is Alice -> Bob -> Carol, so Bob is the end of one relationship and the
            // start of the other.
            nodes[0].CreateRelationshipTo(nodes[1], RelationshipTypes.KNOWS);
            nodes[1].CreateRelationshipTo(nodes[2], RelationshipTypes.KNOWS);

            foreach (var node in nodes)
            {
                // With no direction given, both incoming and outgoing relationships are listed, so
                // Bob prints two lines and Alice and Carol one each.
                foreach (var relationship in node.GetRelationships())
                {
                    Console.WriteLine("{0}: {1}", node.GetProperty("name"), relationship);
                }
            }

            // Following only outgoing KNOWS links for two steps and leaving out the start node,
            // the walk from Alice reaches Bob at depth 1 and Carol at depth 2.
            var traversal = new TraversalBuilder()
                .WithRelationship(RelationshipTypes.KNOWS, RelationshipDirection.Out)
                .WithReturn(BuiltInReturnableEvaluatorType.AllButStartNode)
                .WithMaxDepth(2);
            foreach (var node in nodes[0].Traverse(traversal))
            {
                Console.WriteLine("Reached from {0}: {1}", nodes[0].GetProperty("name"), node.GetProperty("name"));
            }

            var indexService = new LuceneIndexService(graphDatabase);
            foreach (var node in nodes)
            {
                // Only the name property is indexed, so the search below can only match on names.
                indexService.AddIndex(node, "name");
            }
            // The index matches a single word regardless of case, so "smith" should find Alice
            // Smith and Carol Smith but not Bob Jones.
            foreach (var node in indexService.GetNodes("name", "smith"))
            {
                Console.WriteLine("Found for \"smith\": {0}", node.GetProperty("name"));
            }

            // The database can hold nodes other than these three, so nodes without a name property
            // are skipped.
            foreach (var node in graphDatabase.GetAllNodes())
            {
                if (node.HasProperty("name"))
                {
                    Console.WriteLine("In the database: {0}", node.GetProperty("name"));
                }
            }

            // Loaded again, since each node's cached relationships go stale as its neighbours are
            // deleted.
            foreach (var node in nodes)
            {
                graphDatabase.GetNode(node.Id).DeleteWithRelationships();
            }
        }
    }
}
