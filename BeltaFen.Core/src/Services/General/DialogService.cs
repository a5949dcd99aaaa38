/*
 * A thin pass-through to the shared Acr.UserDialogs instance. Each method calls it directly and
 * returns its task, so callers await the user's answer, and nothing is kept between calls.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using BeltaFen.Core.Contracts.Services.General;

namespace BeltaFen.Core.Services.General
{
    /// <summary>
    /// Alerts, confirmations, prompts, toasts and the loading overlay through Acr.UserDialogs.
    /// </summary>
    public class DialogService : IDialogService
    {
        public Task ShowDialog(string message, string title, string buttonLabel)
        {
            return UserDialogs.Instance.AlertAsync(message, title, buttonLabel);
        }

        /// <summary>
        /// This four-argument overload is a confirmation: the task yields true when the user picks
        /// buttonLabel and false when the user picks cancelLabel.
        /// </summary>
        public Task<bool> ShowDialog(string message, string title, string buttonLabel, string cancelLabel)
        {
            return UserDialogs.Instance.ConfirmAsync(message, title, buttonLabel, cancelLabel);
        }

        public void ShowToast(string message)
        {
            UserDialogs.Instance.Toast(message);
        }

        public void ShowLoading(string title)
        {
            UserDialogs.Instance.ShowLoading(title);
        }

        /// <summary>
        /// Null when the prompt is cancelled.
        /// </summary>
        public async Task<string> ShowPrompt(string message, string title, string buttonLabel, string cancelLabel, InputType inputType = InputType.Default)
        {
            var result = await UserDialogs.Instance.PromptAsync(message, title, buttonLabel, cancelLabel, inputType: inputType);

            // An OK with an empty field still yields an empty string, so callers can tell it apart
            // from a cancel.
            return result.Ok ? result.Text : null;
        }
    }
}
