/*
 * Filters a node's relationships by direction, by type name, or by both, lazily through yield, so
 * nothing is read until the result is enumerated. Direction is decided only by comparing the
 * relationship's StartUri with the node's SelfUri. Type is matched by comparing Type with the enum
 * value's ToString, not with its Description.
 */
using System;
using System.Collections.Generic;

namespace Neo4jConnect
{
    public static class NodeExtensions
    {
        public static IEnumerable<Relationship> GetRelationships(this Node node, RelationshipDirection direction)
        {
            foreach (var relationship in node.GetRelationships())
            {
                // In means any relationship that does not start at this node; a self-loop starts
                // here, so it counts as Out and never as In.
                if (direction == RelationshipDirection.In && relationship.StartUri != node.SelfUri)
                {
                    yield return relationship;
                }
                else if (direction == RelationshipDirection.Out && relationship.StartUri == node.SelfUri)
                {
                    yield return relationship;
                }
                else if (direction == RelationshipDirection.All)
                {
                    yield return relationship;
                }
            }
        }

        public static IEnumerable<Relationship> GetRelationships(this Node node, Enum relationshipType)
        {
            // ToString gives the member name, e.g. a member named KNOWS gives "KNOWS", and the ==
            // comparison below is ordinal and case-sensitive.
            string reltype = relationshipType.ToString();

            foreach (var relationship in node.GetRelationships())
            {
                if (relationship.Type == reltype)
                {
                    yield return relationship;
                }
            }
        }

        public static IEnumerable<Relationship> GetRelationships(this Node node, RelationshipDirection direction, Enum relationshipType)
        {
            string reltype = relationshipType.ToString();

            foreach (var relationship in node.GetRelationships())
            {
                // Type is checked first; direction then follows the same rules as the
                // direction-only overload, so All returns every relationship of the type.
                if (relationship.Type == reltype)
                {
                    if (direction == RelationshipDirection.In && relationship.StartUri != node.SelfUri)
                    {
                        yield return relationship;
                    }
                    else if (direction == RelationshipDirection.Out && relationship.StartUri == node.SelfUri)
                    {
                        yield return relationship;
                    }
                    else if (direction == RelationshipDirection.All)
                    {
                        yield return relationship;
                    }
                }
            }
        }
    }
}
