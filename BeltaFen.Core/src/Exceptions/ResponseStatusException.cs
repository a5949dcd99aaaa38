using System;
using BeltaFen.Core.Models;
using Newtonsoft.Json;

namespace BeltaFen.Core.Exceptions
{
    /// <summary>
    /// The server refused a request with an error body; ResponseStatus is read from its
    /// {"ResponseStatus": {...}} member and is null when the body has none.
    /// </summary>
    public class ResponseStatusException : Exception
    {
        public string Content { get; }

        public ResponseStatus ResponseStatus { get; }

        public ResponseStatusException(string content) : base(content)
        {
            Content = content;
            try
            {
                ResponseStatus = JsonConvert.DeserializeObject<ErrorResponse>(content)?.ResponseStatus;
            }
            catch (JsonException)
            {
            }
        }
    }
}
