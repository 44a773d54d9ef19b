#pragma warning disable CS0618
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using AltelorHost;
using AltelorServer;
using Xamarin.Forms;
using Xunit;

namespace Altelor.Tests.App
{
	[CollectionDefinition("App")]
	public class AppCollection : ICollectionFixture<AppFixture> { }

	/// <summary>The server replacement on 8206 (its certificate trusted) and the App host, shared by every App test.</summary>
	public sealed class AppFixture : IDisposable
	{
		[DllImport("libc")] static extern int setenv(string name, string value, int overwrite);

		readonly string root = Path.Combine(Path.GetTempPath(), "altelor-app-tests-" + Environment.ProcessId);
		int runs;
		public Server Server { get; private set; }
		public Store Store => Server.Store;
		public AppHost Host { get; private set; }

		public AppFixture()
		{
			// Before anything in the process reads the trusted roots (the server's start does): the server writes its PEM there.
			var pem = Path.Combine(root, "server", "certs", "altelor-server.pem");
			setenv("SSL_CERT_FILE", pem, 1);
			Environment.SetEnvironmentVariable("SSL_CERT_FILE", pem);
			StartServer();
		}

		/// <summary>Starts the server afresh from its seed (stops it first when running). Off the UI loop, which is not pumped meanwhile.</summary>
		public void StartServer()
		{
			StopServer();
			Server = Task.Run(() => Server.Start(8206, Path.Combine(root, "server"))).Result;
		}

		/// <summary>Stops the server at once (a graceful stop can wait without end on the App's kept-alive connections).</summary>
		public void StopServer()
		{
			if (Server == null) return;
			Task.Run(async () => { await Server.App.StopAsync(new CancellationToken(true)); Server.Dispose(); }).Wait();
			Server = null;
		}

		/// <summary>Server data from the seed, network on, and the App launched on an empty data folder, showing Welcome.</summary>
		public AppHost Start()
		{
			StartServer();
			Xamarin.Essentials.Connectivity.SetNetworkAccess(Xamarin.Essentials.NetworkAccess.Internet);
			Host = AppHost.Start(Path.Combine(root, "app" + ++runs));
			Host.Log = _ => { };
			WaitFor("Welcome");
			return Host;
		}

		/// <summary>The App's local database.</summary>
		public SQLite.SQLiteAsyncConnection Db => Altelor.App.Common.DatabaseHelper.GetAsyncConnection();

		/// <summary>Fresh App, logged on: with the demo button when user is null, else on the LogOn page to localhost:8206.</summary>
		public AppHost LogOn(string user = null, string password = null, string environment = "Production")
		{
			Start();
			if (user == null) Host.Click("Login to demo system");
			else SignIn(user, password, environment);
			WaitFor("Menu");
			return Host;
		}

		/// <summary>From Welcome, logs on to localhost:8206 on the LogOn page.</summary>
		public void SignIn(string user, string password, string environment = "Production")
		{
			Host.Click("Login to your own system");
			WaitFor("LogOn");
			Host.Type("ServerHostEntry", "localhost:8206");
			Host.Type("UsernameEntry", user);
			Host.Type("PasswordEntry", password);
			Host.Type("EnvironmentPicker", environment);
			Host.Click("Log On");
		}

		/// <summary>Opens the slide-out menu and taps the item with this text.</summary>
		public void OpenMenu(string text)
		{
			Host.OpenMenu();
			Host.Row(text);
		}

		/// <summary>Pumps until the page the user works on has this title (or page type name) and the App is idle.</summary>
		public Page WaitFor(string title)
		{
			bool At() => Host.CurrentPage is Page p && (p.Title == title || p.GetType().Name == title);
			Assert.True(Host.PumpUntil(At, 10000) && Host.PumpUntil(null, 10000) && At(), $"Not on '{title}'.\n{Host.Describe()}\n{string.Join("\n", Host.Dialogs)}\n{string.Join("\n", Host.Errors)}");
			return Host.CurrentPage;
		}

		/// <summary>The texts of the rows of the first (or named) list on the current page.</summary>
		public string[] Rows(string list = null) =>
			AppHost.Rows(list == null ? FirstList() : Host.Find<ListView>(list)).Select(r => r.Text).ToArray();

		ListView FirstList() => ((IElementController)Host.CurrentPage).Descendants().OfType<ListView>().First();

		/// <summary>Stamps a server row as changed now, as the server does when its data changes (for incremental downloads).</summary>
		public void Changed(object row) => Store.Touch(row);

		public void Dispose()
		{
			StopServer();
			try { Directory.Delete(root, true); } catch (IOException) { }
		}
	}
}
