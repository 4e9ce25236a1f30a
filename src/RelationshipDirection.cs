/*
 * Relationship directions; each Description holds the lower-case name that traversal JSON uses.
 */
using System.ComponentModel;
namespace Neo4jConnect
{
    public enum RelationshipDirection
    {
        [Description("in")]
        In,
        [Description("out")]
        Out,
        [Description("all")]
        All
    }
}
