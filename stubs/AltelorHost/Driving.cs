// Start program playing the Android head's part, on a platform stand-in: drives the page the user
// works on as a person's taps and typing would (buttons, toolbar items, taps, entries, list rows, back,
// the slide-out menu, a signature).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SignaturePad.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AltelorHost
{
	public sealed partial class AppHost
	{
		/// <summary>The visible elements of a page, outside list cells, in reading order (each element before its children).</summary>
		static IEnumerable<Element> Elements(Page page) =>
			Tree(page).Where(e => Ancestors(e).All(a => !(a is VisualElement v && !v.IsVisible) && !(a is Cell)));

		static IEnumerable<Element> Tree(Element e) => ((IElementController)e).LogicalChildren.SelectMany(c => new[] { c }.Concat(Tree(c)));

		static IEnumerable<Element> Ancestors(Element e) { for (; e != null; e = e.Parent) yield return e; }

		/// <summary>The page's controls by their field name (the x:Name of XAML pages, or the field of code-built views).</summary>
		static Dictionary<Element, string> Names(Page page)
		{
			var names = new Dictionary<Element, string>();
			var shown = new HashSet<Element>(Elements(page));
			foreach (var owner in Ancestors(page).Concat(shown))
				for (var t = owner.GetType(); t != null && t.Assembly != typeof(Element).Assembly; t = t.BaseType)
					foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
						if (f.GetValue(owner) is Element e && shown.Contains(e)) names.TryAdd(e, f.Name);
			return names;
		}

		static string TextOf(Element e) => e switch
		{
			Button b => b.Text,
			Label l => l.Text ?? l.FormattedText?.ToString(),
			InputView i => string.IsNullOrEmpty(i.Text) ? i.Placeholder : i.Text,
			_ => null
		};

		static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

		/// <summary>The controls that the show command lists, in reading order; "#n" names the n-th of them.</summary>
		static List<Element> Controls(Page page) => Elements(page).Where(e => e is Label ? !string.IsNullOrWhiteSpace(TextOf(e))
			: e is Button || e is InputView || e is Picker || e is Switch || e is CheckBox || e is DatePicker || e is TimePicker || e is ListView).ToList();

		/// <summary>Finds a control on the current page by "#n" (its number in show), by name, else by its text or placeholder.</summary>
		public T Find<T>(string name) where T : Element
		{
			var page = CurrentPage;
			if (name.StartsWith("#") && int.TryParse(name.Substring(1), out var number)) return Controls(page).ElementAtOrDefault(number) as T;
			return Names(page).Where(n => n.Value == name).Select(n => n.Key).OfType<T>().FirstOrDefault()
				?? Elements(page).OfType<T>().FirstOrDefault(e => Same(TextOf(e), name) || e.AutomationId == name);
		}

		/// <summary>Taps a button, a toolbar item or a tappable text (label or its container) by "#n", name, text or one line of a label.</summary>
		public void Click(string text)
		{
			var page = CurrentPage;
			var hit = text.StartsWith("#") || Names(page).ContainsValue(text) ? Find<Element>(text) : Elements(page).OfType<Button>().FirstOrDefault(b => Same(b.Text, text)) ?? Elements(page).FirstOrDefault(e => Same(TextOf(e), text))
				?? Elements(page).OfType<Label>().FirstOrDefault(l => TextOf(l)?.Split('\n').Any(line => Same(line, text)) == true);
			if (hit is Button button)
			{
				if (!button.IsEnabled) throw new InvalidOperationException($"'{text}' is disabled");
				button.SendClicked();
				return;
			}
			var item = Screen.Reverse().SelectMany(p => p.ToolbarItems).FirstOrDefault(t => Same(t.Text, text));
			if (item != null)
			{
				if (!item.IsEnabled) throw new InvalidOperationException($"'{text}' is disabled");
				((IMenuItemController)item).Activate();
				return;
			}
			var tappable = Ancestors(hit).OfType<View>().FirstOrDefault(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
				?? throw new ArgumentException($"No button, toolbar item or tappable text '{text}' on '{page.Title}'");
			foreach (var r in tappable.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) r.SendTapped(tappable);
		}

		/// <summary>Types into an entry, editor or search bar (a search bar also searches), or sets a picker, switch, check box, date or time.</summary>
		public void Type(string name, string text)
		{
			bool yes = new[] { "y", "yes", "on", "true", "1" }.Contains(text.Trim().ToLowerInvariant());
			switch (Find<Element>(name) ?? throw new ArgumentException($"No control '{name}' on '{CurrentPage.Title}'"))
			{
				case SearchBar s: s.Text = text; ((ISearchBarController)s).OnSearchButtonPressed(); break;
				case InputView i: Fill(i, text); break;
				case Picker p:
					var index = p.Items.ToList().FindIndex(x => Same(x, text));
					p.SelectedIndex = index >= 0 ? index : throw new ArgumentException($"'{text}' is not one of: {string.Join(", ", p.Items)}");
					break;
				case Switch s: s.IsToggled = yes; break;
				case CheckBox c: c.IsChecked = yes; break;
				case DatePicker d: d.Date = DateTime.Parse(text); break;
				case TimePicker t: t.Time = TimeSpan.Parse(text); break;
				case var other: throw new ArgumentException($"'{name}' is a {other.GetType().Name}: nothing to type into");
			}
		}

		/// <summary>Goes into an entry or editor, types the text and leaves it, as a finger moving between fields does.</summary>
		public void Fill(InputView input, string text)
		{
			input.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
			input.Text = text;
			input.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
		}

		/// <summary>Goes into an entry, presses the keyboard's Return key and leaves it.</summary>
		public void Enter(string name)
		{
			var entry = Find<Entry>(name) ?? throw new ArgumentException($"No entry '{name}'");
			entry.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
			entry.SendCompleted();
			entry.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
		}

		/// <summary>Opens the slide-out menu, as the menu button does.</summary>
#pragma warning disable CS0618
		public void OpenMenu() => ((MasterDetailPage)App.MainPage).IsPresented = true;
#pragma warning restore CS0618

		/// <summary>Draws a stroke through the points on the current page's signature pad, as a finger does.</summary>
		public void Sign(params Point[] stroke)
		{
			(Elements(CurrentPage).OfType<SignaturePadView>().FirstOrDefault() ?? throw new ArgumentException($"No signature pad on '{CurrentPage.Title}'")).AddStroke(stroke);
			Log($"[Signature] stroke through {stroke.Length} points");
		}

		/// <summary>The rows of a list: group, index in group, cell, and the texts shown in the cell.</summary>
		public static IEnumerable<(int Group, int Index, Cell Cell, string Text)> Rows(ListView list)
		{
			var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
			var groups = list.IsGroupingEnabled ? Enumerable.Range(0, items.Count).Select(g => items.GetGroup(g)) : new[] { items };
			return groups.SelectMany((rows, g) => Enumerable.Range(0, rows.Count).Select(i => (g, i, rows[i], CellText(rows[i]))));
		}

		static string CellText(Cell cell) => cell switch
		{
			TextCell t => string.Join(" | ", new[] { t.Text, t.Detail }.Where(s => !string.IsNullOrEmpty(s))),
			SwitchCell s => s.Text,
			EntryCell e => e.Label + " " + e.Text,
			ViewCell v when v.View != null => string.Join(" | ", new Element[] { v.View }.Concat(((IElementController)v.View).Descendants())
				.Where(e => Ancestors(e).All(a => !(a is VisualElement ve && !ve.IsVisible))).Select(TextOf).Where(s => !string.IsNullOrEmpty(s))),
			_ => cell.BindingContext?.ToString()
		};

		/// <summary>Taps a list row by its number (from 0, over all groups, as show prints it) or else by text it shows; the list by name,
		/// else the first that has the row.</summary>
		public void Row(string row, string list = null)
		{
			var lists = list != null ? new List<ListView> { Find<ListView>(list) ?? throw new ArgumentException($"No list '{list}'") } : Elements(CurrentPage).OfType<ListView>().ToList();
			foreach (var l in lists)
				foreach (var (g, i, cell, text) in int.TryParse(row, out var n) && n >= 0 && n < Rows(l).Count() ? Rows(l).Skip(n).Take(1) : Rows(l).Where(r => r.Text.Contains(row, StringComparison.OrdinalIgnoreCase)).Take(1))
				{
					if (l.IsGroupingEnabled) l.NotifyRowTapped(g, i, cell); else l.NotifyRowTapped(i, cell);
					return;
				}
			throw new ArgumentException($"No row '{row}' on '{CurrentPage.Title}'");
		}

		/// <summary>What a person sees on the current page: controls by number, name and text, list rows by number, toolbar items.</summary>
		public string Describe()
		{
			var page = CurrentPage;
			var names = Names(page);
			string N(Element e) => names.TryGetValue(e, out var n) ? n + " " : "";
			var sb = new StringBuilder($"Screen: {string.Join(" > ", Screen.Where(p => !(p is NavigationPage)).Select(p => $"{p.Title} ({p.GetType().Name})"))}\n");
			foreach (var (e, index) in Controls(page).Select((e, index) => (e, index)))
			{
				sb.Append($"  #{index} ");
				switch (e)
				{
					case Button b: sb.AppendLine($"button {N(b)}\"{b.Text}\"{(b.IsEnabled ? "" : " (disabled)")}"); break;
					case Label l: sb.AppendLine($"label {N(l)}\"{TextOf(l)}\""); break;
					case InputView i: sb.AppendLine($"{i.GetType().Name} {N(i)}{(string.IsNullOrEmpty(i.Placeholder) ? "" : $"({i.Placeholder}) ")}= \"{i.Text}\""); break;
					case Picker p: sb.AppendLine($"picker {N(p)}= \"{p.SelectedItem ?? (p.SelectedIndex >= 0 ? p.Items[p.SelectedIndex] : "")}\" of: {string.Join(", ", p.Items)}"); break;
					case Switch s: sb.AppendLine($"switch {N(s)}= {s.IsToggled}"); break;
					case CheckBox c: sb.AppendLine($"checkbox {N(c)}= {c.IsChecked}"); break;
					case DatePicker d: sb.AppendLine($"date {N(d)}= {d.Date:d}"); break;
					case TimePicker t: sb.AppendLine($"time {N(t)}= {t.Time}"); break;
					case ListView l:
						sb.AppendLine($"list {N(l)}");
						foreach (var (r, row) in Rows(l).Select((row, r) => (r, row))) sb.AppendLine($"    row {r}: {row.Text}");
						break;
				}
			}
			foreach (var t in Screen.Reverse().SelectMany(p => p.ToolbarItems)) sb.AppendLine($"  toolbar \"{t.Text}\"{(t.IsEnabled ? "" : " (disabled)")}");
			return sb.ToString();
		}
	}
}
