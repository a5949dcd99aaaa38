// The Android head's platform services for this machine. The analytics and event-tracking classes
// are stand-ins for the phone's analytics SDKs: they print what they would send.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using BeltaFen.Core.Contracts.Models;
using BeltaFen.Core.Contracts.Services.General;
using Xamarin.Forms;

namespace BeltaFen.Start.Platform
{
	/// <summary>Stand-in for the analytics SDK: prints each screen and event.</summary>
	public class AnalyticsManager : IAnalyticsManager
	{
		public bool Initialized { get; set; }

		public IAnalyticsManager InitWithId(string analyticsId, string appName, string version)
		{
			Initialized = true;
			Console.WriteLine($"[analytics] init {appName} {version}");
			return this;
		}

		public void AddTracker(string analyticsId) => Console.WriteLine($"[analytics] tracker {analyticsId}");

		public void TrackScreen(ScreenName screen) => TrackScreen(screen.ToString());

		public void TrackScreen(string screen) => Console.WriteLine($"[analytics] screen {screen}");

		public void TrackEvent(EventName eventName) => Console.WriteLine($"[analytics] event {eventName}");

		public void TrackException(string className, string methodName, Exception e, bool isFatal = false)
			=> Console.WriteLine($"[analytics] exception {className}.{methodName}: {e.Message}");
	}

	/// <summary>Stand-in for the event-tracking SDK: prints each event with its parameters.</summary>
	public class EventTracker : IEventTracker
	{
		public void SendEvent(string eventName, Dictionary<string, string> parameters)
		{
			var values = parameters == null ? "" : string.Join(", ", parameters.Select(p => $"{p.Key}={p.Value}"));
			Console.WriteLine($"[event] {eventName} {values}");
		}
	}

	/// <summary>
	/// Local notifications: a scheduled one is raised on the main thread when its time comes.
	/// </summary>
	public class NotificationManager : INotificationManager
	{
		int _lastId;

		public event EventHandler NotificationReceived;

		/// <summary>The notifications waiting for their time, as the phone's scheduler holds them.</summary>
		public List<NotificationEventArgs> Scheduled { get; } = new List<NotificationEventArgs>();

		public void Initialize()
		{
		}

		public int ScheduleNotification(string title, string message, DateTime pickupDate)
		{
			var id = Interlocked.Increment(ref _lastId);
			var due = pickupDate - DateTime.Now;
			var notification = new NotificationEventArgs { Title = title, Message = message };
			Scheduled.Add(notification);
			Console.WriteLine($"[notification] #{id} scheduled for {pickupDate:g}: {title}");
			Device.StartTimer(due > TimeSpan.Zero ? due : TimeSpan.Zero, () =>
			{
				Scheduled.Remove(notification);
				ReceiveNotification(title, message);
				return false;
			});
			return id;
		}

		public void ReceiveNotification(string title, string message)
		{
			Console.WriteLine($"[notification] {title}: {message}");
			NotificationReceived?.Invoke(this, new NotificationEventArgs { Title = title, Message = message });
		}
	}

	public class Localize : ILocalize
	{
		public CultureInfo GetCurrentCultureInfo() => CultureInfo.CurrentUICulture;

		public void SetLocale(CultureInfo ci)
		{
			CultureInfo.CurrentCulture = ci;
			CultureInfo.CurrentUICulture = ci;
		}
	}

	public class AppVersionProvider : IAppVersionProvider
	{
		public string AppVersion() => typeof(AppVersionProvider).Assembly.GetName().Version.ToString(3);
	}

	/// <summary>Closing the app ends the head's main loop.</summary>
	public class CloseApplication : ICloseApplication
	{
		public void closeApplication()
		{
			Console.WriteLine("[app] closed");
			FormsHost.Host.Quit();
		}
	}

	/// <summary>No keyboard is ever shown here, so there is nothing to hide.</summary>
	public class KeyboardHelper : IKeyboardHelper
	{
		public void HideKeyboard()
		{
		}
	}
}
