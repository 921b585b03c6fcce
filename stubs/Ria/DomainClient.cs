// Replacement for the RIA Services preview's client DomainClient and HttpDomainClient
// (System.Windows.Ria.Data): how a DomainContext reaches its domain service.
using System.Net.Http;
using System.Text;

namespace System.Windows.Ria.Data
{
    public abstract class DomainClient
    {
        /// <summary>
        /// Answers {"type": entity type name, "entities": [...]}.
        /// </summary>
        public abstract string Query(string queryName);

        /// <summary>
        /// Sends [{"operation": "New", "Modified" or "Deleted", "entity": {...}}, ...]; answers the
        /// stored entities in that order, or throws the site's refusal.
        /// </summary>
        public abstract string Submit(string changeSet);
    }

    /// <summary>
    /// A relative address is resolved against the site: SITE_ADDRESS, default http://localhost:5000/.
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
                string answer = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                {
                    throw new InvalidOperationException(answer);
                }
                return answer;
            }
        }
    }
}
