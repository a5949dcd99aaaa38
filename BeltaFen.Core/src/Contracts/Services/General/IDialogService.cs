using System.Threading.Tasks;
using Acr.UserDialogs;

namespace BeltaFen.Core.Contracts.Services.General
{
    public interface IDialogService
    {
        /// <summary>
        /// Shows a message to the user.
        /// </summary>
        /// <returns>Task that will display the message.</returns>
        /// <param name="message">Message to the user.</param>
        /// <param name="title">Title for the message.</param>
        /// <param name="buttonLabel">A label on a button that will close the dialog .</param>
        Task ShowDialog(string message, string title, string buttonLabel);

        /// <summary>
        /// Shows a message to the user.
        /// </summary>
        /// <returns>Task that will display the message.</returns>
        /// <param name="message">Message to the user.</param>
        /// <param name="title">Title for the message.</param>
        /// <param name="buttonLabel">A label on a button that will confirm the dialog.</param>
        /// <param name="cancelLabel">A label on a button that will close the dialog.</param>
        Task<bool> ShowDialog(string message, string title, string buttonLabel, string cancelLabel);

        /// <summary>
        /// ShowToast returns void, so callers cannot await the toast or learn when it closes.
        /// </summary>
        void ShowToast(string message);

        /// <summary>
        /// Shows a busy indicator with the given title.
        /// </summary>
        void ShowLoading(string title);

        /// <summary>
        /// inputType is Acr.UserDialogs' InputType and is Default when omitted; the prompt result
        /// comes back as a string.
        /// </summary>
        Task<string> ShowPrompt(string message, string title, string buttonLabel, string cancelLabel, InputType inputType = InputType.Default);
    }
}
