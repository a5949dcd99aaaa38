// Stand-in for Plugin.Messaging: the phone call the app places. It prints the call the phone would
// make.
using System;

namespace Plugin.Messaging
{
	public interface IPhoneCallTask
	{
		void MakePhoneCall(string number, string name = null);
	}

	public interface IMessaging
	{
		IPhoneCallTask PhoneDialer { get; }
	}

	public static class CrossMessaging
	{
		public static IMessaging Current { get; } = new PhoneMessaging();
	}

	class PhoneMessaging : IMessaging, IPhoneCallTask
	{
		public IPhoneCallTask PhoneDialer => this;

		public void MakePhoneCall(string number, string name = null)
		{
			if (string.IsNullOrWhiteSpace(number))
				throw new ArgumentNullException(nameof(number));
			Console.WriteLine(name == null ? $"[call] {number}" : $"[call] {number} ({name})");
		}
	}
}
