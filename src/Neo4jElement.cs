/*
 * Base for graph elements that are read from REST JSON and identified by their self URI. A service
 * must be attached with Init before Save, Delete or any use of GraphDatabase. ReadJson forwards to
 * the subclass's OnReadJson, which in Relationship also sets SelfUri.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Neo4jConnect
{
    public abstract class Neo4jElement : PropertyContainer
    {
        private GraphDatabaseService _graphDatabase;

        public Uri SelfUri { get; protected set; }

        public ulong Id
        {
            get
            {
                if (SelfUri == null)
                {
                    throw new Neo4jException("SelfUri is not set");
                }

                // The Id is the last path segment, e.g. a URI ending in relationship/42 gives 42;
                // a non-numeric segment makes Parse throw.
                return ulong.Parse(SelfUri.Segments[SelfUri.Segments.Length - 1]);
            }
        }

        protected abstract void OnReadJson(JToken obj);
        public abstract void Save();
        public abstract void Delete();

        protected GraphDatabaseService GraphDatabase
        {
            get
            {
                if (_graphDatabase == null)
                {
                    throw new Exception("GraphDatabase is not initialized");
                }

                return _graphDatabase;
            }
        }

        internal void Init(GraphDatabaseService graphDatabase)
        {
            _graphDatabase = graphDatabase;
        }

        internal void ReadJson(JToken obj)
        {
            OnReadJson(obj);
        }
    }
}
