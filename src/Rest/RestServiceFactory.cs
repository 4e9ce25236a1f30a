using System;

namespace Neo4jConnect.Rest
{
    public static class RestServiceFactory
    {
        /// <summary>
        /// Both overloads build the HttpClient-backed service; a malformed string fails in the Uri
        /// constructor.
        /// </summary>
        public static IRestService Create(string baseUri)
        {
            return new HttpClientRestService(baseUri);
        }

        public static IRestService Create(Uri baseUri)
        {
            return new HttpClientRestService(baseUri);
        }
    }
}
