/*
 * A graph node with a cached list of its relationships. CreateRelationshipTo clears that cache on
 * both ends so the next read fetches fresh data. Save decides between create and update by whether
 * SelfUri is set, and Delete skips nodes that were never saved.
 */
using System;
using System.Collections.Generic;
using Neo4jConnect.Traversal;
using Newtonsoft.Json.Linq;

namespace Neo4jConnect
{
    public class Node : Neo4jElement 
    {
        /// <summary>
        /// Null means not loaded yet; GetRelationships fills it on first use.
        /// </summary>
        private List<Relationship> relationships;

        public Relationship CreateRelationshipTo(Node otherNode, Enum relationshipType)
        {
            var relationship = GraphDatabase.CreateRelationship(this, relationshipType.ToString(), otherNode);
            // Both ends now have a new relationship, so both caches are dropped.
            ResetRelations();
            otherNode.ResetRelations();
            return relationship;
        }

        internal void ResetRelations()
        {
            relationships = null;
        }

        public IEnumerable<Relationship> GetRelationships()
        {
            // Loaded only once, so relationships changed elsewhere stay invisible until
            // ResetRelations runs.
            if (relationships == null)
            {
                relationships = new List<Relationship>();
                relationships.AddRange(GraphDatabase.GetRelationshipsOnNode(Id));
            }

            return relationships;
        }

        public IEnumerable<Node> Traverse(TraversalBuilder builder)
        {
            return GraphDatabase.Traverse(Id, builder);
        }

        protected override void OnReadJson(JToken obj)
        {
            SelfUri = new Uri(obj.Value<string>("self"));

            foreach (var item in obj.Value<JObject>("data"))
            {
                // Every data value is read with Value<string>(), so a number such as 42 is stored
                // as "42"; GetProperty<T> converts it back.
                SetProperty(item.Key, item.Value.Value<string>());
            }
        }

		public override void Save()
		{
			// A null SelfUri means the node has never been saved.
			if (SelfUri == null) GraphDatabase.CreateNode(this);
			else GraphDatabase.SetNodeProperties(this);
		}

        public override void Delete()
        {
            if (SelfUri != null)
            {
                GraphDatabase.DeleteNode(Id);
            }
        }

        public virtual void DeleteWithRelationships()
        {
            // Relationships are removed first so the node has none left when it is deleted.
            foreach (var relationship in GetRelationships())
            {
                relationship.Delete();
            }

            Delete();
        }

        public override string ToString()
        {
            // An unsaved node has no Id to show.
            if (SelfUri == null)
            {
                return "v[]";
            }

            return string.Format("v[{0}]", Id);
        }
    }
}
