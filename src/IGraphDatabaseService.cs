/*
 * Contract for the entry point to a graph: it exposes the REST service and hands back the root,
 * new or fetched nodes as typed Node subclasses.
 */
using System.ComponentModel.Composition;
using Neo4jConnect.Rest;
using System.Net.Http;

namespace Neo4jConnect
{
    public interface IGraphDatabaseService
    {
        IRestService RestService { get; }
        RootNode GetRootNode();
        T CreateNode<T>() where T : Node, new();
        T GetNode<T>(ulong nodeId) where T : Node, new();
    }
}
