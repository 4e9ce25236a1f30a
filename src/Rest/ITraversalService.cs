/*
 * Runs a traversal from a start node, where returnType picks nodes, relationships or paths as
 * results.
 */
namespace Neo4jConnect.Rest
{
    public interface ITraversalService
    {
        string Traverse(ulong nodeId, TraversalReturnType returnType, string traversalData);
    }

    public enum TraversalReturnType
    {
        Node,
        Relationship,
        Path
    }
}
