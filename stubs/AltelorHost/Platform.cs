// Start program playing the Android head's part, on a platform stand-in: the stand-in itself
// (Xamarin.Forms platform services, device info, system resources), the UI thread's loop and the
// server requests it waits for.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AltelorHost
{
	/// <summary>The UI thread: work posted from any thread is queued and run by Pump on the thread that made the loop.</summary>
	public sealed class UiLoop : SynchronizationContext
	{
		readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
		int threadId = Environment.CurrentManagedThreadId;
		int operations;
		long lastBusy = Stopwatch.GetTimestamp();

		/// <summary>Makes the calling thread the UI thread.</summary>
		public void Attach() => threadId = Environment.CurrentManagedThreadId;

		public bool IsUiThread => Environment.CurrentManagedThreadId == threadId;
		/// <summary>Nothing queued and no async-void operation or server request (see RequestWatch) running.</summary>
		public bool IsIdle => queue.Count == 0 && Volatile.Read(ref operations) == 0;
		/// <summary>How long the loop has been idle: work still to come back to it (a database query, a reply being read) shows up within a moment.</summary>
		public TimeSpan IdleFor => IsIdle ? Stopwatch.GetElapsedTime(Volatile.Read(ref lastBusy)) : TimeSpan.Zero;
		/// <summary>Receives every exception thrown by work run on the loop (async-void handlers included).</summary>
		public Action<Exception> OnError { get; set; } = e => Console.WriteLine("[Error] " + e);

		public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
		public override void Send(SendOrPostCallback d, object state)
		{
			if (IsUiThread) d(state);
			else { using var done = new ManualResetEventSlim(); Post(_ => { try { d(state); } finally { done.Set(); } }, null); done.Wait(); }
		}
		public override void OperationStarted() => Interlocked.Increment(ref operations);
		public override void OperationCompleted()
		{
			Volatile.Write(ref lastBusy, Stopwatch.GetTimestamp());
			Interlocked.Decrement(ref operations);
		}
		public override SynchronizationContext CreateCopy() => this;

		/// <summary>Runs one queued item, waiting up to timeoutMs for one; false when none came.</summary>
		public bool RunOne(int timeoutMs)
		{
			if (!queue.TryTake(out var work, timeoutMs)) return false;
			try { work(); } catch (Exception e) { OnError(e); }
			Volatile.Write(ref lastBusy, Stopwatch.GetTimestamp());
			return true;
		}
	}

	/// <summary>Counts each HTTP request in flight as an operation of the loop, so the App is not idle while it waits for the server
	/// (replies it has not awaited, such as a label filled by a continuation, included).</summary>
	public sealed class RequestWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
	{
		readonly UiLoop loop;
		/// <summary>The requests seen starting: one that started before the watch does not end an operation.</summary>
		readonly ConcurrentDictionary<object, byte> open = new ConcurrentDictionary<object, byte>();
		public RequestWatch(UiLoop loop) { this.loop = loop; DiagnosticListener.AllListeners.Subscribe(this); }

		public void OnNext(DiagnosticListener listener) { if (listener.Name == "HttpHandlerDiagnosticListener") listener.Subscribe(this); }
		public void OnNext(KeyValuePair<string, object> e)
		{
			var request = e.Value?.GetType().GetProperty("Request")?.GetValue(e.Value);
			if (request == null) return;
			if (e.Key == "System.Net.Http.HttpRequestOut.Start" && open.TryAdd(request, 0)) loop.OperationStarted();
			else if (e.Key == "System.Net.Http.HttpRequestOut.Stop" && open.TryRemove(request, out _)) loop.OperationCompleted();
		}
		public void OnCompleted() { }
		public void OnError(Exception error) { }
	}

	/// <summary>What MainActivity's Forms.Init gave Xamarin.Forms on the phone.</summary>
	public sealed class PlatformServices : IPlatformServices
	{
		readonly UiLoop loop;
		public PlatformServices(UiLoop loop) { this.loop = loop; }

		public bool IsInvokeRequired => !loop.IsUiThread;
		public OSAppTheme RequestedTheme => OSAppTheme.Light;
		public string RuntimePlatform => Device.Android;
		public void BeginInvokeOnMainThread(Action action) => loop.Post(_ => action(), null);
		public Ticker CreateTicker() => new LoopTicker(loop);
		public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
		public string GetHash(string input) => Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(input)));
		public string GetMD5Hash(string input) => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(input)));
		public Color GetNamedColor(string name) => Color.Default;
		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
			size switch { NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Large => 22, NamedSize.Title => 24, NamedSize.Header => 96, _ => 18 };
		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 40));
		public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => await new HttpClient().GetStreamAsync(uri, cancellationToken);
		public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
		public void OpenUriAction(Uri uri) => Console.WriteLine("[Device] open " + uri);
		public void QuitApplication() => Console.WriteLine("[Device] quit");
		public void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			Timer timer = null;
			timer = new Timer(_ => loop.Post(__ => { if (!callback()) timer.Dispose(); else timer.Change(interval, Timeout.InfiniteTimeSpan); }, null), null, interval, Timeout.InfiniteTimeSpan);
		}

		sealed class LoopTicker : Ticker
		{
			readonly UiLoop loop;
			Timer timer;
			public LoopTicker(UiLoop loop) { this.loop = loop; }
			protected override void EnableTimer() => timer = new Timer(_ => loop.Post(__ => SendSignals(), null), null, 16, 16);
			protected override void DisableTimer() { timer?.Dispose(); timer = null; }
		}
	}

	/// <summary>A 1080x1920 phone screen at 2.625 density, as the head reported it.</summary>
	public sealed class PhoneInfo : DeviceInfo
	{
		public override Size PixelScreenSize => new Size(1080, 1920);
		public override Size ScaledScreenSize => new Size(1080 / ScalingFactor, 1920 / ScalingFactor);
		public override double ScalingFactor => 2.625;
	}

	public sealed class SystemResources : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources() => new ResourceDictionary();
	}
}
