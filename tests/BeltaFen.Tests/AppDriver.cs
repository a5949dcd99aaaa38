using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Akavache;
using BeltaFen.Core;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels;
using BeltaFen.Core.Views;
using BeltaFen.Server;
using BeltaFen.Start;
using FormsHost;
using Xamarin.Forms;
using Xunit;

// The app, its settings and the Forms host are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BeltaFen.Tests
{
	/// <summary>
	/// The app as the program starts it, on a phone with fresh storage, against a Server stand-in
	/// of its own. Dialogs are recorded and answered by <see cref="Answer"/>.
	/// </summary>
	public sealed class AppDriver : IDisposable
	{
		public static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

		/// <summary>Downtown, where the seeded places are; away from the popular places' ranges.</summary>
		public const string Downtown = "45.5048,-73.5772";

		readonly Dictionary<string, string> _settingsBefore = new Dictionary<string, string>();
		readonly TextWriter _console = Console.Out;
		readonly StringBuilder _printed = new StringBuilder();
		readonly string _data = Path.Combine(Path.GetTempPath(), "beltafen-test-" + Guid.NewGuid().ToString("N"));

		public AppDriver(string location = Downtown)
		{
			Server = Task.Run(() => StandInServer.StartAsync("http://127.0.0.1:0")).GetAwaiter().GetResult();
			Directory.CreateDirectory(_data);
			Set("BELTAFEN_DATA", _data);
			Set("BELTAFEN_SERVER", Server.Url);
			Set("BELTAFEN_LOCATION", location);
			BlobCache.LocalMachine = new InMemoryBlobCache();
			Console.SetOut(new Recorder(_console, _printed));
			UserDialogs.Responder = request =>
			{
				lock (Dialogs)
					Dialogs.Add(request);
				return Answer(request);
			};
		}

		public StandInServer Server { get; }

		public App App { get; private set; }

		public List<DialogRequest> Dialogs { get; } = new List<DialogRequest>();

		/// <summary>The user's answer to a dialog: OK to alerts and questions, cancel to prompts.</summary>
		public Func<DialogRequest, string> Answer { get; set; } = request => request.Kind == DialogKind.Prompt ? null : "OK";

		public Page Page => Host.CurrentPage;

		/// <summary>Starts the app through the head and waits for its first screen after the splash.</summary>
		public AppDriver Start()
		{
			App = Head.Start();
			Assert.True(RunUntil(() => Page != null && !(Page is SplashView)), "the app stayed on the splash");
			return this;
		}

		public bool RunUntil(Func<bool> condition) => Host.RunUntil(condition, Wait);

		/// <summary>Lets the app work for a while, for checks that nothing happens.</summary>
		public void Idle(double seconds = 1) => Host.RunUntil(() => false, TimeSpan.FromSeconds(seconds));

		public T ViewModel<T>() where T : class => Page?.BindingContext as T;

		public T WaitFor<T>() where T : Page
		{
			Assert.True(RunUntil(() => Page is T), $"expected {typeof(T).Name}, the app shows {Page?.GetType().Name}");
			return (T)Page;
		}

		/// <summary>Whether the app printed the text: the stand-ins print what a phone would open or do.</summary>
		public bool Printed(string text)
		{
			lock (_printed)
				return _printed.ToString().Contains(text);
		}

		public bool Said(string text) => Dialogs.ToList().Any(d => (d.Message ?? "").Contains(text) || (d.Title ?? "").Contains(text));

		/// <summary>An account on the server, registered through the app's own service and confirmed.</summary>
		public Account CreateAccount(string email = "ada@example.com", string password = "Secret123")
		{
			var registered = Task.Run(() => AppContainer.Resolve<IAuthenticationService>()
				.Register("Ada Rider", email, password, "5145550100", new BeltaFen.Core.Models.Country { Code = "US" })).GetAwaiter().GetResult();
			Assert.True(registered.IsRegistered);
			var account = Server.Store.FindAccount(email);
			account.IsConfirmed = true;
			return account;
		}

		/// <summary>Signs in on the login page as a user would, without waiting for what follows.</summary>
		public void EnterCredentials(string email = "ada@example.com", string password = "Secret123")
		{
			WaitFor<LoginView>();
			var login = ViewModel<LoginViewModel>();
			login.Email.Value = email;
			login.Password.Value = password;
			login.LoginCommand.Execute(null);
		}

		/// <summary>Signs in, accepts the terms if they are shown, and waits for the home screen.</summary>
		public HomeViewModel SignIn(string email = "ada@example.com", string password = "Secret123")
		{
			EnterCredentials(email, password);
			Assert.True(RunUntil(() => Page is TermsAndConditionsView || Page is HomeView), $"signing in ended on {Page?.GetType().Name}");
			if (Page is TermsAndConditionsView)
				ViewModel<TermsAndConditionsViewModel>().OnAccept(null);
			WaitFor<HomeView>();
			var home = ViewModel<HomeViewModel>();
			Assert.True(RunUntil(() => HomeIsSetUp(home)), "the home screen did not set itself up");
			return home;
		}

		/// <summary>
		/// The home screen has placed the pickup, listed the destinations it offers and counted
		/// the promotions in the menu (the seed has some of each).
		/// </summary>
		public bool HomeIsSetUp(HomeViewModel home)
		{
			var menu = (MenuViewModel)Shell.Master.BindingContext;
			return home.PickupAddress != null && !home.Initializing && home.DropoffAddressSearchResults.Count > 0
				&& menu.MenuItems.Single(m => m.MenuItemType == MenuItemType.Promos).Count > 0;
		}

		public MainView Shell => App.MainPage as MainView;

		/// <summary>Taps the menu entry of that type.</summary>
		public void OpenFromMenu(MenuItemType type)
		{
			var menu = (MenuViewModel)Shell.Master.BindingContext;
			menu.MenuItemTappedCommand.Execute(new ItemTappedEventArgs(null, menu.MenuItems.Single(m => m.MenuItemType == type)));
		}

		/// <summary>The element and all it holds, as the user sees them.</summary>
		public static IEnumerable<Element> Within(Element element) =>
			new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Within));

		public static IEnumerable<T> Within<T>(Element element) => Within(element).OfType<T>();

		/// <summary>Keeps a copy of what is printed, and prints it.</summary>
		sealed class Recorder : TextWriter
		{
			readonly TextWriter _out;
			readonly StringBuilder _text;

			public Recorder(TextWriter @out, StringBuilder text)
			{
				_out = @out;
				_text = text;
			}

			public override Encoding Encoding => _out.Encoding;

			public override void Write(char value)
			{
				lock (_text)
					_text.Append(value);
				_out.Write(value);
			}

			public override void Write(string value)
			{
				lock (_text)
					_text.Append(value);
				_out.Write(value);
			}
		}

		void Set(string name, string value)
		{
			_settingsBefore[name] = Environment.GetEnvironmentVariable(name);
			Environment.SetEnvironmentVariable(name, value);
		}

		public void Dispose()
		{
			// The app's own sign-out message stops its background work (the vehicle refresh), so
			// nothing of this app outlives the test; what is under way gets a moment to finish.
			if (App != null)
			{
				MessagingCenter.Send(AppContainer.Resolve<MenuViewModel>(), "Logout");
				Idle(0.5);
			}
			UserDialogs.Responder = null;
			Console.SetOut(_console);
			foreach (var setting in _settingsBefore)
				Environment.SetEnvironmentVariable(setting.Key, setting.Value);
			Task.Run(() => Server.DisposeAsync().AsTask()).GetAwaiter().GetResult();
			try { Directory.Delete(_data, true); } catch (IOException) { }
		}
	}
}
