/*
 * Each test makes its own nodes through SaveNode and asserts only about those, because the server
 * keeps everything earlier tests made. Results are compared as sorted id arrays from Ids, so the
 * order the server returns elements in never matters. Some tests use the typed Node and
 * Relationship objects, and others call RestService directly, which returns raw JSON text that the
 * tests parse with Newtonsoft. Server errors surface as Neo4jRestException carrying the HTTP
 * status, which the tests check for 404 and 409.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Neo4jConnect.Plugins;
using Neo4jConnect.Rest;
using Neo4jConnect.Traversal;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Neo4jConnect.Tests
{
    /// <summary>
    /// The member names are the type strings the server stores, so KNOWS comes back as "KNOWS".
    /// </summary>
    public enum TestRelationship
    {
        KNOWS,
        LIKES
    }

    /// <summary>
    /// Every test goes through GraphDatabaseService, or its RestService, over HTTP to the
    /// stand-in server, which all the tests share.
    /// </summary>
    public class GraphDatabaseServiceTests : IClassFixture<StandInServer>
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets a fresh service on the
        /// shared server.
        /// </summary>
        private readonly GraphDatabaseService graphDatabase;

        public GraphDatabaseServiceTests(StandInServer server)
        {
            graphDatabase = new GraphDatabaseService(server.BaseUri);
        }

        /// <summary>
        /// Arguments alternate name and value: ("name", "Ann", "age", "42") sets name=Ann at i=0
        /// and age=42 at i=2. An odd count makes namesAndValues[i + 1] run past the end of the
        /// array.
        /// </summary>
        private Node SaveNode(params string[] namesAndValues)
        {
            var node = graphDatabase.CreateNode();
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                node.SetProperty(namesAndValues[i], namesAndValues[i + 1]);
            }
            node.Save();
            return node;
        }

        /// <summary>
        /// Sorting makes the comparison order-free: elements with ids 7 and 5 give [5, 7] whichever
        /// comes first.
        /// </summary>
        private static ulong[] Ids(IEnumerable<Neo4jElement> elements)
        {
            return elements.Select(element => element.Id).OrderBy(id => id).ToArray();
        }

        [Fact]
        public void RootNodeHasIdZero()
        {
            Assert.Equal(0UL, graphDatabase.GetRootNode().Id);
        }

        [Fact]
        public void SavedNodeReadsBack()
        {
            var node = SaveNode("name", "Ann", "age", "42");

            var read = graphDatabase.GetNode(node.Id);

            Assert.Equal("Ann", read.GetProperty("name"));
            // The age was saved as the string "42" but reads back as the int 42 through
            // GetProperty<int>.
            Assert.Equal(42, read.GetProperty<int>("age"));
        }

        [Fact]
        public void SaveReplacesTheStoredProperties()
        {
            var node = SaveNode("kept", "1", "changed", "old", "removed", "x");
            node.SetProperty("changed", "new");
            node.RemoveProperty("removed");
            node.SetProperty("added", "y");
            // The second Save replaces the stored set instead of merging into it, so "removed"
            // must be gone afterward.
            node.Save();

            var properties = graphDatabase.GetNode(node.Id).GetProperties().OrderBy(p => p.Key);

            // Both sides are sorted by key because dictionary enumeration order is not fixed.
            Assert.Equal(new Dictionary<string, string> { { "added", "y" }, { "changed", "new" }, { "kept", "1" } }.OrderBy(p => p.Key), properties);
        }

        [Fact]
        public void DeleteNeedsTheRelationshipsGoneFirst()
        {
            var node = SaveNode();
            var other = SaveNode();
            node.CreateRelationshipTo(other, TestRelationship.KNOWS);

            // A node that still has a relationship can't be deleted; the server answers 409
            // Conflict.
            Assert.Equal(HttpStatusCode.Conflict, Assert.Throws<Neo4jRestException>(() => node.Delete()).StatusCode);

            node.DeleteWithRelationships();
            Assert.Equal(HttpStatusCode.NotFound, Assert.Throws<Neo4jRestException>(() => graphDatabase.GetNode(node.Id)).StatusCode);
            // DeleteWithRelationships also removes the link, so the other end is left with no
            // relationships.
            Assert.Empty(graphDatabase.GetNode(other.Id).GetRelationships());
        }

        [Fact]
        public void RelationshipsAreListedAndFilteredOnBothEnds()
        {
            var node = SaveNode();
            var known = SaveNode();
            var liked = SaveNode();
            var knows = node.CreateRelationshipTo(known, TestRelationship.KNOWS);
            var likes = node.CreateRelationshipTo(liked, TestRelationship.LIKES);

            Assert.Equal("KNOWS", knows.Type);
            Assert.Equal(node.SelfUri, knows.StartUri);
            Assert.Equal(known.SelfUri, knows.EndUri);
            // The format is e[relationship id][start id-TYPE->end id]; relationship 9 from node 4
            // to node 5 gives "e[9][4-KNOWS->5]".
            Assert.Equal(string.Format("e[{0}][{1}-KNOWS->{2}]", knows.Id, node.Id, known.Id), knows.ToString());
            Assert.Equal(Ids(new[] { knows, likes }), Ids(node.GetRelationships()));
            // The end node lists the relationship too, as an incoming one.
            Assert.Equal(new[] { knows.Id }, Ids(known.GetRelationships()));

            Assert.Equal(Ids(new[] { knows, likes }), Ids(node.GetRelationships(RelationshipDirection.Out)));
            Assert.Empty(node.GetRelationships(RelationshipDirection.In));
            Assert.Equal(new[] { knows.Id }, Ids(known.GetRelationships(RelationshipDirection.In)));
            Assert.Empty(known.GetRelationships(RelationshipDirection.Out));
            // All gives the same result as passing no direction.
            Assert.Equal(new[] { knows.Id }, Ids(known.GetRelationships(RelationshipDirection.All)));
            // A type filter given without a direction matches in both directions.
            Assert.Equal(new[] { likes.Id }, Ids(node.GetRelationships(TestRelationship.LIKES)));
            Assert.Equal(new[] { knows.Id }, Ids(node.GetRelationships(RelationshipDirection.Out, TestRelationship.KNOWS)));
            // liked has only an incoming LIKES, so asking for outgoing LIKES finds nothing.
            Assert.Empty(liked.GetRelationships(RelationshipDirection.Out, TestRelationship.LIKES));
        }

        [Fact]
        public void RelationshipPropertiesAreSavedAndTheRelationshipDeleted()
        {
            var relationship = SaveNode().CreateRelationshipTo(SaveNode(), TestRelationship.KNOWS);
            relationship.SetProperty("since", "2001");
            relationship.Save();

            // RestService returns the response body as JSON text, which is why it is parsed here.
            var stored = JObject.Parse(graphDatabase.RestService.Relationship.GetProperties(relationship.Id));
            Assert.Equal("2001", (string)stored["since"]);

            // Quotes and a backslash must survive the round trip, so the value has to be
            // JSON-escaped when sent.
            graphDatabase.RestService.Relationship.SetProperty(relationship.Id, "note", "say \"hi\" \\ bye");
            Assert.Equal("say \"hi\" \\ bye", (string)JToken.Parse(graphDatabase.RestService.Relationship.GetProperty(relationship.Id, "note")));

            relationship.Delete();
            Assert.Equal(HttpStatusCode.NotFound, Assert.Throws<Neo4jRestException>(() => graphDatabase.RestService.Relationship.GetProperties(relationship.Id)).StatusCode);
        }

        [Fact]
        public void TraversalFollowsDepthDirectionAndReturnFilter()
        {
            var first = SaveNode("name", "first");
            var middle = SaveNode("name", "middle");
            var last = SaveNode("name", "last");
            first.CreateRelationshipTo(middle, TestRelationship.KNOWS);
            middle.CreateRelationshipTo(last, TestRelationship.KNOWS);

            // With no WithMaxDepth, only depth 1 is reached, so last is missing, and All includes
            // the start node.
            Assert.Equal(Ids(new[] { first, middle }), Ids(first.Traverse(new TraversalBuilder()
                .WithRelationship(TestRelationship.KNOWS).WithReturn(BuiltInReturnableEvaluatorType.All))));
            Assert.Equal(Ids(new[] { middle, last }), Ids(first.Traverse(new TraversalBuilder().WithMaxDepth(2)
                .WithRelationship(TestRelationship.KNOWS).WithReturn(BuiltInReturnableEvaluatorType.AllButStartNode))));
            // From middle, following only incoming KNOWS leads back to first.
            Assert.Equal(Ids(new[] { first }), Ids(middle.Traverse(new TraversalBuilder().WithOrder(TraversalOrder.DepthFirst)
                .WithRelationship(TestRelationship.KNOWS, RelationshipDirection.In).WithReturn(BuiltInReturnableEvaluatorType.AllButStartNode))));
            // The return filter is sent as script text for the server to evaluate. With no
            // relationship given, any type is followed, and only the node named "last" passes.
            Assert.Equal(Ids(new[] { last }), Ids(first.Traverse(new TraversalBuilder().WithMaxDepth(2)
                .WithReturn("position.endNode().getProperty('name') == 'last'"))));
            // With no WithReturn, the result still includes the start node, as it does with All.
            Assert.Equal(Ids(new[] { first, middle }), Ids(first.Traverse(new TraversalBuilder().WithRelationship(TestRelationship.KNOWS))));
        }

        [Fact]
        public void FullTextIndexFindsANodeByOneWord()
        {
            var index = new LuceneIndexService(graphDatabase);
            var greeting = SaveNode("title", "Hello Wide World");
            index.AddIndex(greeting, "title");
            index.AddIndex(SaveNode("title", "Goodbye Moon"), "title");

            // A single upper-case word finds "Hello Wide World" and not "Goodbye Moon", so
            // matching is by word and ignores case.
            Assert.Equal(new[] { greeting.Id }, Ids(index.GetNodes("title", "WORLD")));
        }

        [Fact]
        public void GetAllPluginIncludesWhatWasMade()
        {
            var node = SaveNode();
            var relationship = node.CreateRelationshipTo(SaveNode(), TestRelationship.KNOWS);

            // Contains rather than Equal, since the list holds nodes from every other test as
            // well.
            Assert.Contains(node.Id, Ids(graphDatabase.GetAllNodes()));
            Assert.Contains(relationship.Id, Ids(graphDatabase.GetAllRelationships()));
        }

        [Fact]
        public void RawNodeServiceSetsReadsAndRemovesProperties()
        {
            var nodes = graphDatabase.RestService.Node;
            var id = SaveNode().Id;

            nodes.SetProperty(id, "colour", "red");
            nodes.SetProperty(id, "size", "big");
            // GetProperty returns JSON text, so a string value comes back quoted.
            Assert.Equal("\"red\"", nodes.GetProperty(id, "colour"));
            nodes.SetProperty(id, "quote", "say \"hi\" \\ bye");
            Assert.Equal("say \"hi\" \\ bye", (string)JToken.Parse(nodes.GetProperty(id, "quote")));

            nodes.RemoveProperty(id, "colour");
            Assert.Equal(HttpStatusCode.NotFound, Assert.Throws<Neo4jRestException>(() => nodes.GetProperty(id, "colour")).StatusCode);
            Assert.Equal("big", (string)JObject.Parse(nodes.GetProperties(id))["size"]);

            nodes.RemoveProperties(id);
            // With no properties left, the body is empty and the call returns the empty string
            // rather than "{}".
            Assert.Equal(string.Empty, nodes.GetProperties(id));
        }

        [Fact]
        public void RawIndexAndExtensionServicesListWhatTheServerHas()
        {
            // The instance is not used; the test expects a "fulltext" index to be listed once one
            // has been constructed.
            new LuceneIndexService(graphDatabase);
            Assert.NotNull(JObject.Parse(graphDatabase.RestService.Index.GetIndexes())["fulltext"]);

            var extensions = graphDatabase.RestService.Extension;
            Assert.NotNull(JObject.Parse(extensions.GetExtensions())["GetAll"]);
            Assert.NotNull(JObject.Parse(extensions.GetExtensionInfo("GetAll"))["graphdb"]["get_all_nodes"]);
            // An unknown extension name gives 404.
            Assert.Equal(HttpStatusCode.NotFound, Assert.Throws<Neo4jRestException>(() => extensions.GetExtensionInfo("Unknown")).StatusCode);
        }

        [Fact]
        public void IdOfAnUnsavedNodeThrows()
        {
            // A node that has not been saved has no id, and reading Id raises Neo4jException.
            Assert.Throws<Neo4jException>(() => graphDatabase.CreateNode().Id);
        }
    }
}
