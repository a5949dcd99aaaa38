/*
 * Holds the outcome of validating an order: separate validity, error and warning flags, and a
 * message.
 */
namespace BeltaFen.Core.Models
{
    public class OrderValidationResult
    {
        public bool IsValid { get; set; }

        public bool HasError { get; set; }

        public bool HasWarning { get; set; }

        public bool IsHardWarning { get; set; }

        public bool SoftValidated { get; set; }

        public string Message { get; set; }
    }
}
