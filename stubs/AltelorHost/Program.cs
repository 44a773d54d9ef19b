// Start program playing the Android head's part, on a platform stand-in: runs the App on the console.
// Usage: dotnet run --project stubs/AltelorHost -- [--data DIR]; then type the commands in Help.
// Commands run once the App is idle (or after a minute of work); dialogs take the next line as answer.
// The phone's locale is en-AU unless ALTELOR_LOCALE names another.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace AltelorHost
{
	public static class Program
	{
		const string Help = "Commands: show (or pages) | click <text> | type <Name> <text> | enter <Name> | row <n|text> | back | scan <barcode> | quit\n" +
			"A dialog waits for a line: a button's text or number, a prompt's text (empty line: first button).";

		public static void Main(string[] args)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(Environment.GetEnvironmentVariable("ALTELOR_LOCALE") ?? "en-AU");
			var data = args.SkipWhile(a => a != "--data").Skip(1).FirstOrDefault() ?? Path.Combine(Path.GetTempPath(), "altelor");
			var lines = new BlockingCollection<string>();
			new Thread(() => { string line; while ((line = Console.ReadLine()) != null) lines.Add(line); lines.CompleteAdding(); }) { IsBackground = true }.Start();
			Console.WriteLine(Help);
			var host = AppHost.Start(data, d =>
			{
				Console.Write("answer> ");
				if (!lines.TryTake(out var answer, Timeout.Infinite)) return null;
				return answer.Length == 0 && d.Kind != "Prompt" ? d.Buttons.FirstOrDefault() : answer;
			});
			while (true)
			{
				var busy = Stopwatch.StartNew();
				var prompted = false;
				host.PumpUntil(() =>
				{
					var idle = host.Loop.IsIdle;
					if (idle && !prompted) { Console.Write("> "); prompted = true; }
					return (idle || busy.Elapsed.TotalMinutes >= 1) && (lines.Count > 0 || lines.IsCompleted);
				}, int.MaxValue);
				if (!lines.TryTake(out var command)) return;
				var words = command.Trim().Split(' ', 2);
				var rest = words.Length > 1 ? words[1].Trim() : "";
				try
				{
					switch (words[0])
					{
						case "": break;
						case "show": case "pages": Console.Write(host.Describe()); break;
						case "click": case "tool": host.Click(rest); break;
						case "type": var p = rest.Split(' ', 2); host.Type(p[0], p.Length > 1 ? p[1] : ""); break;
						case "enter": host.Enter(rest); break;
						case "row": case "tap": host.Row(rest); break;
						case "back": host.Back(); break;
						case "scan": host.Scan(rest); break;
						case "quit": return;
						default: Console.WriteLine(Help); break;
					}
				}
				catch (Exception e) { Console.WriteLine("[Error] " + e.Message); }
			}
		}
	}
}
