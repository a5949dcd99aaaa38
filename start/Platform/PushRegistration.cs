// Stand-in for the phone's push registration (the push SDK's device token).
using System;
using Xamarin.Essentials;

namespace BeltaFen.Start.Platform
{
	/// <summary>
	/// Stand-in for the phone's push registration: the device gets a token once and keeps it,
	/// and the head leaves it where the shared code reads it at sign-in.
	/// </summary>
	public static class PushRegistration
	{
		const string NewPushDeviceToken = "NewPushDeviceToken";

		public static void Register()
		{
			if (string.IsNullOrEmpty(Preferences.Get(NewPushDeviceToken, "")))
				Preferences.Set(NewPushDeviceToken, Guid.NewGuid().ToString("N"));
		}
	}
}
