/*
 * Contract for indexing a node under a key and finding nodes by key and value.
 */
using System.Collections;
using System.Collections.Generic;

namespace Neo4jConnect
{
    public interface IIndexService
    {
        void AddIndex(Node node, string key);
        IEnumerable<Node> GetNodes(string key, string value);
    }
}
