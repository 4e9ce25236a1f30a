/*
 * Gathers the node, relationship, index, traversal and extension services under one root,
 * alongside a base URI and extension manager.
 */
using Neo4jConnect.Rest.Extensions;
namespace Neo4jConnect.Rest
{
    public interface IRestService
    {
        string BaseUri { get; }

        INodeService Node { get; }
        IRelationshipService Relationship { get; }
        IIndexService Index { get; }
        ITraversalService Traversal { get; }
        IExtensionService Extension { get; }

        IExtensionManager ExtensionManager { get; }
    }
}
