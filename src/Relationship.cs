/*
 * A relationship read from REST JSON, with its type and its start and end node URIs; Save and
 * Delete pass it or its Id to the attached GraphDatabaseService.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Neo4jConnect
{
    public class Relationship : Neo4jElement
    {
        public string Type { get; private set; }

        public Uri StartUri { get; private set; }

        public Uri EndUri { get; private set; }

        public override void Save()
        {
            GraphDatabase.SetRelationshipProperties(this);
        }

        protected override void OnReadJson(JToken obj)
        {
            SelfUri = new Uri(obj.Value<string>("self"));

            // Each key under "data" is copied as a string; existing properties are not cleared, so
            // same-named ones are overwritten and others kept.
            foreach (var property in obj.Value<JObject>("data"))
            {
                SetProperty(property.Key, property.Value.Value<string>());
            }

            Type = obj.Value<string>("type");
            StartUri = new Uri(obj.Value<string>("start"));
            EndUri = new Uri(obj.Value<string>("end"));
        }

        public override string ToString()
        {
            // Formats as e[id][start-type->end], e.g. e[7][3-KNOWS->5], taking the node ids from
            // the last segment of each end URI.
            return string.Format("e[{0}][{1}-{2}->{3}]", Id, ulong.Parse(StartUri.Segments[StartUri.Segments.Length - 1]), Type, ulong.Parse(EndUri.Segments[EndUri.Segments.Length - 1]));
        }

        public override void Delete()
        {
            GraphDatabase.DeleteRelationship(Id);
        }
    }
}
