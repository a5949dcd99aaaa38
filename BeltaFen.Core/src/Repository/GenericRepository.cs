using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Exceptions;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace BeltaFen.Core.Repository
{
    /// <summary>
    /// JSON over HTTP for every service. A non-empty token goes out as the X-Session-Id header.
    /// With BELTAFEN_SERVER set, each request goes to that server's scheme, host and port, its path
    /// and query kept.
    /// </summary>
    public class GenericRepository : IGenericRepository
    {
        private static readonly HttpClient _httpClient = new HttpClient();

        public async Task<T> GetAsync<T>(string uri, string authToken = "")
        {
            return Read<T>(await SendAsync(HttpMethod.Get, uri, null, authToken));
        }

        public async Task<(T Value, string ETag)> GetWithETagAsync<T>(string uri, string authToken = "")
        {
            string eTag = null;
            var content = await SendAsync(HttpMethod.Get, uri, null, authToken, response => eTag = response.Headers.ETag?.Tag);
            return (Read<T>(content), eTag);
        }

        public async Task<T> PostAsync<T>(string uri, T data, string authToken = "")
        {
            return Read<T>(await SendAsync(HttpMethod.Post, uri, data, authToken));
        }

        public async Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data, string authToken = "")
        {
            return Read<TResult>(await SendAsync(HttpMethod.Post, uri, data, authToken));
        }

        public async Task<TResult> PutAsync<TRequest, TResult>(string uri, TRequest data, string authToken = "")
        {
            return Read<TResult>(await SendAsync(HttpMethod.Put, uri, data, authToken));
        }

        public async Task DeleteAsync(string uri, string authToken = "")
        {
            await SendAsync(HttpMethod.Delete, uri, null, authToken);
        }

        /// <summary>
        /// Returns the body of a successful answer. 401 sends "Unauthorized" and throws
        /// ServiceAuthenticationException; any other error status throws ResponseStatusException;
        /// a server that can't be reached throws HttpRequestExceptionEx (ServiceUnavailable, or
        /// RequestTimeout when the request timed out). Each exception carries the body or the
        /// transport error as its message.
        /// </summary>
        private async Task<string> SendAsync(HttpMethod method, string uri, object data, string authToken, Action<HttpResponseMessage> succeeded = null)
        {
            var request = new HttpRequestMessage(method, ToServer(uri));
            if (!string.IsNullOrEmpty(authToken))
                request.Headers.Add("X-Session-Id", authToken);
            if (data != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");

            HttpResponseMessage response;
            try
            {
                response = await _httpClient.SendAsync(request);
            }
            catch (HttpRequestException ex)
            {
                throw new HttpRequestExceptionEx(HttpStatusCode.ServiceUnavailable, ex.Message);
            }
            catch (TaskCanceledException ex)
            {
                throw new HttpRequestExceptionEx(HttpStatusCode.RequestTimeout, ex.Message);
            }

            var content = await response.Content.ReadAsStringAsync();
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                MessagingCenter.Send(this, MessagingConstants.Unauthorized);
                throw new ServiceAuthenticationException(content);
            }
            if (!response.IsSuccessStatusCode)
                throw new ResponseStatusException(content);

            succeeded?.Invoke(response);
            return content;
        }

        /// <summary>
        /// An empty or null body reads as default(T).
        /// </summary>
        private static T Read<T>(string content)
        {
            if (string.IsNullOrWhiteSpace(content) || content.Trim() == "null")
                return default(T);

            return JsonConvert.DeserializeObject<T>(content);
        }

        private static string ToServer(string uri)
        {
            var server = Environment.GetEnvironmentVariable("BELTAFEN_SERVER");
            if (string.IsNullOrWhiteSpace(server))
                return uri;

            var target = new Uri(server);
            return new UriBuilder(uri) { Scheme = target.Scheme, Host = target.Host, Port = target.Port }.Uri.AbsoluteUri;
        }
    }
}
