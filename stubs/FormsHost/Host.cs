// Stand-in for what a phone's Xamarin.Forms platform (Forms.Init on Android) gives the shared code:
// platform services with RuntimePlatform "Android", system resources, a main thread with its queue
// and timers, named font sizes, animations that finish at once and the app's file store. It renders nothing; it prints
// each page that becomes the current page, so a run can be followed.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FormsHost
{
	public static class Host
	{
		static readonly object _lock = new object();
		static readonly Queue<Action> _queue = new Queue<Action>();
		static readonly List<(DateTime Due, TimeSpan Interval, Func<bool> Callback)> _timers = new List<(DateTime, TimeSpan, Func<bool>)>();
		static bool _initialized;
		static bool _quit;
		static Page _mainPage;

		/// <summary>The page the user would see now, or null before the app sets one.</summary>
		public static Page CurrentPage { get; private set; }

		public static event EventHandler<Page> CurrentPageChanged;

		public static void Init()
		{
			lock (_lock)
			{
				_quit = false;
				_queue.Clear();
				_timers.Clear();
			}
			_mainPage = null;
			CurrentPage = null;
			SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
			if (_initialized)
				return;
			_initialized = true;
			Device.PlatformServices = new PlatformServices();
			Device.Info = new PhoneDeviceInfo();
			DependencyService.Register<ISystemResourcesProvider, SystemResources>();
			Ticker.SetDefault(new InstantTicker());
		}

		internal static void Post(Action action)
		{
			lock (_lock)
			{
				_queue.Enqueue(action);
				Monitor.PulseAll(_lock);
			}
		}

		internal static void AddTimer(TimeSpan interval, Func<bool> callback)
		{
			lock (_lock)
			{
				_timers.Add((DateTime.UtcNow + interval, interval, callback));
				Monitor.PulseAll(_lock);
			}
		}

		public static void Quit()
		{
			lock (_lock)
			{
				_quit = true;
				Monitor.PulseAll(_lock);
			}
		}

		/// <summary>Runs the main loop on the calling thread until the app quits.</summary>
		public static void Run() => RunUntil(() => false, Timeout.InfiniteTimeSpan);

		/// <summary>
		/// Runs the main loop on the calling thread until the condition holds, the app quits or the
		/// time is up; returns whether the condition held.
		/// </summary>
		public static bool RunUntil(Func<bool> condition, TimeSpan timeout)
		{
			SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
			var watch = Stopwatch.StartNew();
			while (true)
			{
				RunPending();
				TrackCurrentPage();
				if (condition())
					return true;
				lock (_lock)
				{
					if (_quit)
						return false;
					if (timeout != Timeout.InfiniteTimeSpan && watch.Elapsed >= timeout)
						return false;
					if (_queue.Count == 0)
					{
						var wait = TimeSpan.FromMilliseconds(50);
						if (_timers.Count > 0)
						{
							var next = _timers.Min(t => t.Due) - DateTime.UtcNow;
							if (next < wait)
								wait = next < TimeSpan.Zero ? TimeSpan.Zero : next;
						}
						Monitor.Wait(_lock, wait);
					}
				}
			}
		}

		static void RunPending()
		{
			while (true)
			{
				Action action = null;
				lock (_lock)
				{
					if (_queue.Count > 0)
					{
						action = _queue.Dequeue();
					}
					else
					{
						var now = DateTime.UtcNow;
						var index = _timers.FindIndex(t => t.Due <= now);
						if (index < 0)
							return;
						var timer = _timers[index];
						_timers.RemoveAt(index);
						action = () =>
						{
							if (timer.Callback())
								AddTimer(timer.Interval, timer.Callback);
						};
					}
				}
				action();
			}
		}

		/// <summary>
		/// Like a phone's renderers, tells a page when it comes into view and when it leaves it.
		/// </summary>
		static void TrackCurrentPage()
		{
			var mainPage = Application.Current?.MainPage;
			if (mainPage != _mainPage)
			{
				_mainPage?.SendDisappearing();
				_mainPage = mainPage;
				mainPage?.SendAppearing();
			}
			var page = VisiblePage(mainPage);
			if (page == CurrentPage)
				return;
			CurrentPage?.SendDisappearing();
			CurrentPage = page;
			if (page != null)
			{
				Console.WriteLine($"[page] {page.GetType().Name}");
				page.SendAppearing();
			}
			CurrentPageChanged?.Invoke(null, page);
		}

		static Page VisiblePage(Page page)
		{
			if (page == null)
				return null;
			if (page.Navigation.ModalStack.Count > 0)
				return VisiblePage(page.Navigation.ModalStack.Last());
			switch (page)
			{
				case MasterDetailPage masterDetail:
					return masterDetail.IsPresented ? VisiblePage(masterDetail.Master) : VisiblePage(masterDetail.Detail);
				case NavigationPage navigation:
					return VisiblePage(navigation.CurrentPage);
				case TabbedPage tabbed:
					return VisiblePage(tabbed.CurrentPage);
				default:
					return page;
			}
		}
	}

	class MainThreadContext : SynchronizationContext
	{
		public override void Post(SendOrPostCallback d, object state) => Host.Post(() => d(state));

		public override SynchronizationContext CreateCopy() => this;
	}

	class PlatformServices : IPlatformServices
	{
		public bool IsInvokeRequired => false;

		public string RuntimePlatform => Device.Android;

		public OSAppTheme RequestedTheme => OSAppTheme.Light;

		public void BeginInvokeOnMainThread(Action action) => Host.Post(action);

		public void StartTimer(TimeSpan interval, Func<bool> callback) => Host.AddTimer(interval, callback);

		public Ticker CreateTicker() => new InstantTicker();

		public System.Reflection.Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
		{
			switch (size)
			{
				case NamedSize.Micro: return 10;
				case NamedSize.Small:
				case NamedSize.Caption: return 12;
				case NamedSize.Medium: return 16;
				case NamedSize.Subtitle: return 18;
				case NamedSize.Large: return 20;
				case NamedSize.Title: return 22;
				case NamedSize.Header: return 24;
				default: return 14;
			}
		}

		public void QuitApplication() => Host.Quit();

		public void OpenUriAction(Uri uri) => Console.WriteLine($"[open] {uri}");

		public string GetHash(string input) => throw new NotSupportedException();

		public string GetMD5Hash(string input) => throw new NotSupportedException();

		public Color GetNamedColor(string name) => throw new NotSupportedException();

		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

		public System.Threading.Tasks.Task<System.IO.Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

		public IIsolatedStorageFile GetUserStoreForApplication() => new UserStore();
	}

	/// <summary>The app's own file store (where Forms caches downloaded images): a folder in BELTAFEN_DATA.</summary>
	class UserStore : IIsolatedStorageFile
	{
		static string Full(string path) => Path.Combine(Environment.GetEnvironmentVariable("BELTAFEN_DATA")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BeltaFen"), "UserStore", path);

		public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

		public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

		public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

		public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

		public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.None);

		public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
	}

	class SystemResources : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources() => new ResourceDictionary();
	}

	class PhoneDeviceInfo : DeviceInfo
	{
		public override Size PixelScreenSize => new Size(1080, 1920);

		public override Size ScaledScreenSize => new Size(360, 640);

		public override double ScalingFactor => 3;
	}

	/// <summary>A ticker whose system is off: every animation jumps to its end at once.</summary>
	class InstantTicker : Ticker
	{
		public override bool SystemEnabled => false;

		protected override void EnableTimer() { }

		protected override void DisableTimer() { }
	}
}
