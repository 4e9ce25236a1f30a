/*
 * Sample extension exported through MEF under the name "DepthTwo", passing that name and the
 * HttpClient to the base class.
 */
using System.ComponentModel.Composition;
using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace Neo4jConnect.Rest.Extensions.Sample
{
    [Neo4jExtension("DepthTwo")]
	[Export(typeof(INeo4jExtension))]
	public class DepthTwoExtension : Neo4jExtensionBase
	{
		public DepthTwoExtension(HttpClient client)
			: base("DepthTwo",client)
		{
			
		}
	}
}
