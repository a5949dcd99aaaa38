namespace BeltaFen.Core.Models
{
    /// <summary>
    /// Error body of a failed call: {"ResponseStatus": {"ErrorCode": ...}}.
    /// </summary>
    public class ErrorResponse
    {
        public ResponseStatus ResponseStatus { get; set; }
    }
}
