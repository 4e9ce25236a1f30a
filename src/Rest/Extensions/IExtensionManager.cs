/*
 * Declares a lookup that returns an extension object chosen by its generic type.
 */
namespace Neo4jConnect.Rest.Extensions
{
    public interface IExtensionManager
    {
        T GetExtension<T>();
    }
}
