/*
 * Contract for listing server extensions and describing one of them by name, both as raw text.
 */
namespace Neo4jConnect.Rest
{
    public interface IExtensionService
    {
        string GetExtensions();
        string GetExtensionInfo(string extensionName);
    }
}
