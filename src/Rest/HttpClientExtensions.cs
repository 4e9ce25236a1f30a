using System.Net.Http;

namespace Neo4jConnect.Rest
{
    public static class HttpClientExtensions
    {
        /// <summary>
        /// Blocks on GetAsync; a relative path resolves against BaseAddress, and the empty path
        /// asks for BaseAddress itself.
        /// </summary>
        public static HttpResponseMessage Get(this HttpClient client, string path)
        {
            return client.GetAsync(path).GetAwaiter().GetResult();
        }

        public static HttpResponseMessage Post(this HttpClient client, string path, HttpContent content)
        {
            return client.PostAsync(path, content).GetAwaiter().GetResult();
        }

        public static HttpResponseMessage Put(this HttpClient client, string path, HttpContent content)
        {
            return client.PutAsync(path, content).GetAwaiter().GetResult();
        }

        public static HttpResponseMessage Delete(this HttpClient client, string path)
        {
            return client.DeleteAsync(path).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Blocks on ReadAsStringAsync; an empty body gives the empty string.
        /// </summary>
        public static string ReadAsString(this HttpContent content)
        {
            return content.ReadAsStringAsync().GetAwaiter().GetResult();
        }
    }
}
