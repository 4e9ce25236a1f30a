/*
 * Contract for REST-level index calls: listing node and relationship indexes, creating an index,
 * adding a node under a key and value, and querying by them.
 */
namespace Neo4jConnect.Rest
{
    public interface IIndexService
    {
        string GetIndexes();
        string AddIndex(string indexData);
        string GetRelationshipIndexes();
        string AddIndexToNode(string indexName, ulong nodeId, string key, string value);
        void AddIndexToRelationship();
        void RemoveIndex();
        string QueryIndex(string indexName, string key, string value);
    }
}
