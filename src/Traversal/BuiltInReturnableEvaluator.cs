/*
 * Return filter that names one of the server's built-in evaluators. ToJson emits an object with
 * language "builtin" and a name obtained through GetDescription on the evaluator type, which
 * TraversalBuilder places under return_filter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Neo4jConnect.Traversal
{
    public class BuiltInReturnableEvaluator : ReturnableEvaluator 
    {
        private readonly BuiltInReturnableEvaluatorType returnableEvaluatorType;

        public BuiltInReturnableEvaluator(BuiltInReturnableEvaluatorType returnableEvaluatorType)
        {
            this.returnableEvaluatorType = returnableEvaluatorType;
        }

        public override JToken ToJson()
        {
            dynamic json = new JObject();
            json.language = "builtin";
            json.name = returnableEvaluatorType.GetDescription();

            return json;
        }
    }
}
