/*
 * Declares relationship operations keyed by numeric ids, with relationship data and property
 * values passed and returned as strings.
 */
using System.Collections.Generic;

namespace Neo4jConnect.Rest
{
    public interface IRelationshipService
    {
        /// <summary>
        /// Creates a relationship on the given node and returns the result as a string.
        /// </summary>
        string Create(ulong nodeId, string relationshipData);
        void Delete(ulong relationshipId);
        
        /// <summary>
        /// The whole-property-set methods act on all properties at once, unlike the single-name
        /// methods below.
        /// </summary>
        void SetProperties(ulong relationshipId, string relationshipData);
        string GetProperties(ulong relationshipId);
        void RemoveProperties(ulong relationshipId);

        void SetProperty(ulong relationshipId, string propertyName, string propertyValue);
        string GetProperty(ulong relationshipId, string propertyName);
        void RemoveProperty(ulong relationshipId, string propertyName);

        /// <summary>
        /// Lists relationships on a node, filtered by direction and by the given relationship type
        /// names.
        /// </summary>
        string GetRelationshipsOnNode(ulong nodeId, RelationshipDirection relationshipDirection, IEnumerable<string> relationshipTypes);
    }
}
