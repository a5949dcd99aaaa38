// Stand-in for Acr.UserDialogs: the phone's dialogs, loading overlay and toasts. Each dialog is
// printed; its answer comes from UserDialogs.Responder, which a driver or a test sets (null means
// cancel, any other text OK; for a prompt, the text entered). With no responder an alert completes,
// a confirm answers false and a prompt answers cancel.
using System;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
	public enum InputType
	{
		Default,
		Number
	}

	public enum DialogKind
	{
		Alert,
		Confirm,
		Prompt
	}

	public class DialogRequest
	{
		public DialogKind Kind { get; set; }

		public string Title { get; set; }

		public string Message { get; set; }

		public string OkText { get; set; }

		public string CancelText { get; set; }

		public InputType InputType { get; set; }
	}

	public class PromptResult
	{
		public PromptResult(bool ok, string text)
		{
			Ok = ok;
			Text = text;
		}

		public bool Ok { get; }

		public string Text { get; }
	}

	public interface IUserDialogs
	{
		Task AlertAsync(string message, string title = null, string okText = null);

		Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);

		Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", InputType inputType = InputType.Default);

		void Toast(string message);

		void ShowLoading(string title = null);

		void HideLoading();
	}

	public static class UserDialogs
	{
		public static IUserDialogs Instance { get; } = new ConsoleDialogs();

		/// <summary>Answers each dialog: null for cancel, any other text for OK (for a prompt, the text).</summary>
		public static Func<DialogRequest, string> Responder { get; set; }
	}

	class ConsoleDialogs : IUserDialogs
	{
		public Task AlertAsync(string message, string title = null, string okText = null)
		{
			Ask(new DialogRequest { Kind = DialogKind.Alert, Title = title, Message = message, OkText = okText });
			return Task.CompletedTask;
		}

		public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
		{
			var answer = Ask(new DialogRequest { Kind = DialogKind.Confirm, Title = title, Message = message, OkText = okText, CancelText = cancelText });
			return Task.FromResult(answer != null);
		}

		public Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", InputType inputType = InputType.Default)
		{
			var answer = Ask(new DialogRequest { Kind = DialogKind.Prompt, Title = title, Message = message, OkText = okText, CancelText = cancelText, InputType = inputType });
			return Task.FromResult(new PromptResult(answer != null, answer));
		}

		public void Toast(string message) => Console.WriteLine($"[toast] {message}");

		public void ShowLoading(string title = null) => Console.WriteLine($"[loading] {title}");

		public void HideLoading() => Console.WriteLine("[loading] done");

		static string Ask(DialogRequest request)
		{
			var tag = request.Kind.ToString().ToLowerInvariant();
			Console.WriteLine($"[{tag}] {request.Title}: {request.Message}");
			var responder = UserDialogs.Responder;
			var answer = responder == null ? (request.Kind == DialogKind.Alert ? string.Empty : null) : responder(request);
			Console.WriteLine(answer == null
				? $"[{tag}] -> {request.CancelText ?? "Cancel"}"
				: request.Kind == DialogKind.Prompt ? $"[{tag}] -> \"{answer}\"" : $"[{tag}] -> {request.OkText ?? "OK"}");
			return answer;
		}
	}
}
