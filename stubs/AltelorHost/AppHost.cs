// Start program playing the Android head's part, on a platform stand-in: starts the App on a data
// folder, raises Appearing/Disappearing as the renderers did, shows and answers dialogs, and drives
// the screen as a user would. The console program and the tests use this same class.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AltelorHost
{
	/// <summary>A dialog shown to the user. Kind: Alert, Confirm, Prompt or ActionSheet; Buttons: accept first, cancel last.</summary>
	public sealed record Dialog(string Kind, string Title, string Message, string[] Buttons)
	{
		public override string ToString() => $"[{Kind}] {(string.IsNullOrEmpty(Title) ? "" : Title + ": ")}{Message} [{string.Join(" / ", Buttons)}]";
	}

	public sealed partial class AppHost
	{
		public static AppHost Current { get; private set; }
		public UiLoop Loop { get; } = new UiLoop();
		public Application App { get; private set; }
		public string DataFolder { get; private set; }
		/// <summary>Every dialog shown, oldest first.</summary>
		public List<Dialog> Dialogs { get; } = new List<Dialog>();
		/// <summary>Every exception that reached the UI loop, oldest first.</summary>
		public List<Exception> Errors { get; } = new List<Exception>();
		/// <summary>The answer source for dialogs that wait: returns a button's text or 1-based number, a prompt's text, or null to cancel.
		/// Unset, one-button alerts are dismissed and other dialogs fail.</summary>
		public Func<Dialog, string> Answer { get; set; }
		public Action<string> Log { get; set; } = Console.WriteLine;
		List<Page> screen = new List<Page>();

		AppHost()
		{
			Loop.OnError = e => { e = (e as System.Reflection.TargetInvocationException)?.InnerException ?? e; Errors.Add(e); Log("[Error] " + e); };
			Attach();
			new RequestWatch(Loop);
			Device.PlatformServices = new PlatformServices(Loop);
			Device.Info = new PhoneInfo();
			Device.SetIdiom(TargetIdiom.Phone);
			DependencyService.Register<ISystemResourcesProvider, SystemResources>();
			UserDialogs.Instance = new RecordingDialogs(UserDialogs.Instance, this);
			UserDialogs.Answer = r => Ask(new Dialog(r.Kind, r.Title, r.Message, r.Kind == "Alert" ? new[] { r.OkText } : new[] { r.OkText, r.CancelText }), false);
			Subscribe();
		}

		/// <summary>Starts the App on the data folder (made if missing; its data kept), as the phone did on launch; ends an App
		/// already running. One host per process; the calling thread becomes the UI thread.</summary>
		public static AppHost Start(string dataFolder, Func<Dialog, string> answer = null)
		{
			Current ??= new AppHost();
			Current.Stop();
			Current.Answer = answer;
			Current.Launch(dataFolder);
			return Current;
		}

		/// <summary>Ends the App and starts a fresh one on the same data folder, emptied first unless keepData (the phone reopening the App).</summary>
		public AppHost Restart(bool keepData = false)
		{
			Stop();
			if (!keepData && Directory.Exists(DataFolder)) Directory.Delete(DataFolder, true);
			Launch(DataFolder);
			return this;
		}

		/// <summary>Ends the running App as the end of its process would: its pages leave the screen, its subscriptions and database connection go.</summary>
		void Stop()
		{
			Attach();
			if (App == null) return;
			PumpUntil(null, 10000);
			foreach (var page in Enumerable.Reverse(screen)) page.SendDisappearing();
			screen.Clear();
			App = null;
			Answer = null;
			typeof(MessagingCenter).GetMethod("ClearSubscribers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)?.Invoke(null, null);
			Subscribe();
			EndApp();
		}

		void Launch(string dataFolder)
		{
			Attach();
			DataFolder = Directory.CreateDirectory(dataFolder).FullName;
			Environment.SetEnvironmentVariable("ALTELOR_DATA_DIR", DataFolder);
			Dialogs.Clear();
			Errors.Clear();
			App = CreateApp();
			App.SendStart();
			UpdateScreen();
		}

		void Subscribe()
		{
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) =>
			{
				var d = new Dialog(a.Accept == null ? "Alert" : "Confirm", a.Title, a.Message, new[] { a.Accept, a.Cancel }.Where(b => b != null).ToArray());
				var answer = Ask(d, true);
				a.SetResult(a.Accept != null && (answer == a.Accept || new[] { "y", "yes", "ok", "true" }.Contains(answer?.ToLowerInvariant())));
			});
			MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (p, a) =>
				a.SetResult(Ask(new Dialog("ActionSheet", a.Title, "", (a.Buttons ?? Enumerable.Empty<string>()).Append(a.Destruction).Append(a.Cancel).Where(b => b != null).ToArray()), true)));
			MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (p, a) =>
				a.SetResult(Ask(new Dialog("Prompt", a.Title, a.Message, new[] { a.Accept, a.Cancel }), true)));
			RegisterHead();
		}

		/// <summary>Shows a dialog and returns the answer; a button number becomes that button's text.</summary>
		string Ask(Dialog d, bool print)
		{
			Dialogs.Add(d);
			if (print) Log(d.ToString());
			if (Answer == null && d.Kind == "Alert") return d.Buttons.FirstOrDefault();
			var answer = (Answer ?? throw new InvalidOperationException("No answer for " + d))(d);
			if (d.Kind != "Prompt" && int.TryParse(answer, out var n) && n >= 1 && n <= d.Buttons.Length) return d.Buttons[n - 1];
			return d.Kind == "Prompt" ? answer : d.Buttons.FirstOrDefault(b => string.Equals(b, answer?.Trim(), StringComparison.OrdinalIgnoreCase)) ?? answer;
		}

		/// <summary>Test answer source: answers the next dialogs that ask something, in order; one-button alerts are dismissed.</summary>
		public void AnswerWith(params string[] answers)
		{
			var queue = new Queue<string>(answers);
			Answer = d => d.Kind == "Alert" ? null : queue.Count > 0 ? queue.Dequeue() : throw new InvalidOperationException("No answer queued for " + d);
		}

		/// <summary>Makes the calling thread the UI thread (tests may run on different threads one after another).</summary>
		void Attach()
		{
			Loop.Attach();
			SynchronizationContext.SetSynchronizationContext(Loop);
		}

		/// <summary>Pumps the UI loop until done() holds (default: idle); false on timeout.</summary>
		public bool PumpUntil(Func<bool> done = null, int timeoutMs = 30000)
		{
			var watch = Stopwatch.StartNew();
			while (true)
			{
				UpdateScreen();
				if (done?.Invoke() ?? Loop.IsIdle) return true;
				if (watch.ElapsedMilliseconds > timeoutMs) return false;
				Loop.RunOne(20);
			}
		}

		/// <summary>Pumps until idle; throws on timeout.</summary>
		public void PumpUntilIdle(int timeoutMs = 30000)
		{
			if (!PumpUntil(null, timeoutMs)) throw new TimeoutException("The App did not become idle on " + CurrentPage?.Title);
		}

		Page Top => App?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? App?.MainPage;

		static IEnumerable<Page> Shown(Page p) => p == null ? Enumerable.Empty<Page>() : new[] { p }.Concat(p switch
		{
			NavigationPage n => Shown(n.CurrentPage),
#pragma warning disable CS0618
			MasterDetailPage m => (m.IsPresented ? Shown(m.Master) : Enumerable.Empty<Page>()).Concat(Shown(m.Detail)),
#pragma warning restore CS0618
			_ => Enumerable.Empty<Page>()
		});

		/// <summary>The pages on screen, outermost first.</summary>
		public IReadOnlyList<Page> Screen { get { UpdateScreen(); return screen; } }

		/// <summary>The page the user works on: the open menu, else the innermost page on screen.</summary>
		public Page CurrentPage
		{
			get
			{
				UpdateScreen();
				var p = Top;
#pragma warning disable CS0618
				while (p is NavigationPage || p is MasterDetailPage)
					p = p is NavigationPage n ? n.CurrentPage : p is MasterDetailPage m && m.IsPresented ? m.Master : ((MasterDetailPage)p).Detail;
#pragma warning restore CS0618
				return p;
			}
		}

		/// <summary>Raises Disappearing for pages that left the screen and Appearing for pages that came on it.</summary>
		void UpdateScreen()
		{
			Attach();
			for (int pass = 0; pass < 10; pass++)
			{
				var now = Shown(Top).ToList();
				if (now.SequenceEqual(screen)) return;
				var gone = screen.Except(now).Reverse().ToList();
				var come = now.Except(screen).ToList();
				screen = now;
				foreach (var p in gone) p.SendDisappearing();
				foreach (var p in come)
				{
					p.IsPlatformEnabled = true;
					WatchScrolls(p);
					if (!(p is NavigationPage)) Log($"[Page] {p.Title} ({p.GetType().Name})");
					p.SendAppearing();
				}
			}
		}

		/// <summary>Finishes ScrollToAsync as the ScrollView renderer did, for the scroll views of a page on screen, now and added later.</summary>
		void WatchScrolls(Page page)
		{
			page.DescendantAdded -= ScrollViewAdded;
			page.DescendantAdded += ScrollViewAdded;
			foreach (var s in ((IElementController)page).Descendants().OfType<ScrollView>()) ScrollViewAdded(page, new ElementEventArgs(s));
		}

		void ScrollViewAdded(object sender, ElementEventArgs e)
		{
			if (!(e.Element is IScrollViewController s)) return;
			s.ScrollToRequested -= ScrollRequested;
			s.ScrollToRequested += ScrollRequested;
		}

		void ScrollRequested(object sender, ScrollToRequestedEventArgs e) => Loop.Post(_ => ((IScrollViewController)sender).SendScrollFinished(), null);

		sealed class RecordingDialogs : IUserDialogs
		{
			readonly IUserDialogs inner;
			readonly AppHost host;
			public RecordingDialogs(IUserDialogs inner, AppHost host) { this.inner = inner; this.host = host; }
			public void Alert(string message, string title = null, string okText = null) { host.Dialogs.Add(new Dialog("Alert", title, message, new[] { okText ?? "OK" })); inner.Alert(message, title, okText); }
			public System.Threading.Tasks.Task AlertAsync(string message, string title = null, string okText = null) => inner.AlertAsync(message, title, okText);
			public System.Threading.Tasks.Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null) => inner.ConfirmAsync(message, title, okText, cancelText);
			public System.Threading.Tasks.Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", InputType inputType = InputType.Default) => inner.PromptAsync(message, title, okText, cancelText, placeholder, inputType);
			public System.Threading.Tasks.Task<PromptResult> PromptAsync(PromptConfig config) => inner.PromptAsync(config);
			public void ShowLoading(string title = null, MaskType? maskType = null) => inner.ShowLoading(title, maskType);
			public void HideLoading() => inner.HideLoading();
		}
	}
}
