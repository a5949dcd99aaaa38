using System.Threading.Tasks;

namespace BeltaFen.Core.Contracts.Repository
{
    /// <summary>
    /// JSON calls over HTTP. authToken is the session id, or "" for calls made without one.
    /// </summary>
    public interface IGenericRepository
    {
        Task<T> GetAsync<T>(string uri, string authToken = "");

        /// <summary>
        /// GetAsync, with the ETag header of the answer (null when it has none).
        /// </summary>
        Task<(T Value, string ETag)> GetWithETagAsync<T>(string uri, string authToken = "");

        Task<T> PostAsync<T>(string uri, T data, string authToken = "");

        Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data, string authToken = "");

        Task<TResult> PutAsync<TRequest, TResult>(string uri, TRequest data, string authToken = "");

        Task DeleteAsync(string uri, string authToken = "");
    }
}
