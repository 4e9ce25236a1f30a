/*
 * Exception type for this library's errors, carrying only a message.
 */
using System;

namespace Neo4jConnect
{
    public class Neo4jException : Exception
    {
        public Neo4jException(string message) : base(message) { }
    }
}
