/*
 * Extension helpers that turn markup into plain text and back, shape strings for file names, URLs,
 * encodings and fixed-width output, and serialize objects to indented JSON or XML. Most methods
 * return null for null input and pass input they cannot handle through unchanged.
 * ConvertHtmlToMitaRenDescription rewrites list markup and then hands off to
 * ConvertHtmlToPlainText, which finishes with the Trim(string) overload. EncodeComponentServicesId
 * builds on EncodeXml, and ToXml repeats the indented formatting that AsPrettyXml uses.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using System.Xml.Linq;

using Newtonsoft.Json;

using Altelor.Core.Enumerations;
using Altelor.Core.Interface;

namespace Altelor.Core.Functions
{
	public static class StringExtensions
	{
		/// <summary>
		/// Only text that starts with &lt; and ends with &gt; is parsed. Anything else, and any
		/// text that fails to parse, comes back unchanged. The output drops the XML declaration and
		/// puts each attribute on its own line.
		/// </summary>
		public static string AsPrettyXml(this string xml)
		{
			if (xml == null)
			{
				return null;
			}

			if (!xml.StartsWith("<") || !xml.EndsWith(">"))
			{
				return xml;
			}

			try
			{
				var sb = new StringBuilder();
				var xmlElement = XElement.Parse(xml);

				var settings = new XmlWriterSettings()
				{
					OmitXmlDeclaration = true,
					Indent = true,
					NewLineOnAttributes = true
				};

				using (var writer = XmlWriter.Create(sb, settings))
				{
					xmlElement.Save(writer);
				}

				return sb.ToString();
			}
			catch
			{
				return xml;
			}
		}

		/// <summary>
		/// List items become " | " separators so that a list reads on one line. For example,
		/// &lt;ul&gt;&lt;li&gt;Red&lt;/li&gt;&lt;li&gt;Blue&lt;/li&gt;&lt;/ul&gt; becomes " | Red |
		/// Blue" and, after plain-text conversion and trimming, "| Red | Blue".
		/// ConvertMitaRenDescriptionToHtml turns the pipes back into li tags.
		/// </summary>
		public static string ConvertHtmlToMitaRenDescription(this string originalString)
		{
			if (originalString == null)
			{
				return null;
			}

			var htmlCleaned = originalString;

			const RegexOptions regOpt = RegexOptions.IgnoreCase;

			htmlCleaned = Regex.Replace(htmlCleaned, "<li[^>]*>", " | ", regOpt);
			htmlCleaned = Regex.Replace(htmlCleaned, "</li>", string.Empty, regOpt);

			htmlCleaned = Regex.Replace(htmlCleaned, "<ul[^>]*>", string.Empty, regOpt);
			htmlCleaned = Regex.Replace(htmlCleaned, "</ul>", string.Empty, regOpt);

			htmlCleaned = ConvertHtmlToPlainText(htmlCleaned);

			// Caps the result at 1,000,000 characters.
			return htmlCleaned.Truncate(1000000);
		}

		public static string ConvertHtmlToPlainText(this string source)
		{
			if (source == null)
			{
				return null;
			}

			if (source.Length == 0)
			{
				return string.Empty;
			}

			// Line breaks in the source are discarded here. The only line breaks in the result are
			// the ones added below for br, p and closing div tags.
			source = source.Replace("\n", " ");

			source = source.Replace("\t", " ");

			source = Regex.Replace(source, @"\s+", " "); // Remove repeating spaces with a space.

			// Head and script blocks are removed with their content. The lazy match ends each
			// block at its first closing tag.
			source = Regex.Replace(source, "<head.*?</head>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);

			source = Regex.Replace(source, "<script.*?</script>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);

			var sb = new StringBuilder(source);

			var placesToFind = new[]
			{
				"&nbsp;",
				"&amp;",
				"&quot;",
				"&lt;",
				"&gt;",
				"&reg;",
				"&copy;",
				"&bull;",
				"&trade;"
			};

			var replacements = new[]
			{
				" ",
				"&",
				"\"",
				"<",
				">",
				"®",
				"©",
				"•",
				"™"
			};

			// Uppercase BR and P are lowered first so that the marker insertions below also match
			// them.
			sb.Replace("<BR", "<br");
			// A br gets one line break before it, while a p or a closing div gets two, which
			// leaves a blank line between paragraphs.
			sb.Replace("<br>", $"{Environment.NewLine}<br>");
			sb.Replace("<br ", $"{Environment.NewLine}<br ");

			sb.Replace("<P", "<p");
			sb.Replace("<p>", $"{Environment.NewLine}{Environment.NewLine}<p>");
			sb.Replace("<p ", $"{Environment.NewLine}{Environment.NewLine}<p ");

			sb.Replace("</DIV", "</div");
			sb.Replace("</div>", $"{Environment.NewLine}{Environment.NewLine}</div>");

			var noHTMLText = Regex.Replace(sb.ToString(), @"<[^>]*>", string.Empty);

			for (var i = 0; i < placesToFind.Length; i++)
			{
				noHTMLText = noHTMLText.Replace(placesToFind[i], replacements[i]);
			}

			// Trims every line, which removes the spaces left around the inserted breaks by the
			// earlier whitespace collapsing.
			noHTMLText = string.Join(Environment.NewLine, noHTMLText.Split(new[] { Environment.NewLine }, StringSplitOptions.None).Select(s => s.Trim()));

			// Shrinks any run of three or more line breaks to two, so the text never has more than
			// one blank line in a row.
			while (noHTMLText.Contains($"{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}"))
			{
				noHTMLText = noHTMLText.Replace($"{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}", $"{Environment.NewLine}{Environment.NewLine}");
			}

			// The Trim(string) overload strips leading and trailing line-break sequences that the
			// plain Trim would miss inside surrounding text.
			return noHTMLText.Trim().Trim(Environment.NewLine);
		}

		/// <summary>
		/// A whitespace-only input gives an empty string. Each pipe becomes an opening li tag with
		/// no closing tag or list wrapper, and the whole text is wrapped in a div with a fixed
		/// font.
		/// </summary>
		public static string ConvertMitaRenDescriptionToHtml(this string originalString)
		{
			if (originalString == null)
			{
				return null;
			}

			if (string.IsNullOrWhiteSpace(originalString))
			{
				return string.Empty;
			}

			var htmlCleaned = originalString.Replace("|", "<li>");

			return $"<DIV style=\"FONT-SIZE: 10pt; FONT-FAMILY: Arial\">{htmlCleaned}</DIV>";
		}

		public static string ConvertRtfToPlainText(this string source)
		{
			if (source == null)
			{
				return null;
			}

			if (source.Length == 0)
			{
				return string.Empty;
			}

			// The first alternative removes a group that starts with an opening brace and
			// backslash, up to the first closing brace. The second removes a backslash control
			// word up to the next word boundary. For example, \b Bold\b0 becomes "Bold". Any
			// closing braces that are left are then dropped.
			var regex = new Regex(@"({\\)(.+?)(})|(\\)(.+?)(\b)");
			return regex.Replace(source, string.Empty).Replace("}", string.Empty).Trim();
		}

		public static string EncodeComponentServicesId(this string source)
		{
			if (source == null)
			{
				return null;
			}

			// Apostrophes are removed in both their raw form and the &#39; form produced by HTML
			// encoding, and null characters are removed as well.
			var text = source.EncodeXml()
				.Replace("\0", string.Empty)
				.Replace("'", string.Empty)
				.Replace("&#39;", string.Empty)
				.Trim();

			return text;
		}

		public static string EncodeFileName(this string fileName, string replaceWith)
		{
			if (fileName == null)
			{
				return null;
			}

			// Every character that Path.GetInvalidFileNameChars reports is replaced, and that set
			// depends on the platform. Runs of the replacement are then merged, so "a<>b" with "_"
			// gives "a__b" and then "a_b".
			var s = Regex.Replace(fileName, "[" + Regex.Escape(new string(Path.GetInvalidFileNameChars())) + "]", replaceWith);
			while (!string.IsNullOrEmpty(replaceWith) && s.Contains(replaceWith + replaceWith))
			{
				s = s.Replace(replaceWith + replaceWith, replaceWith);
			}

			return s;
		}

		public static string EncodeODataParameter(this string input)
		{
			// Single quotes are doubled before URL encoding, so O'Neil becomes O''Neil inside the
			// encoded result.
			return input == null ? null : HttpUtility.UrlEncode(input.Replace("'", "''"));
		}

		public static string EncodeXml(this string source)
		{
			return source == null ? null : HttpUtility.HtmlEncode(source);
		}

		public static string EscapeWebEdi(this string sourceString)
		{
			// Commas are removed before HTML encoding.
			return sourceString == null ? null : HttpUtility.HtmlEncode(sourceString.Replace(",", string.Empty));
		}

		/// <summary>
		/// Left keeps the text at the start, padding on the right or cutting off the end. Right
		/// keeps the end, padding on the left or cutting off the start. For example, "42" at length
		/// 5 with '0' and Right gives "00042", and "123456" at length 4 with Right gives "3456". A
		/// null source gives a string made only of fill characters.
		/// </summary>
		public static string FixLength(this string source, int length, char fillWith, FixLengthDirection direction)
		{
			if (source == null)
			{
				return new string(fillWith, length);
			}

			if (source.Length < length)
			{
				switch (direction)
				{
					case FixLengthDirection.Left:
						return source + new string(fillWith, length - source.Length);
					case FixLengthDirection.Right:
						return new string(fillWith, length - source.Length) + source;
				}
			}

			if (source.Length > length)
			{
				switch (direction)
				{
					case FixLengthDirection.Left:
						return source.Substring(0, length);
					case FixLengthDirection.Right:
						return source.Substring(source.Length - length, length);
				}
			}

			// Text that is already the requested length, or any direction other than Left or
			// Right, returns the source unchanged.
			return source;
		}

		public static string FormatUri(this string fileName)
		{
			var formatted = fileName;

			if (!string.IsNullOrEmpty(fileName))
			{
				if (fileName.StartsWith("file:///"))
				{
					formatted = fileName.Substring(8);
				}
				else if (fileName.StartsWith(@"file://\"))
				{
					formatted = fileName.Substring(7);
				}
				else if (fileName.StartsWith("file:") && Uri.IsWellFormedUriString(fileName, UriKind.RelativeOrAbsolute))
				{
					// Some URI (such as from Outlook attachment files) are escaped already and need conversion.
					// Don't enable for all - it breaks relative URLs in some cases.
					var temp = new Uri(fileName);
					formatted = temp.LocalPath;
				}
				else if (Uri.IsWellFormedUriString(fileName, UriKind.Relative))
				{
					var temp = new Uri(Path.Combine(Directory.GetCurrentDirectory(), fileName));
					formatted = temp.LocalPath;
				}
				else if (Uri.IsWellFormedUriString(fileName, UriKind.Absolute))
				{
					// Some URI (such as from Outlook attachment files) are escaped already and need conversion.
					// Don't enable for all - it breaks relative URLs in some cases.
					var temp = new Uri(fileName);
					formatted = temp.AbsoluteUri;
				}
			}

			return formatted;
		}

		/// <summary>
		/// Joins the Oid of each non-null object with "-", so Oids 5 and 9 give "5-9". No arguments
		/// gives null, while arguments that are all null give an empty string.
		/// </summary>
		public static string GetKey(params IKeyObject[] keyObjects)
		{
			string key = null;
			if (keyObjects.Length > 0)
			{
				key = string.Join("-", keyObjects.Where(o => o != null).Select(o => o.Oid.ToString()));
			}

			return key;
		}

		/// <summary>
		/// Returns whichever quote character appears first, and a double quote when neither
		/// appears. For example, src='a.png' gives a single quote.
		/// </summary>
		public static char ImgUrlChar(this string imgUrl)
		{
			var qi = '"';
			var indexDQuote = imgUrl.IndexOf('"');
			var indexSQuote = imgUrl.IndexOf('\'');
			if ((indexDQuote == -1 && indexSQuote > -1) ||
				(indexDQuote > -1 && indexSQuote > -1 && indexDQuote > indexSQuote))
			{
				qi = '\'';
			}

			return qi;
		}

		public static bool IsNullOrWhiteSpace(this string value)
		{
			// Text made only of whitespace counts as empty, because it trims to nothing.
			return string.IsNullOrEmpty(value) || string.IsNullOrEmpty(value.Trim());
		}

		public static string NormalizeNewLines(this string source)
		{
			// The alternation tries \r\n and \n\r before the single characters, so each pair stays
			// one break. For example, "a\nb\rc" becomes "a\r\nb\r\nc".
			return source == null ? null : Regex.Replace(source, @"\r\n|\n\r|\n|\r", "\r\n");
		}

		/// <summary>
		/// Performs a string replacement for all tuples provided.
		/// </summary>
		/// <param name="source">The starting (source) string.</param>
		/// <param name="replacements">The replacements to field.</param>
		/// <returns>The formatted string.</returns>
		public static string Replace(this string source, IEnumerable<Tuple<string, string>> replacements)
		{
			var result = source;

			// The pairs are applied in sequence, so each one sees the output of the earlier ones.
			// With (a,b) then (b,c), "a" becomes "c".
			foreach (var tuple in replacements)
			{
				result = result.Replace(tuple.Item1, tuple.Item2);
			}

			return result;
		}

		/// <summary>
		/// Fits text to the exact width of the placeholder. Null text removes the placeholder.
		/// Longer text is cut to the placeholder's length, and shorter text is aligned by L, C or
		/// R. Any other alignment value leaves the replacement empty, which removes the
		/// placeholder.
		/// </summary>
		public static string ReplaceVariable(this string template, string variable, string text, string alignment)
		{
			var replacement = string.Empty;
			if (text == null)
			{
				return template.Replace(variable, replacement);
			}

			if (text.Length == variable.Length)
			{
				replacement = text;
			}
			else if (text.Length > variable.Length)
			{
				replacement = text.Substring(0, variable.Length); // Truncate text
			}
			else
			{
				switch (alignment)
				{
					case "L":
						replacement = text.PadRight(variable.Length);
						break;
					case "C":
						// The division is integer division, done before conversion, so the left
						// padding is half the gap rounded down. For a placeholder of length 10 and
						// the text abc, that is 3 spaces, then right padding brings it to 10: "
						// abc    ".
						var padTimes = Convert.ToInt32(Math.Floor(Convert.ToDouble((variable.Length - text.Length) / 2)));

						var line = string.Empty;
						for (var i = 0; i < padTimes; i++)
						{
							line += " ";
						}

						replacement = line + text;
						replacement = replacement.PadRight(variable.Length);
						break;
					case "R":
						replacement = text.PadLeft(variable.Length);
						break;
				}
			}

			return template.Replace(variable, replacement);
		}

		/// <summary>
		/// Splits before each uppercase letter that does not follow whitespace, but keeps D
		/// together with a preceding I. The continue below skips the update of previousChar, so it
		/// stays 'I'. For example, "CustomerIDForSale" splits into Customer, ID, For and Sale, and
		/// the word pass below turns that into "Customer ID for Sale".
		/// </summary>
		public static string SplitUpperCase(this string source)
		{
			if (source == null)
			{
				return null;
			}

			if (source.Length == 0)
			{
				return string.Empty;
			}

			var words = new StringCollection();
			var wordStartIndex = 0;

			var letters = source.ToCharArray();
			var previousChar = letters[0];

			// Skip the first letter - we always want to break on the next
			for (var i = 1; i < letters.Length; i++)
			{
				if (char.IsUpper(letters[i]) && !char.IsWhiteSpace(previousChar))
				{
					if (previousChar == 'I' && letters[i] == 'D') continue;

					// If not the first letter and the first letter of a new word
					words.Add(new string(letters, wordStartIndex, i - wordStartIndex));
					wordStartIndex = i;
				}

				previousChar = letters[i];
			}

			// Add the final word.
			words.Add(new string(letters, wordStartIndex, letters.Length - wordStartIndex));

			// Adjust case of certain exception words.
			var uppercaseIdenticalWords = new[] { "ID", "EZ" };
			var lowercaseExceptionWords = new[] { "a", "an", "and", "as", "at", "but", "by", "for", "in", "nor", "of", "on", "or", "per", "so", "the", "to", "up", "with", "yet" };

			var index = 0;
			var words2 = new string[words.Count];
			foreach (var word in words)
			{
				// ID and EZ are made uppercase wherever they appear. The listed short words are
				// made lowercase except when they are the first or last word.
				words2[index] = uppercaseIdenticalWords.Contains(word.ToUpperInvariant())
					? word.ToUpperInvariant()
					: index != 0 && index != words.Count - 1 && lowercaseExceptionWords.Contains(word.ToLowerInvariant())
						? word.ToLowerInvariant()
						: word;

				index++;
			}

			return string.Join(" ", words2);
		}

		public static bool StartsWith(this string source, IEnumerable<string> values)
		{
			var rlt = false;
			foreach (var value in values)
			{
				// Returns true if the source starts with any of the values. All values are still
				// walked through even after a match.
				rlt = rlt || source.StartsWith(value);
			}

			return rlt;
		}

		public static string StripBadCharactersForFileName(this string originalString)
		{
			return StripBadCharactersForFileName(originalString, null);
		}

		/// <summary>
		/// Non-ASCII characters are dropped outright rather than replaced. Every remaining
		/// character outside letters, digits and - _ . space &amp; ( ) is replaced by replaceWith,
		/// and a null replaceWith appends nothing. For example, "Café: A/B" with "_" gives "Caf_
		/// A_B". A null input gives an empty string, not null.
		/// </summary>
		public static string StripBadCharactersForFileName(this string originalString, string replaceWith)
		{
			if (originalString == null)
			{
				return string.Empty;
			}

			var noHighAnscii = Regex.Replace(originalString, @"[^\u0000-\u007F]", string.Empty);
			var returnString = new StringBuilder();
			for (var i = 0; i < noHighAnscii.Length; i++)
			{
				var thisChar = noHighAnscii[i];

				if ((thisChar >= '0' && thisChar <= '9') ||
					(thisChar >= 'A' && thisChar <= 'Z') ||
					(thisChar >= 'a' && thisChar <= 'z') ||
					thisChar == '-' ||
					thisChar == '_' ||
					thisChar == '.' ||
					thisChar == ' ' ||
					thisChar == '&' ||
					thisChar == '(' ||
					thisChar == ')')
				{
					returnString.Append(thisChar);
				}
				else
				{
					returnString.Append(replaceWith);
				}
			}

			return returnString.ToString().Trim();
		}

		public static string Substring(this string source, string delimiter)
		{
			var modified = source;
			// Returns the text before the first ordinal match of the delimiter, or the whole
			// source when there is no match. For example, "ABC-123" with "-" gives "ABC".
			if (source.IndexOf(delimiter, StringComparison.Ordinal) != -1)
			{
				modified = source.Substring(0, source.IndexOf(delimiter, StringComparison.Ordinal));
			}

			return modified;
		}

		public static decimal ToDenominator(this int? denominator)
		{
			var rlt = 1;

			// Null and zero both map to 1, so the result is never zero when used as a divisor. For
			// example, 0 gives 1 and 12 gives 12.
			if ((denominator != null) && (denominator.Value != 0))
			{
				rlt = denominator.Value;
			}

			return (decimal)rlt;
		}

		public static decimal ToDenominator(this int denominator)
		{
			var rlt = 1;

			if (denominator != 0)
			{
				rlt = denominator;
			}

			return (decimal)rlt;
		}

		public static decimal ToDenominator(this decimal? denominator)
		{
			var rlt = 1M;

			if ((denominator != null) && (denominator.Value != 0))
			{
				rlt = denominator.Value;
			}

			return rlt;
		}

		public static decimal ToDenominator(this decimal denominator)
		{
			var rlt = 1M;

			if (denominator != 0)
			{
				rlt = denominator;
			}

			return rlt;
		}

		public static string ToJson(this object objectToConvert)
		{
			if (objectToConvert == null)
			{
				return null;
			}

			// A serialization failure returns null, just as a null input does, so callers cannot
			// tell the two apart.
			try
			{
				return JsonConvert.SerializeObject(objectToConvert, Newtonsoft.Json.Formatting.Indented);
			}
			catch
			{
				return null;
			}
		}

		public static string ToXml(this object objectToConvert)
		{
			if (objectToConvert == null)
			{
				return null;
			}

			string xml;
			var xd = new XmlDocument();
			try
			{
				// XmlSerializer uses the runtime type of the object, not the static type at the
				// call site.
				var xmlSerializer = new System.Xml.Serialization.XmlSerializer(objectToConvert.GetType());
				using (var memStm = new MemoryStream())
				{
					xmlSerializer.Serialize(memStm, objectToConvert);
					memStm.Position = 0;

					xd.Load(memStm);
					xml = xd.InnerXml;
				}
			}
			catch
			{
				// A serialization failure returns null. A failure while formatting, further down,
				// returns the unformatted XML instead.
				return null;
			}

			try
			{
				var sb = new StringBuilder();
				var xmlElement = XElement.Parse(xml);

				var settings = new XmlWriterSettings()
				{
					OmitXmlDeclaration = true,
					Indent = true,
					NewLineOnAttributes = true
				};

				using (var writer = XmlWriter.Create(sb, settings))
				{
					xmlElement.Save(writer);
				}

				return sb.ToString();
			}
			catch
			{
				return xml;
			}
		}

		/// <summary>
		/// Trims the specified string from both the start and end of the string.
		/// </summary>
		/// <param name="source">The source string.</param>
		/// <param name="trimString">The string to trim from the source.</param>
		/// <returns>The modified source string.</returns>
		public static string Trim(this string source, string trimString)
		{
			if (!string.IsNullOrEmpty(source) && !string.IsNullOrEmpty(trimString))
			{
				// Removes repeated occurrences from both ends, so "--a--" trimmed of "-" gives
				// "a".
				source = TrimStart(source, trimString);
				source = TrimEnd(source, trimString);
			}

			return source;
		}

		/// <summary>
		/// Trims the specified string from the end of the string.
		/// </summary>
		/// <param name="source">The source string.</param>
		/// <param name="trimString">The string to trim from the source.</param>
		/// <returns>The modified source string.</returns>
		public static string TrimEnd(this string source, string trimString)
		{
			// The check for an empty trimString is needed because every string ends with an empty
			// string, so the loop below would never stop.
			if (!string.IsNullOrEmpty(source) && !string.IsNullOrEmpty(trimString))
			{
				while (source.EndsWith(trimString))
				{
					source = source.Substring(0, source.Length - trimString.Length);
				}
			}

			return source;
		}

		/// <summary>
		/// Trims the specified string from the start of the string.
		/// </summary>
		/// <param name="source">The source string.</param>
		/// <param name="trimString">The string to trim from the source.</param>
		/// <returns>The modified source string.</returns>
		public static string TrimStart(this string source, string trimString)
		{
			// The same guard applies here, because every string also starts with an empty string.
			if (!string.IsNullOrEmpty(source) && !string.IsNullOrEmpty(trimString))
			{
				while (source.StartsWith(trimString))
				{
					source = source.Substring(trimString.Length);
				}
			}

			return source;
		}

		/// <summary>
		/// Truncates the string to the specified length.
		/// </summary>
		/// <param name="source">The source string.</param>
		/// <param name="maxLength">The maximum length of the string.</param>
		/// <returns>The modified string.</returns>
		public static string Truncate(this string source, int maxLength)
		{
			if ((source != null) && (source.Length > maxLength))
			{
				source = source.Substring(0, maxLength);
			}

			return source;
		}

		/// <summary>
		/// Truncates the string to the specified length.
		/// </summary>
		/// <param name="source">The source string.</param>
		/// <param name="startIndex">The start index to (inclusively) start the truncation.</param>
		/// <param name="endIndex">The end index to (inclusively) end the truncation.</param>
		/// <returns>The modified string.</returns>
		public static string Truncate(this string source, int startIndex, int endIndex)
		{
			// Both indexes are inclusive, so ("ABCDEF", 1, 3) gives "BCD". When endIndex equals
			// startIndex - 1 the result is empty, and when endIndex is lower than that the source
			// comes back unchanged.
			if ((source != null) && ((endIndex - startIndex + 1) >= 0))
			{
				source = source.Substring(startIndex, endIndex - startIndex + 1);
			}

			return source;
		}

		public static bool TryParseEnum<T>(this string enumString, out T value, bool caseSensitive) where T : struct
		{
			var names = Enum.GetNames(typeof(T));
			// value starts as the first element that Enum.GetValues returns, when that array is a
			// T[]. A failed match leaves value there rather than at default(T).
			value = Enum.GetValues(typeof(T)) is T[] enumArray ? enumArray[0] : default(T);
			foreach (var name in names)
			{
				// Only declared names match, so a numeric string such as "2" fails. The comparison
				// is ordinal, and ignores case when caseSensitive is false.
				if (!string.Equals(name, enumString, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}

				value = (T)Enum.Parse(typeof(T), name, true);
				return true;
			}

			return false;
		}
	}
}
