/*
 * Converts a raw property value to T with T's TypeDescriptor converter; for example, "42" with
 * T=int gives 42.
 */
using System.ComponentModel;
using Newtonsoft.Json.Linq;

namespace Neo4jConnect
{
    public static class PropertyContainerExtensions 
    {

        public static T GetProperty<T>(this IPropertyContainer container, string key)
        {
            var converter = TypeDescriptor.GetConverter(typeof (T));
            return (T) converter.ConvertFrom(container.GetProperty(key));
        }
    }
}
