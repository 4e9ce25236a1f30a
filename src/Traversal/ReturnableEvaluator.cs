/*
 * Represents a traversal's return filter as JSON; the JavaScript variant emits an object with
 * language "javascript" and the script text as body.
 */
using Newtonsoft.Json.Linq;

namespace Neo4jConnect.Traversal
{
    public abstract class ReturnableEvaluator
    {
        public abstract JToken ToJson();
    }

    public class JavascriptReturnableEvaluator : ReturnableEvaluator
    {
        private readonly string javascript;

        public JavascriptReturnableEvaluator(string javascript)
        {
            this.javascript = javascript;
        }

        public override JToken ToJson()
        {
            // Through dynamic, each property assignment adds a new value to the JObject by name.
            dynamic json = new JObject();
            json.language = "javascript";
            json.body = javascript;

            return json;
        }
    }
}
