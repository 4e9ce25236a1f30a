/*
 * Root node that reads only its self URI from the reference_node field, with no properties; Delete
 * does nothing.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Neo4jConnect
{
    public class RootNode : Node
    {
        protected override void OnReadJson(JToken obj)
        {
            SelfUri = new Uri(obj.Value<string>("reference_node"));
        }

        public override void Delete()
        {
            
        }
    }
}
