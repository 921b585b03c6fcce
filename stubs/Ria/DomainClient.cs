// Replacement for the RIA Services preview's client DomainClient and HttpDomainClient
// (System.Windows.Ria.Data): how a DomainContext reaches its domain service.
using System.IO;
using System.Net.Http;
using System.Text;

namespace System.Windows.Ria.Data
{
    /// <summary>
    /// Carries queries and change sets to a domain service as JSON.
    /// </summary>
    public abstract class DomainClient
    {
        /// <summary>
        /// Runs the named query: {"type": entity type name, "entities": [...]}.
        /// </summary>
        public abstract string Query(string queryName);

        /// <summary>
        /// Sends [{"operation": "New", "Modified" or "Deleted", "entity": {...}}, ...]: the stored
        /// entities in the same order, or a throw with the site's message.
        /// </summary>
        public abstract string Submit(string changeSet);
    }

    /// <summary>
    /// Reaches the domain service over HTTP; a relative address is resolved against the site the
    /// application came from, the SITE_ADDRESS setting (default http://localhost:5000/).
    /// </summary>
    public sealed class HttpDomainClient : DomainClient
    {
        private static readonly HttpClient Http = new HttpClient();

        private readonly Uri serviceUri;

        public HttpDomainClient(Uri serviceUri)
        {
            this.serviceUri = new Uri(new Uri(Environment.GetEnvironmentVariable("SITE_ADDRESS") ?? "http://localhost:5000/"), serviceUri);
        }

        public override string Query(string queryName)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(this.serviceUri, queryName)));
        }

        public override string Submit(string changeSet)
        {
            return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(this.serviceUri, "SubmitChanges")) { Content = new StringContent(changeSet, Encoding.UTF8, "application/json") });
        }

        private static string Send(HttpRequestMessage request)
        {
            using (HttpResponseMessage response = Http.Send(request))
            {
                string answer = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                if (!response.IsSuccessStatusCode)
                {
                    throw new InvalidOperationException(answer);
                }
                return answer;
            }
        }
    }
}
