/*
 * Checks GenericRepository's handling of failed requests over real HTTP. OneAnswer listens on a
 * free loopback port and answers exactly one request with a chosen status and JSON body; each test
 * then checks which exception the repository throws and what it carries. WithServerSetting clears
 * BELTAFEN_SERVER for the test and restores it in finally, so requests go to the URL given.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BeltaFen.Core.Exceptions;
using BeltaFen.Core.Repository;
using Xamarin.Forms;
using Xunit;

namespace BeltaFen.Tests
{
	// BELTAFEN_SERVER is process-wide and reroutes every request, so these run with the app's tests.
	public class GenericRepositoryTests
	{
		static int FreePort()
		{
			// Port 0 makes the system pick a free port; the listener stops at once, so the caller
			// can bind that port itself.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		// A loopback HTTP server that answers one request with the given status and body.
		sealed class OneAnswer : IDisposable
		{
			readonly HttpListener _listener = new HttpListener();

			public OneAnswer(int status, string body)
			{
				Url = $"http://127.0.0.1:{FreePort()}/";
				_listener.Prefixes.Add(Url);
				_listener.Start();
				// Not awaited: the constructor returns while this task waits, and it answers only
				// the first request.
				_ = Task.Run(async () =>
				{
					var context = await _listener.GetContextAsync();
					var bytes = Encoding.UTF8.GetBytes(body);
					context.Response.StatusCode = status;
					context.Response.ContentType = "application/json";
					await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
					context.Response.Close();
				});
			}

			public string Url { get; }

			public void Dispose() => _listener.Close();
		}

		static async Task WithServerSetting(string value, Func<Task> run)
		{
			var before = Environment.GetEnvironmentVariable("BELTAFEN_SERVER");
			Environment.SetEnvironmentVariable("BELTAFEN_SERVER", value);
			try { await run(); }
			finally { Environment.SetEnvironmentVariable("BELTAFEN_SERVER", before); }
		}

		[Fact]
		public Task ErrorAnswerThrowsResponseStatusExceptionWithItsCode() => WithServerSetting(null, async () =>
		{
			const string body = "{\"ResponseStatus\":{\"ErrorCode\":\"CreateAccount_AccountAlreadyExist\"}}";
			using (var server = new OneAnswer(400, body))
			{
				// A 400 answer becomes ResponseStatusException, holding the parsed ErrorCode and
				// the raw body as Content.
				var ex = await Assert.ThrowsAsync<ResponseStatusException>(() =>
					new GenericRepository().PostAsync<object, string>(server.Url + "SyvoRio/api/account/register", new { Email = "a@b.example" }));

				Assert.Equal("CreateAccount_AccountAlreadyExist", ex.ResponseStatus.ErrorCode);
				Assert.Equal(body, ex.Content);
			}
		});

		[Fact]
		public Task UnauthorizedAnswerThrowsAndSendsUnauthorized() => WithServerSetting(null, async () =>
		{
			var repository = new GenericRepository();
			var subscriber = new object();
			GenericRepository sentBy = null;
			// A fresh subscriber object keeps this subscription apart from any other; the finally
			// block removes it.
			MessagingCenter.Subscribe<GenericRepository>(subscriber, "Unauthorized", sender => sentBy = sender);
			try
			{
				using (var server = new OneAnswer(401, "{\"ResponseStatus\":{\"ErrorCode\":\"Unauthorized\"}}"))
				{
					// A 401 answer throws ServiceAuthenticationException and sends "Unauthorized"
					// with the repository as sender.
					var ex = await Assert.ThrowsAsync<ServiceAuthenticationException>(() =>
						repository.GetAsync<object>(server.Url + "SyvoRio/api/account", "stale-session"));

					Assert.Contains("Unauthorized", ex.Message);
					Assert.Same(repository, sentBy);
				}
			}
			finally
			{
				MessagingCenter.Unsubscribe<GenericRepository>(subscriber, "Unauthorized");
			}
		});

		[Fact]
		public Task RefusedConnectionThrowsHttpRequestExceptionEx() => WithServerSetting(null, async () =>
		{
			// Nothing listens on a freshly freed port, so the connection is refused; that becomes
			// HttpRequestExceptionEx with ServiceUnavailable.
			var ex = await Assert.ThrowsAsync<HttpRequestExceptionEx>(() =>
				new GenericRepository().GetAsync<object>($"http://127.0.0.1:{FreePort()}/SyvoRio/api/settings"));

			Assert.Equal(HttpStatusCode.ServiceUnavailable, ex.HttpCode);
		});
	}
}
