/*
 * Fluent builder that gathers traversal settings and serializes them into the JSON body for a
 * traversal request. Each With method changes instance state and returns the same builder, so
 * calls can be chained. Order, filter and depth are overwritten, so the last call wins, while
 * WithRelationship appends. Build reads all state without changing it, so it can be called
 * repeatedly and gives the same output until another With call.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Neo4jConnect.Traversal
{
    public class TraversalBuilder
    {
        /// <summary>
        /// Keeps the enum's default value unless WithOrder is called; Build emits its Description.
        /// </summary>
        private TraversalOrder order;
        /// <summary>
        /// Every node, the start node included, unless WithReturn is called.
        /// </summary>
        private ReturnableEvaluator returnableEvaluator = new BuiltInReturnableEvaluator(BuiltInReturnableEvaluatorType.All);
        /// <summary>
        /// Stays 1 unless WithMaxDepth is called; any uint, 0 included, is stored as given.
        /// </summary>
        private uint maxDepth = 1;
        /// <summary>
        /// Relationship type and direction pairs in the order they were added; duplicates are kept
        /// and each one is emitted.
        /// </summary>
        private readonly List<Tuple<Enum, RelationshipDirection>> relations;

        public TraversalBuilder()
        {
            relations = new List<Tuple<Enum, RelationshipDirection>>();
        }

        public TraversalBuilder WithOrder(TraversalOrder order)
        {
            this.order = order;
            return this;
        }

        public TraversalBuilder WithRelationship(Enum relationship)
        {
            // Without a direction, the pair is stored with RelationshipDirection.All.
            return WithRelationship(relationship, RelationshipDirection.All);
        }

        public TraversalBuilder WithRelationship(Enum relationship, RelationshipDirection direction)
        {
            this.relations.Add(Tuple.Create(relationship, direction));
            return this;
        }

        public TraversalBuilder WithReturn(BuiltInReturnableEvaluatorType evaluatorType)
        {
            this.returnableEvaluator = new BuiltInReturnableEvaluator(evaluatorType);
            return this;
        }

        /// <summary>
        /// The script text is stored as given and replaces any earlier return filter, built-in or
        /// script.
        /// </summary>
        public TraversalBuilder WithReturn(string javascript)
        {
            this.returnableEvaluator = new JavascriptReturnableEvaluator(javascript);
            return this;
        }

        public TraversalBuilder WithMaxDepth(uint maxDepth)
        {
            this.maxDepth = maxDepth;
            return this;
        }

        internal string Build()
        {
            // Starts empty, so a builder with no WithRelationship calls emits relationships as [].
            dynamic jsonModel = new JArray();
            foreach (var tuple in this.relations)
            {
                dynamic relation = new JObject();
                // type is the enum member's name; a member named KNOWS gives "KNOWS".
                relation.type = tuple.Item1.ToString();
                relation.direction = tuple.Item2.GetDescription();
                jsonModel.Add(relation);
            }

            dynamic traversalObject = new JObject();
            traversalObject.order = order.GetDescription();
            traversalObject.relationships = jsonModel;
            // Indexer syntax sets the underscore key names; with defaults, max_depth is 1 and
            // return_filter holds the built-in All evaluator's JSON.
            traversalObject["return_filter"] = returnableEvaluator.ToJson();
            traversalObject["max_depth"] = maxDepth;

            return JsonConvert.SerializeObject(traversalObject);
        }
    }
}
