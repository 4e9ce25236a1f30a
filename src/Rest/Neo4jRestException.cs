/*
 * Exception that pairs a message and an optional inner exception with an HTTP status code.
 */
using System;
using System.Net;

namespace Neo4jConnect.Rest
{
    public class Neo4jRestException : Exception
    {
        public Neo4jRestException() : this(null, null){}

        public Neo4jRestException(HttpStatusCode statusCode, string message) 
            : this(message, null)
        {
            this.StatusCode = statusCode;
        }
        public Neo4jRestException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Only the status-code constructor sets this; the other constructors leave it at 0.
        /// </summary>
        public HttpStatusCode StatusCode { get; private set; }
    }
}
