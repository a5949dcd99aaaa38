using System;

namespace BeltaFen.Core.Exceptions
{
    /// <summary>
    /// The server refused a request as unauthorised.
    /// </summary>
    public class ServiceAuthenticationException : Exception
    {
        public ServiceAuthenticationException(string content) : base(content)
        {
        }
    }
}
