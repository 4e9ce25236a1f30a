/*
 * Defines traversal order, stop evaluator and built-in returnable-evaluator options.
 */
using System.ComponentModel;
namespace Neo4jConnect.Traversal
{
    public enum TraversalOrder
    {
        /// <summary>
        /// Each Description holds the lowercase underscored spelling of its member, which differs
        /// from the member name.
        /// </summary>
        [Description("breadth_first")]
        BreadthFirst = 0,

        [Description("depth_first")]
        DepthFirst
    }

    public enum StopEvaluator
    {
        EndOfGraph
    }

    public enum BuiltInReturnableEvaluatorType
    {
        [Description("all")]
        All = 0,

        [Description("all_but_start_node")]
        AllButStartNode
    }
}
