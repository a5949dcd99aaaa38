/*
 * Plain data holder with a title, a message and an IsError flag.
 */
namespace BeltaFen.Core.ViewModels
{
    public class ErrorMessageEventArgs
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public bool IsError { get; set; }
    }
}
