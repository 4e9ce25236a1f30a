/*
 * Holds the REST plugin wrappers and returns the first one of a requested type. The list is filled
 * in the constructor with three extensions sharing one HttpClient; the class and list also carry
 * MEF export and import attributes.
 */
using System.Linq;
using System.Net.Http;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Neo4jConnect.Rest.Extensions.Sample;

namespace Neo4jConnect.Rest.Extensions
{
    [Export(typeof(IExtensionManager))]
    public class ExtensionManager : IExtensionManager
    {
        [ImportMany]
        public List<INeo4jExtension> Extensions { get; set; }

        public ExtensionManager(HttpClient client)
        {
            this.Extensions = new List<INeo4jExtension>();

            this.Extensions.Add(new GetAllExtension(client));
            this.Extensions.Add(new DepthTwoExtension(client));
            this.Extensions.Add(new ShortestPathExtension(client));
        }

        public T GetExtension<T>()
        {
            // Returns default(T), null for reference types, when nothing matches, which
            // GetAllNodes and GetAllRelationships check for.
            return Extensions.OfType<T>().FirstOrDefault();
        }
    }
}
