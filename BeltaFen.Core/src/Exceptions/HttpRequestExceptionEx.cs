using System.Net;
using System.Net.Http;

namespace BeltaFen.Core.Exceptions
{
    /// <summary>
    /// A request that failed with an HTTP status code.
    /// </summary>
    public class HttpRequestExceptionEx : HttpRequestException
    {
        public HttpStatusCode HttpCode { get; }

        public HttpRequestExceptionEx(HttpStatusCode code, string message) : base(message)
        {
            HttpCode = code;
        }
    }
}
