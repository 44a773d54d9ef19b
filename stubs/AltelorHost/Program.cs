// Start program playing the Android head's part, on a platform stand-in: runs the App on the console.
// Usage: dotnet run --project stubs/AltelorHost -- [--data DIR]; then type the commands in Help.
// Commands run once the App is idle, its requests answered and its loads done (or after a minute of work);
// dialogs take the next line as answer, the open camera scanner the next line as its barcode.
// The phone's locale is en-AU unless ALTELOR_LOCALE names another.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace AltelorHost
{
	public static class Program
	{
		const string Help = "Commands: show (or pages) | click <text|#n> | type <Name|#n> <text> | enter <Name|#n> | row <n|text> | back | scan <barcode> |\n" +
			"  menu | sign [x,y x,y ...] | network off|on | quit    (#n: a control's number in show)\n" +
			"A dialog waits for a line: a button's text or number, a prompt's text (empty line: first button).\n" +
			"The open camera scanner takes a line as the barcode in front of it; back closes it.";
		/// <summary>How long the App must stay idle before the next command: work coming back to the UI loop shows up within it.</summary>
		static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(250);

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
					var idle = host.Loop.IdleFor >= Quiet;
					if (idle && !prompted) { Console.Write(host.CurrentPage is ZXingScannerPage ? "barcode> " : "> "); prompted = true; }
					return (idle || busy.Elapsed.TotalMinutes >= 1) && (lines.Count > 0 || lines.IsCompleted);
				}, int.MaxValue);
				if (!lines.TryTake(out var command)) return;
				var line = command.Trim();
				if (host.CurrentPage is ZXingScannerPage && !new[] { "", "back", "scan", "show", "pages", "quit" }.Contains(line.Split(' ')[0])) line = "scan " + line;
				var words = line.Split(' ', 2);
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
						case "menu": host.OpenMenu(); break;
						case "sign":
							host.Sign((rest.Length > 0 ? rest : "10,10 60,30 90,12").Split(' ', StringSplitOptions.RemoveEmptyEntries)
								.Select(xy => xy.Split(',')).Select(xy => new Point(double.Parse(xy[0], CultureInfo.InvariantCulture), double.Parse(xy[1], CultureInfo.InvariantCulture))).ToArray());
							break;
						case "network": Connectivity.SetNetworkAccess(rest == "off" ? NetworkAccess.None : rest == "on" ? NetworkAccess.Internet : throw new ArgumentException("network off|on")); break;
						case "quit": return;
						default: Console.WriteLine(Help); break;
					}
				}
				catch (Exception e) { Console.WriteLine("[Error] " + e.Message); }
			}
		}
	}
}
