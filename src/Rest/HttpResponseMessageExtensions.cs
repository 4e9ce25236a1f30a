using System;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace Neo4jConnect.Rest
{
    public static class HttpResponseMessageExtensions
    {
        /// <summary>
        /// Passes a response through when its status is one of the given codes, otherwise throws
        /// Neo4jRestException with the status and reason; with no codes given, every response
        /// throws.
        /// </summary>
        public static HttpResponseMessage EnsureStatusCode(this HttpResponseMessage responseMessage, params HttpStatusCode[] statuses)
        {
            if (statuses.Contains(responseMessage.StatusCode))
            {
                return responseMessage;
            }

            throw new Neo4jRestException(responseMessage.StatusCode, responseMessage.ReasonPhrase);
        }
    }
}
