// Stand-in for UnityEngine.Networking: UnityWebRequest hands on to HttpClient. The request runs when
// it is sent and has finished when SendWebRequest returns; with no network it reports a network error.
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Unity follows redirects and sets no timeout by default. This client follows no
        /// redirects, so a 3xx answer counts as an HTTP error, and after three seconds it gives up
        /// with a network error.
        /// </summary>
        static readonly HttpClient s_aClient = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds(3) };
        readonly HttpMethod m_aMethod;
        readonly string m_strUri;
        HttpResponseMessage m_aResponse;

        UnityWebRequest(HttpMethod method, string uri) { m_aMethod = method; m_strUri = uri; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(HttpMethod.Get, uri);
        public static UnityWebRequest Head(string uri) => new UnityWebRequest(HttpMethod.Head, uri);

        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public bool isNetworkError { get; private set; }
        public bool isHttpError => m_aResponse != null && !m_aResponse.IsSuccessStatusCode;
        public string error { get; private set; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                m_aResponse = s_aClient.Send(new HttpRequestMessage(m_aMethod, m_strUri));
                downloadHandler.text = m_aResponse.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (isHttpError) error = "HTTP/1.1 " + (int)m_aResponse.StatusCode;
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation();
        }

        public string GetResponseHeader(string name) =>
            m_aResponse == null ? null
            : m_aResponse.Headers.TryGetValues(name, out var v) || m_aResponse.Content.Headers.TryGetValues(name, out v) ? v.FirstOrDefault() : null;

        public void Dispose() => m_aResponse?.Dispose();
    }
}
