// Stand-in for the Xamarin.Essentials calls that hand work to the phone (Browser, PhoneDialer,
// Email, Vibration): each prints what the phone would open or do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
	public enum BrowserLaunchMode
	{
		SystemPreferred
	}

	public static class Browser
	{
		/// <summary>
		/// The launch mode is ignored and nothing opens. The library's BrowserLaunchMode also has
		/// External, which this stub's enum leaves out.
		/// </summary>
		public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
		{
			Console.WriteLine($"[browser] {new Uri(uri)}");
			return Task.CompletedTask;
		}
	}

	public static class PhoneDialer
	{
		public static void Open(string number)
		{
			if (string.IsNullOrWhiteSpace(number))
				throw new ArgumentNullException(nameof(number));
			Console.WriteLine($"[dialer] {number}");
		}
	}

	public class EmailAttachment
	{
		public EmailAttachment(string fullPath)
		{
			FullPath = fullPath;
		}

		public string FullPath { get; }
	}

	public class EmailMessage
	{
		public string Subject { get; set; }

		public string Body { get; set; }

		public List<string> To { get; set; } = new List<string>();

		public List<EmailAttachment> Attachments { get; set; } = new List<EmailAttachment>();
	}

	public static class Email
	{
		public static Task ComposeAsync(EmailMessage message)
		{
			var attachments = message.Attachments.Count == 0 ? "" : " + " + string.Join(", ", message.Attachments.Select(a => Path.GetFileName(a.FullPath)));
			Console.WriteLine($"[email] to {string.Join(", ", message.To ?? new List<string>())}: {message.Subject}{attachments}");
			return Task.CompletedTask;
		}
	}

	public static class Vibration
	{
		public static void Vibrate() => Console.WriteLine("[vibrate]");
	}
}
