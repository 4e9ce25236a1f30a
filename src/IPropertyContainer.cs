/*
 * Contract for string-keyed, string-valued properties that can be read, set, removed and tested
 * for.
 */
namespace Neo4jConnect
{
    public interface IPropertyContainer
    {
        string GetProperty(string key);
        void SetProperty(string key, string value);
        string RemoveProperty(string key);
        bool HasProperty(string key);
    }
}
