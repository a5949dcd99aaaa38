// Stand-in for Plugin.LocalNotifications: a notification the app posts on the phone. It prints the
// notification the phone would show.
using System;
using Plugin.LocalNotifications.Abstractions;

namespace Plugin.LocalNotifications.Abstractions
{
	public interface ILocalNotifications
	{
		void Show(string title, string body, int id = 0);
	}
}

namespace Plugin.LocalNotifications
{
	public static class CrossLocalNotifications
	{
		public static ILocalNotifications Current { get; } = new PrintedNotifications();
	}

	class PrintedNotifications : ILocalNotifications
	{
		public void Show(string title, string body, int id = 0) => Console.WriteLine($"[notification] {title}: {body}");
	}
}
